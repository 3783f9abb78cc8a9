/*
 * A five-image version of the gallery: wichImage is clamped to 0..4 each frame, Previous and Next
 * step it under a 0.2 s cooldown, Back loads Room36, and Exit quits the application. BGImage needs
 * at least five entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GalleryScript : MonoBehaviour
{
    public GameObject[] BGImage;
    public int wichImage;

    public float ButtonCooldown;

    public int wichAnimation;

    public Transform startPos,viewPos;

    // Start is called before the first frame update
    void Start()
    {
        wichImage = 0;
        ButtonCooldown=0;
    }

    // Update is called once per frame
    void Update()
    {
        if(wichImage >= 4){wichImage=4;}
        if(wichImage <= 0){wichImage=0;}

        // Only the immediate neighbours are hidden. This is enough because the cooldown lets the
        // index move by one step between frames.
        if(wichImage > 0 && wichImage < 4)
        {
            BGImage[wichImage-1].SetActive(false);
            BGImage[wichImage].SetActive(true);
            BGImage[wichImage+1].SetActive(false);
        }
        if(wichImage == 0)
        {
            BGImage[wichImage].SetActive(true);
            BGImage[wichImage+1].SetActive(false);
        }
        if(wichImage == 4)
        {
            BGImage[wichImage].SetActive(true);
            BGImage[wichImage-1].SetActive(false);
        }
    }

    /// <summary>
    /// The index can reach -1 or 5 briefly; Update clamps it on the next frame.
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

    public void BackToMenuButton()
    {
        if(ButtonCooldown==0)
        {
            SceneManager.LoadScene("Room36");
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
