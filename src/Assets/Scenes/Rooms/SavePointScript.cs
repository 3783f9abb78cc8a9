/*
 * Works as a save point: when the player is within OnRange, a prompt appears, and pressing a
 * stores this room in GameStatusScript, sends a brief save request, shows a save message for 2 s
 * and plays a sound. The Saving flag blocks a second save and hides the prompt until the sequence
 * finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SavePointScript : MonoBehaviour
{
    public GameObject SaveText;
    public GameObject ButtonText;
    public float OnRange;
    public float playerPos;
    Transform player;
    public float Saving;
    public float wichRoom;

    //Sound
    public AudioSource audioSource;
    public AudioClip soundSave;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        OnRange = 2;
        Saving = 0;
        HideButtonText();
        HideSaveText();
    }

    // Update is called once per frame
    void Update()
    {
        // At a distance of exactly OnRange, neither branch below runs, so the prompt keeps its
        // previous state.
        playerPos = Vector2.Distance(transform.position, player.position);
        if(playerPos < OnRange){
            ShowButtonText();
            if(Input.GetKey("a")){
                // GetKey stays true while the key is held; Saving, set to 1 at the start of the
                // coroutine, stops repeat starts.
                if(Saving == 0){
                    StartCoroutine(SaveGameVoid());
                }
            }
        }
        if(playerPos > OnRange){
            HideButtonText();
        }
        if(Saving != 0){
            HideButtonText();
        }
    }

    public void ShowButtonText(){
        ButtonText.SetActive(true);
    }

    public void HideButtonText(){
        ButtonText.SetActive(false);
    }

    public void ShowSaveText(){
        SaveText.SetActive(true);
    }
    public void HideSaveText(){
        SaveText.SetActive(false);
    }
    public void PlaySoundVoid()
    {
        audioSource.clip = soundSave;
        audioSource.Play();
    }
    IEnumerator SaveGameVoid(){
        Saving = 1;

        GameStatusScript.WichRoom = wichRoom;
        // Save is raised for 0.1 s and then cleared, as a one-shot request carrying the room set
        // just above.
        GameStatusScript.Save = 1;
        yield return new WaitForSeconds(0.1f);
        GameStatusScript.Save = 0;
        ShowSaveText();
        PlaySoundVoid();

        yield return new WaitForSeconds(2f);
        HideSaveText();

        yield return new WaitForSeconds(0.1f);
        // The extra 0.1 s after the message hides keeps a held key from starting another save
        // straight away.
        Saving = 0;
    }
}
