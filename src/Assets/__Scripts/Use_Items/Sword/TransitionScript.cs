/*
 * Plays a screen fade when another script sets one of the static request flags ClearLevel or
 * ExitPanel to 1. Each FixedUpdate copies the flags into instance fields, starts the matching fade
 * coroutine for any flag at 1, then resets both flags to 0, so each request starts one fade. Both
 * coroutines darken the same image over the same timeline and raise PlayerScript.ToEvent until the
 * fade ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TransitionScript : MonoBehaviour
{
    public GameObject TransitionImage;
    public Image TransitionSprite;

    /// <summary>
    /// Static request flags set from other scripts; the float copies beside them only mirror their
    /// last value each physics step.
    /// </summary>
    public static float ClearLevel;
    public float ClearLevelfloat;

    public static float ExitPanel;
    public float ExitPanelfloat;



    // Start is called before the first frame update
    void Start()
    {
        ClearLevel = 0;
        ExitPanel = 0;

        TransitionImage.SetActive(false);
    }

    void FixedUpdate()
    {
        ClearLevelfloat = ClearLevel;
        ExitPanelfloat = ExitPanel;

        if (ClearLevel == 1)
        {
            StartCoroutine(TransitionClearLevel());
        }

        if (ExitPanel == 1)
        {
            StartCoroutine(TransitionExitPanel());
        }

        // Resetting here, after the checks, means a flag set once is seen by exactly one
        // FixedUpdate, even when its setter clears it again 0.1 s later.
        ClearTransition();
    }

    void ClearTransition()
    {
        ClearLevel = 0;
        ExitPanel = 0;
    }

    /// <summary>
    /// The timeline: 0.1 s wait, alpha 0, then the image turns on and alpha rises in six 0.1 s
    /// steps to 1, reaching full darkness 0.7 s after the request, and ToEvent drops to 0 after
    /// another 0.5 s.
    /// </summary>
    IEnumerator TransitionClearLevel()
    {
        PlayerScript.ToEvent = 1;
        yield return new WaitForSeconds(0.1f);

        ClearLevel = 0;

        Color colorA = new Color(0.11372549f, 0.101960786f, 0.101960786f, 0f);
        Color colorB = new Color(0.11372549f, 0.101960786f, 0.101960786f, 0.19607843f);
        Color colorC = new Color(0.11372549f, 0.101960786f, 0.101960786f, 0.3529412f);
        Color colorD = new Color(0.11372549f, 0.101960786f, 0.101960786f, 0.5294118f);
        Color colorE = new Color(0.11372549f, 0.101960786f, 0.101960786f, 0.7254902f);
        Color colorF = new Color(0.11372549f, 0.101960786f, 0.101960786f, 0.88235295f);
        Color colorG = new Color(0.11372549f, 0.101960786f, 0.101960786f, 1f);

        TransitionSprite.color = colorA;

        yield return new WaitForSeconds(0.1f);
        // The image is activated only once the colour is set, and it is left on at full alpha when
        // the coroutine ends.
        TransitionImage.SetActive(true);
        TransitionSprite.color = colorB;

        yield return new WaitForSeconds(0.1f);
        TransitionSprite.color = colorC;

        yield return new WaitForSeconds(0.1f);
        TransitionSprite.color = colorD;

        yield return new WaitForSeconds(0.1f);
        TransitionSprite.color = colorE;

        yield return new WaitForSeconds(0.1f);
        TransitionSprite.color = colorF;

        yield return new WaitForSeconds(0.1f);
        TransitionSprite.color = colorG;

        yield return new WaitForSeconds(0.5f);
        PlayerScript.ToEvent = 0;
    }
    
    IEnumerator TransitionExitPanel()
    {
        PlayerScript.ToEvent = 1;
        yield return new WaitForSeconds(0.1f);

        ExitPanel = 0;


        Color colorA = new Color(0.11372549f, 0.101960786f, 0.101960786f, 0f);
        Color colorB = new Color(0.11372549f, 0.101960786f, 0.101960786f, 0.19607843f);
        Color colorC = new Color(0.11372549f, 0.101960786f, 0.101960786f, 0.3529412f);
        Color colorD = new Color(0.11372549f, 0.101960786f, 0.101960786f, 0.5294118f);
        Color colorE = new Color(0.11372549f, 0.101960786f, 0.101960786f, 0.7254902f);
        Color colorF = new Color(0.11372549f, 0.101960786f, 0.101960786f, 0.88235295f);
        Color colorG = new Color(0.11372549f, 0.101960786f, 0.101960786f, 1f);

        TransitionSprite.color = colorA;

        yield return new WaitForSeconds(0.1f);
        TransitionImage.SetActive(true);
        TransitionSprite.color = colorB;

        yield return new WaitForSeconds(0.1f);
        TransitionSprite.color = colorC;

        yield return new WaitForSeconds(0.1f);
        TransitionSprite.color = colorD;

        yield return new WaitForSeconds(0.1f);
        TransitionSprite.color = colorE;

        yield return new WaitForSeconds(0.1f);
        TransitionSprite.color = colorF;

        yield return new WaitForSeconds(0.1f);
        TransitionSprite.color = colorG;

        yield return new WaitForSeconds(0.5f);
        PlayerScript.ToEvent = 0;
    }
    

}
