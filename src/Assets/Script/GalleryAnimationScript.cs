/*
 * Shows one of three background images selected by wichImage, which Update clamps to 0..2 every
 * frame. The Previous and Next buttons step the index by one under a 0.2 s cooldown, Back loads
 * Room1000, and Exit quits the application. BGImage needs at least three entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GalleryAnimationScript : MonoBehaviour
{
    public GameObject[] BGImage;
    public int wichImage;

    public float ButtonCooldown;

    // Start is called before the first frame update
    void Start()
    {
        wichImage = 0;
        ButtonCooldown=0;
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("wichImage"+wichImage);

        // The buttons can push the index to -1 or 3; the clamp corrects it on the next frame, for
        // example 3 becomes 2.
        if(wichImage >= 2){wichImage=2;}
        if(wichImage <= 0){wichImage=0;}

        // With three images, this middle case covers only index 1.
        if(wichImage > 0 && wichImage < 2)
        {
            BGImage[wichImage-1].SetActive(false);
            BGImage[wichImage].SetActive(true);
            BGImage[wichImage+1].SetActive(false);
        }
        if(wichImage == 0)
        {
            BGImage[wichImage].SetActive(true);
            BGImage[wichImage+1].SetActive(false);
            BGImage[wichImage+2].SetActive(false);
        }
        if(wichImage == 2)
        {
            BGImage[wichImage].SetActive(true);
            BGImage[wichImage-1].SetActive(false);
            BGImage[wichImage-2].SetActive(false);
        }
    }

    /// <summary>
    /// Both step buttons share one cooldown, so only one step can happen per 0.2 s.
    /// </summary>
    public void PreviusButton()
    {
        if(ButtonCooldown==0)
        {
            wichImage--;
            StartCoroutine(ButtonCooldownVoid());
        }
    }

    public void NextButton()
    {
        if(ButtonCooldown==0)
        {
            wichImage++;
            StartCoroutine(ButtonCooldownVoid());
        }
    }

    IEnumerator ButtonCooldownVoid()
    {
        ButtonCooldown = 1;
        yield return new WaitForSeconds(0.2f);
        ButtonCooldown = 0;
    }

    public void BackButton()
    {
        if(ButtonCooldown==0)
        {
            SceneManager.LoadScene("Room1000");
        }
    }
    public void ExitButton()
    {
        if(ButtonCooldown==0)
        {
            Application.Quit();
        }
    }
}
