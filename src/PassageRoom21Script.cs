/*
 * Moves the player between two linked points. Within OnRange of PosA a prompt shows and up
 * teleports the player to PosB; within range of PosB, down teleports back to PosA. Each move runs
 * as a coroutine that holds PlayerScript.ToEvent at 1 for 0.7 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PassageRoom21Script : MonoBehaviour
{
    public float OnRange;
    private Transform player;
     public float playerPosA;
        public float playerPosB;
        public Transform PosA;
        public Transform PosB;
         public float ButtonCooldown;
         public GameObject ButtonTextA;
         public GameObject ButtonTextB;

    // Start is called before the first frame update
    void Start()
    {
        // Set here, so any range entered on the component is replaced by 3 units.
        OnRange = 3f;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        ButtonCooldown = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Vector2.Distance treats the positions as 2D points, so the z depth is ignored.
        playerPosA = Vector2.Distance(player.transform.position, PosA.position);
        playerPosB = Vector2.Distance(player.transform.position, PosB.position);
        // The two checks are independent, so if the points lie within 3 units of each other, both
        // prompts can show.
        if(playerPosA < OnRange)
        {
            ShowTextA();
            if(Input.GetKey("up") && ButtonCooldown == 0f  && PlayerScript.ToEvent == 0f)
        {
            StartCoroutine(GoUp());
        }
        }else
        {
            HideTextA();
        }
         if(playerPosB < OnRange)
        {
            ShowTextB();
            if(Input.GetKey("down") && ButtonCooldown == 0f  && PlayerScript.ToEvent == 0f)
        {
            StartCoroutine(GoDown());
        }
        }else
        {
            HideTextB();
        }
    }
    public void ShowTextA()
    {
        ButtonTextA.SetActive(true);
    }
     public void ShowTextB()
    {
        ButtonTextB.SetActive(true);
    }
    public void HideTextA()
    {
        ButtonTextA.SetActive(false);
    }
    public void HideTextB()
    {
        ButtonTextB.SetActive(false);
    }
      IEnumerator GoUp()
    {
        // Cooldown and ToEvent are set before the first yield, so repeated presses are ignored.
        // The player moves at 0.5 s, the cooldown clears at 0.6 s and ToEvent clears at 0.7 s;
        // until then the ToEvent check still blocks input.
        ButtonCooldown = 1f;
       PlayerScript.ToEvent = 1f;
       yield return new WaitForSeconds(.5f);
        player.transform.position = PosB.position;
         yield return new WaitForSeconds(.1f);
         ButtonCooldown = 0f;
       yield return new WaitForSeconds(.1f);
        PlayerScript.ToEvent = 0f;
    }
     IEnumerator GoDown()
    {
        // Same timing as GoUp, but the player lands on PosA.
        ButtonCooldown = 1f;
       PlayerScript.ToEvent = 1f;
       yield return new WaitForSeconds(.5f);
        player.transform.position = PosA.position;
         yield return new WaitForSeconds(.1f);
         ButtonCooldown = 0f;
       yield return new WaitForSeconds(.1f);
        PlayerScript.ToEvent = 0f;
    }
}
