/*
 * Runs the defeat sequence. When another script sets the static PlayerDefeat to 1, Update starts a
 * coroutine that plays a damage sound and locks player events through PlayerScript.ToEvent. The
 * coroutine then shows two images in turn, fading an overlay's alpha for each. After 5.3 s a
 * prompt appears and canSkip becomes 1. Pressing x then raises a transition, resets the music to
 * song 4 and loads MainMenu. The HP and MP texts mirror GameStatusScript every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PanelDefeatController : MonoBehaviour
{
public GameObject PanelDefeat;
public Image spriteRenderer;
public GameObject ImageA;
public GameObject ImageB;
public GameObject TransitionB;
public static float PlayerDefeat;
public float canSkip;
public GameObject ButtonText;
public float ButtonCooldown;
public Text HPText;
public Text MPText;
public AudioSource audioSource;
public float wichDamage;
public AudioClip DamageA;
public AudioClip DamageB;
    // Start is called before the first frame update
    void Start()
    {
        PlayerDefeat = 0f;
        PanelDefeat.SetActive(false);
        TransitionB.SetActive(false);
        ImageA.SetActive(false);
        ImageB.SetActive(false);
        canSkip = 0f;
        ButtonText.SetActive(false);
        ButtonCooldown = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if(PlayerDefeat == 1f)
        {
            // StartCoroutine runs the coroutine up to its first yield at once, and PanelDefeatVoid
            // sets PlayerDefeat to 2 before that yield. So the sequence starts only once.
            StartCoroutine(PanelDefeatVoid());
        }
         if(canSkip == 1f)
         {
             ShowTextVoid();
             // ClosePanel sets canSkip to 2 before it yields, which stops this branch from
             // starting it again.
             if(Input.GetKey("x") && ButtonCooldown == 0f)
             {
                StartCoroutine(ClosePanel());
             }
         }
        HPText.text = GameStatusScript.Health.ToString();
        MPText.text = GameStatusScript.Magic.ToString();
    }
    public void ShowTextVoid()
    {
        ButtonText.SetActive(true);
    }
    public void LoadSceneVoid()
    {
   SceneManager.LoadScene("MainMenu");
    }
     public IEnumerator ClosePanel()
    {
        MusicScript.OnPlay = -1f;
        ButtonCooldown = 1f;
        canSkip = 2f;
         // ExitPanel is raised for only 0.1 s as a pulse for TransitionScript. The 1.5 s wait
         // gives the transition time before the scene changes.
         TransitionScript.ExitPanel = 1f;
            yield return new WaitForSeconds(.1f);
            TransitionScript.ExitPanel = 0f;
            yield return new WaitForSeconds(1.5f);
            MusicScript.wichSong = 4f;
            MusicScript.OnPlay = 0f;
            LoadSceneVoid();
            PanelDefeat.SetActive(false);
    }
    public void PlaySoundDamage()
    {
        // A wichDamage other than 0 or 1 leaves the current clip loaded, and that clip is still
        // played.
        if(wichDamage == 0f)
        {
        audioSource.clip = DamageA;
        }
         if(wichDamage == 1f)
        {
        audioSource.clip = DamageB;
        }
        audioSource.Play();
    }
    IEnumerator PanelDefeatVoid()
    {
        // Alpha falls from 1 to 0 in five steps of about 0.196, one step per 0.1 s.
        Color colorS = new Color(1f, 1f, 1f, 1f);
        Color colorA = new Color(1f, 1f, 1f, .784313750f);
        Color colorB = new Color(1f, 1f, 1f, .588235300f);
        Color colorC = new Color(1f, 1f, 1f, .392156870f);
        Color colorD = new Color(1f, 1f, 1f, .196078430f);
        Color colorE = new Color(1f, 1f, 1f, 0f);
            PlaySoundDamage();
        PlayerDefeat = 2f;
        PanelDefeat.SetActive(true);
        // ToEvent 1 blocks the pause, status panel and passage inputs, because each of them checks
        // for 0.
        PlayerScript.ToEvent = 1f;
        spriteRenderer.color = colorS;
       yield return new WaitForSeconds(.1f);
         TransitionB.SetActive(true);
         ImageA.SetActive(true);
        yield return new WaitForSeconds(.1f);
        spriteRenderer.color = colorA;
         yield return new WaitForSeconds(.1f);
        spriteRenderer.color = colorB;
         yield return new WaitForSeconds(.1f);
        spriteRenderer.color = colorC;
         yield return new WaitForSeconds(.1f);
        spriteRenderer.color = colorD;
         yield return new WaitForSeconds(.1f);
        spriteRenderer.color = colorE;
        yield return new WaitForSeconds(.1f);
        TransitionB.SetActive(false);
      // Timeline: 0.7 s of fade for ImageA, a 2 s hold, 0.6 s of fade for ImageB, then another 2 s
      // hold. The prompt appears 5.3 s after the start.
      yield return new WaitForSeconds(2f);
         TransitionB.SetActive(true);
         ImageA.SetActive(false);
            ImageB.SetActive(true);
        yield return new WaitForSeconds(.1f);
        spriteRenderer.color = colorA;
         yield return new WaitForSeconds(.1f);
        spriteRenderer.color = colorB;
         yield return new WaitForSeconds(.1f);
        spriteRenderer.color = colorC;
         yield return new WaitForSeconds(.1f);
        spriteRenderer.color = colorD;
         yield return new WaitForSeconds(.1f);
        spriteRenderer.color = colorE;
        yield return new WaitForSeconds(.1f);
        TransitionB.SetActive(false);
         yield return new WaitForSeconds(2f);
         ShowTextVoid();
         canSkip = 1f;
    }
}
