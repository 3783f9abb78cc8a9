/*
 * Short-lived attack effect: on Start it plays its attack clip, fades its sprite toward full
 * transparency, and is destroyed after half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackAScript : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public AudioSource audioSource;
    public AudioClip soundAttack;

    void Start()
    {
        StartCoroutine(ChangeColorIdle());
        PlaySound();
        // The 0.5 s lifetime matches the five 0.1 s fade steps, so the object goes as the sprite
        // reaches alpha 0.
        Destroy(gameObject, 0.5f);
    }

    void Update()
    {

    }
    
    public void PlaySound()
    {
        audioSource.clip = soundAttack;
        audioSource.Play();
    }

    /// <summary>
    /// Steps the alpha down from about 0.78 to 0 at 0.1 s intervals, keeping the colour white.
    /// </summary>
    IEnumerator ChangeColorIdle()
    {
        Color standardColor = new Color(1f, 1f, 1f, 1f);
        Color colorA = new Color(1f, 1f, 1f, 0.78431374f);
        Color colorB = new Color(1f, 1f, 1f, 0.5882353f);
        Color colorC = new Color(1f, 1f, 1f, 0.39215687f);
        Color colorD = new Color(1f, 1f, 1f, 0.19607843f);
        Color colorE = new Color(1f, 1f, 1f, 0f);

        spriteRenderer.color = colorA;
        yield return new WaitForSeconds(0.1f);
        spriteRenderer.color = colorB;
        yield return new WaitForSeconds(0.1f);
        spriteRenderer.color = colorC;
        yield return new WaitForSeconds(0.1f);
        spriteRenderer.color = colorD;
        yield return new WaitForSeconds(0.1f);
        spriteRenderer.color = colorE;
        yield return new WaitForSeconds(0.1f);
    }
}
