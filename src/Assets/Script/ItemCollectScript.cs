/*
 * Plays pickup sounds requested through the static wichSound. Other scripts set it to 1, 2 or 3
 * (the MP potion sets 2), and the next Update plays the matching clip and resets it to 0.
 */
using UnityEngine;

public class ItemCollectScript : MonoBehaviour
{
    public AudioSource audioSource;

    public AudioClip Potion,MPPotion,Item;

    public static float wichSound;
    // Start is called before the first frame update
    void Start()
    {
        wichSound = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // A nonzero value outside 1 to 3 changes no clip, so the last assigned clip plays again.
        if(wichSound != 0)
        {
            PlaySoundVoid();
            wichSound = 0;
        }
    }

    public void PlaySoundVoid()
    {
        if(wichSound == 1)
        {
            audioSource.clip = Potion;
        }
        if(wichSound == 2)
        {
            audioSource.clip = MPPotion;
        }
        if(wichSound == 3)
        {
            audioSource.clip = Item;
        }

        audioSource.Play();
    }
}
