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

    IEnumerator ChangeColorIdle()
    {
        Color temp1 = new Color(1f, 1f, 1f, 1f);
        Color temp2 = new Color(1f, 1f, 1f, 0.78431374f);
        Color temp3 = new Color(1f, 1f, 1f, 0.5882353f);
        Color temp4 = new Color(1f, 1f, 1f, 0.39215687f);
        Color temp5 = new Color(1f, 1f, 1f, 0.19607843f);
        Color temp6 = new Color(1f, 1f, 1f, 0f);


        spriteRenderer.color = temp1;

        yield return new WaitForSeconds(0.3f);

        spriteRenderer.color = temp2;

        yield return new WaitForSeconds(0.1f);

        spriteRenderer.color = temp3;

        yield return new WaitForSeconds(0.1f);

        spriteRenderer.color = temp4;

        yield return new WaitForSeconds(0.1f);

        spriteRenderer.color = temp5;

        yield return new WaitForSeconds(0.1f);

        spriteRenderer.color = temp6;

        yield return new WaitForSeconds(0.1f);

        Destroy(gameObject);
    }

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
