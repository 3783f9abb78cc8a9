/*
 * Toggles a pause panel with the space key. While paused it sets PlayerScript.ToEvent to 1 so that
 * other input scripts stand still. Its buttons continue, quit, or return to MainMenu through a
 * transition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelPauseScript : MonoBehaviour
{
    public GameObject PanelPause;
    public bool OnPause;
 public float ButtonCooldown;
    
    void Start()
    {
      OnPause = false;  
       ButtonCooldown = 0f;
       PanelPause.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Opening needs ToEvent 0, so the game cannot pause during another event. The cooldown
        // coroutine sets ButtonCooldown to 1 before returning, which stops the close branch below
        // from firing in the same frame.
        if(Input.GetKey("space") && ButtonCooldown == 0f && OnPause == false && PlayerScript.ToEvent == 0f)
        {
            PauseGame();
            StartCoroutine(ButtonCooldownVoid());
        }
         if(Input.GetKey("space") && ButtonCooldown == 0f && OnPause == true)
        {
            ClosePanel();
            StartCoroutine(ButtonCooldownVoid());
        }
    }
    public void PauseGame()
    {
      OnPause = true;
      PlayerScript.ToEvent = 1f;
        PanelPause.SetActive(true);
        
    }
    public void ClosePanel()
    {
       OnPause = false;
        PlayerScript.ToEvent = 0f;
       PanelPause.SetActive(false);
    }
    public void MenuButtob()
    {
       if(ButtonCooldown == 0f)
       {
        StartCoroutine(BackToMenu());
       } 
        
    }
    public void ContinueButton()
    {
       if(ButtonCooldown == 0f)
       {
        ContinueVoid();
       }
    }
    public void ExitGameButton()
    {
        // Unlike the other buttons, this one does not check ButtonCooldown.
        Application.Quit();
    }
    public void LoadSceneVoid()
    {
   SceneManager.LoadScene("MainMenu");
    }
    IEnumerator ButtonCooldownVoid()
    {
        ButtonCooldown = 1f;
        yield return new WaitForSeconds(.2f);
        ButtonCooldown = 0f;
    }
     IEnumerator BackToMenu()
    {
        // ButtonCooldown stays 1 until the scene loads, so further menu or continue presses are
        // ignored.
        ButtonCooldown = 1f;
        TransitionScript.ExitPanel = 1f;
            yield return new WaitForSeconds(.1f);
            TransitionScript.ExitPanel = 0f;
            yield return new WaitForSeconds(1.5f);
        LoadSceneVoid();
    }
    public void ContinueVoid()
    {
        ClosePanel();
      PlayerScript.ToEvent = 0f;
    }
}
