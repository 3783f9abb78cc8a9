/*
 * Starts a scripted event on the player when the player comes within 2 units. AttackVoid sets
 * PlayerScript.ToEvent, then steps PlayerScript.EnemyN to 1 and then 2, and counts the event in
 * GameStatusScript.EnemyN. Attacking stays true until the player is more than 7 units away, which
 * also zeroes PlayerScript.DamageN, so each approach fires the event once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyNScript : MonoBehaviour
{
    public Animator animator;

    public float OnRange;
    public float OutOfRange;

    private Transform player;

    public float playerPos;

    public bool Attacking;

    void Start() {
        Attacking = false;
        OnRange = 2;
        OutOfRange = 7;
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }
    
    void Update()
    {
        playerPos = Vector2.Distance(player.position, this.transform.position);

        if (playerPos < OutOfRange) {
            if (playerPos < OnRange) {
                if (Attacking == false) {
                   StartCoroutine(AttackVoid());
                }
                
            }
        }

        // A distance of exactly 7 matches neither test, so the reset needs a distance strictly
        // above OutOfRange.
        if (playerPos > OutOfRange) {
            Attacking = false;
            PlayerScript.DamageN = 0;
        }
    
        // The size flags follow the event count: Major for 5 up to below 12, Big for 12 up to
        // below 16, and neither outside those ranges.
        if (GameStatusScript.EnemyN >= 5 && GameStatusScript.EnemyN < 12) {
            animator.SetBool("Major", true);
        } else {
            animator.SetBool("Major", false);
        }

        if (GameStatusScript.EnemyN >= 12 && GameStatusScript.EnemyN < 16) {
            animator.SetBool("Big", true);
        } else {
            animator.SetBool("Big", false);
        }
    }

    IEnumerator AttackVoid() {
        Attacking = true;
        PlayerScript.ToEvent = 1;
        yield return new WaitForSeconds(0.5f);
        PlayerScript.EnemyN = 1;
        yield return new WaitForSeconds(2f);
        PlayerScript.EnemyN = 2;
        
        GameStatusScript.EnemyN += 1;
    }




}
