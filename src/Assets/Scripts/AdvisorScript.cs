/*
 * Shows a timed screen: Start launches a coroutine that waits 3.5 seconds and then loads the
 * MainMenu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdvisorScript : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(ChangeSceneVoid());
    }

    void Update()
    {
        
    }

    public void LoadSceneVoid()
    {
        // Loading by name needs a scene called MainMenu in the build.
        SceneManager.LoadScene("MainMenu");
    }

    IEnumerator ChangeSceneVoid()
    {
        yield return new WaitForSeconds(3.5f);
        LoadSceneVoid();
    }
}
