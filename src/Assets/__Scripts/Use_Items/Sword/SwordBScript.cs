/*
 * Handles a sword pickup: the first time a Player-tagged collider enters this trigger, PickedVoid
 * raises PlayerScript.ToEvent, shows GameText for 2 s, pulses Room18Script.Picked from 1 to 2,
 * then sets GameStatusScript.SwordB to 1, which the boss fight reads to add random bonus damage.
 */
using UnityEngine;
using System.Collections;

public class SwordBScript : MonoBehaviour
{

    public BoxCollider2D Colaider;
    public GameObject GameText;

    /// <summary>
    /// 0 means ready, 1 pickup running, 2 done; only 0 lets a new trigger start the pickup.
    /// </summary>
    public float picked;

    // Start is called before the first frame update
    void Start()
    {
        GameText.SetActive(false);
        picked = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowTextVoid()
    {
        GameText.SetActive(true);
    }

    public void HideTextVoid()
    {
        GameText.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player") && picked == 0)
        {
            StartCoroutine(PickedVoid());
        }
    }

    public IEnumerator PickedVoid()
    {
        picked = 1;
        PlayerScript.ToEvent = 1;

        yield return new WaitForSeconds(0.1f);
        ShowTextVoid();


        yield return new WaitForSeconds(2f);
        HideTextVoid();

        Room18Script.Picked = 1;
        yield return new WaitForSeconds(0.1f);
        Room18Script.Picked = 2;

        GameStatusScript.SwordB = 1;

        PlayerScript.ToEvent = 0;
        picked = 2;

    }
}
