/*
 * Plays a short fade-and-grow effect on this object and then destroys it. Start launches two
 * coroutines that run in parallel: one steps the sprite's alpha down and destroys the object, the
 * other steps the scale up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyGProjectilScript  : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    void Start()
    {
        StartCoroutine(ChangeColorIdle());
        StartCoroutine(ChangeSize());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Full opacity is held for 0.3 s, then alpha falls in five 0.1 s steps to 0, and the object is
    /// destroyed about 0.8 s after Start.
    /// </summary>
    IEnumerator ChangeColorIdle()
    {
        Color colorA = new Color(1f, 1f, 1f, 1f);
        Color colorB = new Color(1f, 1f, 1f, 0.78431374f);
        Color colorC = new Color(1f, 1f, 1f, 0.5882353f);
        Color colorD = new Color(1f, 1f, 1f, 0.39215687f);
        Color colorE = new Color(1f, 1f, 1f, 0.19607843f);
        Color colorF = new Color(1f, 1f, 1f, 0f);


        spriteRenderer.color = colorA;

        yield return new WaitForSeconds(0.3f);

        spriteRenderer.color = colorB;

        yield return new WaitForSeconds(0.1f);

        spriteRenderer.color = colorC;

        yield return new WaitForSeconds(0.1f);

        spriteRenderer.color = colorD;

        yield return new WaitForSeconds(0.1f);

        spriteRenderer.color = colorE;

        yield return new WaitForSeconds(0.1f);

        spriteRenderer.color = colorF;

        yield return new WaitForSeconds(0.1f);

        Destroy(gameObject);
    }

    /// <summary>
    /// Waits the same 0.3 s as the fade, then raises the scale from 1 to 2 by 0.2 every 0.1 s. The
    /// last size is set at about the moment the fade coroutine destroys the object.
    /// </summary>
    IEnumerator ChangeSize()
    {

        yield return new WaitForSeconds(0.3f);

        transform.localScale = new Vector3(1f, 1f, 1f);

        yield return new WaitForSeconds(0.1f);

        transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

        yield return new WaitForSeconds(0.1f);

        transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);

        yield return new WaitForSeconds(0.1f);

        transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);

        yield return new WaitForSeconds(0.1f);

        transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);

        yield return new WaitForSeconds(0.1f);

        transform.localScale = new Vector3(2f, 2f, 2f);

        yield return new WaitForSeconds(0.1f);

    }
}
