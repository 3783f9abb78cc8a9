/*
 * Shows or hides a SwordB pickup based on the persistent GameStatusScript.SwordB flag and plays a
 * pickup sound once. The static Picked value runs from 0 (available) to 1 (set elsewhere to
 * request the sound) to 2 (sound played or sword already owned).
 */
using UnityEngine;

public class Room18Script : MonoBehaviour
{
    public GameObject SwordB;
    public static float Picked;

    //Sound
    public AudioSource audioSource;
    public AudioClip soundPicked;
    // Start is called before the first frame update
    void Start()
    {
        if(GameStatusScript.SwordB == 0){
            SwordB.SetActive(true);
            Picked = 0;
        }
        if(GameStatusScript.SwordB == 1){
            SwordB.SetActive(false);
            Picked = 2;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Hides the sword as soon as the flag becomes 1 during the scene, not only at load.
        if(GameStatusScript.SwordB == 1){
            SwordB.SetActive(false);
        }
        // Moving Picked to 2 after playing ensures the sound plays once per pickup.
        if(Picked == 1){
            PlaySoundVoid();
            Picked = 2;
        }
    }

    public void PlaySoundVoid()
    {
        audioSource.clip = soundPicked;
        audioSource.Play();
    }
}
