/*
 * Runs a timed intro: after 0.5 s TextA and ImageA appear, and 5 s later TextA gives way to TextB.
 * After 3 s more, TransitionScript.ExitPanel is raised for 0.1 s, and 1.5 s later Room0 loads,
 * about 10.1 s after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroScript : MonoBehaviour
{
    public GameObject TextA, TextB,ImageA;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(IntroVoid());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LoadSceneVoid()
    {
        SceneManager.LoadScene("Room0");
    }

    IEnumerator IntroVoid()
    {
        TextA.SetActive(false);
        TextB.SetActive(false);
        ImageA.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        TextA.SetActive(true);
        ImageA.SetActive(true);
        yield return new WaitForSeconds(5f);
        TextA.SetActive(false);
        TextB.SetActive(true);
        yield return new WaitForSeconds(3f);
        // Setting ExitPanel back to 0 after 0.1 s makes it a short pulse rather than a lasting
        // state.
        TransitionScript.ExitPanel = 1;
        yield return new WaitForSeconds(0.1f);
        TransitionScript.ExitPanel = 0;
        yield return new WaitForSeconds(1.5f);
        TextB.SetActive(true);
        ImageA.SetActive(true);
        LoadSceneVoid();
    }
    
}
