/*
 * Runs the main menu. Button handlers write settings into the static fields of GameStatusScript
 * and MusicScript. Most handlers act only while ButtonCooldown is exactly 0, then start a 0.2 s
 * cooldown so one click fires once. Starting a game plays a sound and waits one second through
 * Invoke. It then resets the player's stats to new-game values, loads IntroScene and switches the
 * persistent music to song 0. The options panel is shown or hidden each frame from OnPanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class MainMenuScript : MonoBehaviour
{
public float ButtonCooldown;
public float CanLoad;
public AudioSource audioSource;
public AudioClip cantSelectSound;
public AudioClip loadSound;
public AudioClip startSound;
public GameObject PanelOptions;
public bool OnPanel;
    // Start is called before the first frame update
    void Start()
    {
        MusicScript.OnPlay = -1;
        OnPanel = false;
        ClosePanel();
        // MusicScript.PlaySoundStage maps song 4 to stageESound. Because OnPlay ends this method
        // at 0, MusicScript's Update loads that clip and starts it looping.
        MusicScript.wichSong = 4;
        MusicScript.OnPlay = 0f;
        ButtonCooldown = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        // OnPanel alone decides the panel's state, and this runs every frame. Calling OpenPanel or
        // ClosePanel directly is undone on the next frame unless OnPanel matches.
        if(OnPanel == false)
        {
            ClosePanel();
        }
        if(OnPanel == true)
        {
            OpenPanel();
        }
    }
    public void ClosePanel()
    {
        PanelOptions.SetActive(false);
    }
        public void OpenPanel()
    {
        PanelOptions.SetActive(true);
    }
        public void PanelOptionsButton()
    {
        if(ButtonCooldown == 0f)
        {
        // The cooldown coroutine sets ButtonCooldown to 1 before StartCoroutine returns. A second
        // call within 0.2 s therefore does nothing.
        OnPanel = !OnPanel;
        StartCoroutine(ButtonCooldownVoid());
        }
    }
    public void ResolutionAButton()
    {
        if(ButtonCooldown == 0f)
        {
            GameStatusScript.screenSize = 1f;
            StartCoroutine(ButtonCooldownVoid());
        }
    }
    public void ResolutionBButton()
    {
        if(ButtonCooldown == 0f)
        {
            GameStatusScript.screenSize = 2f;
            StartCoroutine(ButtonCooldownVoid());
        }
    }
    public void ResolutionCButton()
    {
        if(ButtonCooldown == 0f)
        {
            GameStatusScript.screenSize = 3f;
            StartCoroutine(ButtonCooldownVoid());
        }
    }
    public void FullScreenOnButton()
    {
        if(ButtonCooldown == 0f)
        {
            GameStatusScript.fullScreenOnBool = true;
            StartCoroutine(ButtonCooldownVoid());
        }
    }
    public void FullScreenOffButton()
    {
        if(ButtonCooldown == 0f)
        {
            GameStatusScript.fullScreenOnBool = false;
            StartCoroutine(ButtonCooldownVoid());
        }
    }
    public void StartGameButton()
    {
        if(ButtonCooldown == 0f)
        {
            StartSound();
            // Invoke finds StartVoid by name, so renaming that method stops the game from starting
            // without a compile error. Setting ButtonCooldown to 1 directly, with no coroutine,
            // blocks every guarded button for the whole second.
            Invoke("StartVoid", 1f);
            ButtonCooldown = 1f;
        }
    }
  
    public void StartVoid()
    {
        RestartFloat();
        NewGameVoid();
        // LoadScene completes only on the next frame, so these lines still run. The music object
        // survives the load, and OnPlay 0 makes it switch to song 0 (stageASound).
        MusicScript.wichSong = 0f;
        MusicScript.OnPlay = 0f;
        StartCoroutine(ButtonCooldownVoid());
        
    }
    public void NewGameVoid()
    {
   SceneManager.LoadScene("IntroScene");
    }
    
    public void CantSelectVoid()
    {
        audioSource.clip = cantSelectSound;
        audioSource.Play();
    }
    public void StartSound()
    {
        audioSource.clip = startSound;
        audioSource.Play();
    }
    public void QuitGameVoid()
    {
        if(ButtonCooldown == 0f)
        {
            Application.Quit();
        }
    }
    /// <summary>
    /// Holds ButtonCooldown at 1 for 0.2 s, then returns it to 0.
    /// </summary>
    IEnumerator ButtonCooldownVoid()
    {
        ButtonCooldown = 1f;
        yield return new WaitForSeconds(.2f);
        ButtonCooldown = 0f;
    }
    public void RestartFloat()
    {
        // Writes new-game values into GameStatusScript: health 350 and magic 220 with matching
        // maxima, base combat stats, and zeroed experience, progress counters and room index.
        // NewGame is flagged as 1.
        GameStatusScript.NewGame = 1f;
        GameStatusScript.Health = 350f;
        GameStatusScript.MaxHealth = 350f;
        GameStatusScript.Magic = 220f;
        GameStatusScript.MaxMagic = 220f;
        GameStatusScript.Attack = 30f;
        GameStatusScript.Defense = 20f;
        GameStatusScript.Power = 10f;
        GameStatusScript.Mana = 10f;
        GameStatusScript.Agility = 20f;
        GameStatusScript.TotalExp = 0f;
        GameStatusScript.ExpFarm = 0f;
        GameStatusScript.Exp = 0f;
        GameStatusScript.ClassPoints = 16500f;
        GameStatusScript.BossA = 0f;
        GameStatusScript.SwordB = 0f;
        GameStatusScript.EnemyN = 0f;
        GameStatusScript.Class = 0f;
        GameStatusScript.WichRoom = 0f;
    }
    public void LoadFloat()
    {
        GameStatusScript.Load = 1f;
    }
}
