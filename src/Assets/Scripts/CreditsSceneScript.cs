/*
 * Credits sequence: Start reads the music length, then runs two coroutines side by side. One
 * reveals four text objects in turn while the music plays; the other sets the save flags and a
 * transition panel before loading Room110.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditsSceneScript : MonoBehaviour
{
    public GameObject TextA;
    public GameObject TextB;
    public GameObject TextC;
    public GameObject TextD;

    public AudioSource audioSource;
    public AudioClip soundMusic;

    public float lapse;

    void Start()
    {
        lapse = soundMusic.length;
        StartCoroutine(GiveCredits());
        StartCoroutine(ChangeScene());
    }

    void Update()
    {
        
    }

    public void LoadSceneVoid()
    {
        SceneManager.LoadScene("Room110");
    }

    public void PlaySound()
    {
        audioSource.clip = soundMusic;
        audioSource.Play();
    }

    IEnumerator GiveCredits()
    {
        TextA.SetActive(false);
        TextB.SetActive(false);
        TextC.SetActive(false);
        TextD.SetActive(false);

        // The music starts at 0.5 s, and the texts appear at 0.5, 3, 5.5 and 8 seconds.
        yield return new WaitForSeconds(0.5f);
        PlaySound();
        TextA.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        TextB.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        TextC.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        TextD.SetActive(true);
    }

    /// <summary>
    /// Timing follows the clip: with a 20 s clip the exit panel flag rises at 10 s, both flags
    /// clear at 10.1 s and Room110 loads at 11.6 s.
    /// </summary>
    IEnumerator ChangeScene()
    {
        GameStatusScript.NewGame = 2f;
        GameStatusScript.Save = 1f;
        yield return new WaitForSeconds(lapse/2f);
        TransitionScript.ExitPanel = 1f;
        yield return new WaitForSeconds(0.1f);
        GameStatusScript.Save = 0f;
        TransitionScript.ExitPanel = 0f;
        yield return new WaitForSeconds(1.5f);
        LoadSceneVoid();
    }
}
