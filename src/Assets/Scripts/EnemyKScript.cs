/*
 * Handles an enemy's health, kill rewards and contact sound. Start sets max HP from TotalExp and
 * fixes the reward values. Sword and Magic triggers reduce HP through DownHP or DownHPM, then
 * CheckHP pays Exp and ClassPoints into GameStatusScript, may spawn a drop and destroys the
 * object. OnPlay throttles the sound played when the player touches the enemy, and Update clears
 * it whenever the player is farther than rangeAttack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyKScript : MonoBehaviour
{
    public BoxCollider2D Colaider;
    public Rigidbody2D rb2D;

    public float playerPos;

    private Transform player;

    public float rangeAttack;

    public float actualHP;

    public bool KnockBack;

    public float DamageA;
    public float DamageB;

    public float Exp;

    public float maxHP;

    public float ClassPoints;
    public float ClassPointsB;

    public float OnAttack;

    /// <summary>
    /// A 0/1 flag that is 1 while the contact sound's 1.5 s cooldown runs.
    /// </summary>
    public float OnPlay;

    public AudioSource audioSource;

    public AudioClip soundEnemy;

    public GameObject HitParticles;
    public GameObject EnDefPartic;
    public Transform PointImpact;
    public Transform spawnParticles;

    public GameObject ItemDropA;
    public GameObject ItemDropB;
    public Transform spawnDrop;

    void Start() {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        KnockBack = false;

        // HP bands by TotalExp at spawn are 25, 30, 45, then 90 from 7500 on; for example,
        // TotalExp 5000 gives 45.
        if (GameStatusScript.TotalExp < 2500) {
            maxHP = 25;
        }

        if (GameStatusScript.TotalExp >= 2500 && GameStatusScript.TotalExp < 4500) {
            maxHP = 30;
        }

        if (GameStatusScript.TotalExp >= 4500 && GameStatusScript.TotalExp < 7500) {
            maxHP = 45;
        }

        if (GameStatusScript.TotalExp >= 7500) {
            maxHP = 90;
        }

        actualHP = maxHP;

        // Here rangeAttack only controls when Update resets OnPlay.
        rangeAttack = 3f;

        Exp = 10;

        ClassPoints = 9;
        ClassPointsB = 25;

        OnAttack = 0;

        OnPlay = 0;
    }

    void Update() {
        playerPos = Vector2.Distance(this.transform.position, player.position);


        // Once the player is farther than 3 units, OnPlay drops to 0 even mid-cooldown, so
        // touching again after stepping away replays the sound at once.
        if (playerPos > rangeAttack) {
            OnPlay = 0;
        }

    }

    public void SpawnParticlesVoid() {
        Instantiate(EnDefPartic, spawnParticles.position, spawnParticles.rotation);
    }

    public void HitParticlesVoid() {
        Instantiate(HitParticles, PointImpact.position, PointImpact.rotation);
    }

    public void PlaySound(){
        audioSource.clip = soundEnemy;
        audioSource.Play();
    }

    public void DownHP() {
        // DamageA is banded by Attack; values 1 to 9 match no branch and keep the old DamageA.
        // Example: Attack 300 gives 5 + 30 = 35.
        if (GameStatusScript.Attack == 0) {
            DamageA = 1;
        }

        if (GameStatusScript.Attack >= 10 && GameStatusScript.Attack < 100) {
            DamageA = 2 + (GameStatusScript.Attack / 10);
        }

        if (GameStatusScript.Attack >= 100 && GameStatusScript.Attack < 300) {
            DamageA = 3 + (GameStatusScript.Attack / 10);
        }

        if (GameStatusScript.Attack >= 300 && GameStatusScript.Attack < 500) {
            DamageA = 5 + (GameStatusScript.Attack / 10);
        }

        if (GameStatusScript.Attack >= 500 && GameStatusScript.Attack < 800) {
            DamageA = 6 + (GameStatusScript.Attack / 10);
        }

        if (GameStatusScript.Attack >= 800) {
            DamageA = 9 + (GameStatusScript.Attack / 10);
        }



        // DamageB changes only when Power is exactly 0, 10, 20 or 30.
        if (GameStatusScript.Power == 0) {
            DamageB = 3;
        }

        if (GameStatusScript.Power == 10) {
            DamageB = 5;
        }

        if (GameStatusScript.Power == 20) {
            DamageB = 7;
        }

        if (GameStatusScript.Power == 30) {
            DamageB = 9;
        }





        // Example: Attack 300 and Power 0 give 3 + (35 + 3) = 41 per hit, so the 90 HP top tier
        // falls in three hits.
        actualHP -= 3 + (DamageA + DamageB);
    }

    public void DownHPM() {
        
        // Magic deals 23 plus Mana / 10; Mana 100 gives 33.
        if (GameStatusScript.Mana != 0) {
            actualHP -= 23 + (GameStatusScript.Mana / 10);
        } else {
            actualHP -= 23;
        }
    }

    public void CheckHP() {
        if (actualHP <= 0) {
            actualHP = 0f;

            // ExpFarm 1 pays 20 Exp and 25 class points instead of 10 and 9, while TotalExp below
            // still gets 10.
            if (GameStatusScript.ExpFarm == 1) {
                GameStatusScript.Exp += Exp * 2;
                GameStatusScript.ClassPoints += ClassPointsB;
            } else {
                GameStatusScript.Exp += Exp;
                GameStatusScript.ClassPoints += ClassPoints;
            }
            
            
            
            GameStatusScript.TotalExp += Exp;

            SpawnDropVoid();
            // Destroy takes effect at the end of the frame, after OnTriggerEnter2D has finished
            // its remaining calls.
            Destroy(this.gameObject);
        }
    }

    public void SpawnDropVoid() {
        // WichItem is 0 or 1, and the outer roll passes when Random.Range(0, 3) returns 1, a
        // chance of one in three.
        int WichItem = Random.Range(0, 2);

        if (Random.Range(0, 3) == 1) {
            if (WichItem == 0) {
                Instantiate(ItemDropA, spawnDrop.position, spawnDrop.rotation);
            }

            if (WichItem == 1) {
                Instantiate(ItemDropB, spawnDrop.position, spawnDrop.rotation);
            }

        } 



        
    }

    public void Standing() {
        rb2D.velocity = new Vector2(0f,0f);
    }

    public void OnTriggerEnter2D(Collider2D col) {
        if (col.CompareTag("Sword")) {
            // The coroutine sets KnockBack before yielding, so only the first hit in a 0.3 s
            // window counts.
            if (KnockBack == false) {
                DownHP();
                CheckHP();
                HitParticlesVoid();
                StartCoroutine(OutOfKnockBack());
            }
        }

        if (col.CompareTag("Magic")) {
            if (KnockBack == false) {
                DownHPM();
                CheckHP();
                HitParticlesVoid();
                StartCoroutine(OutOfKnockBack());
            }
        }

        // A Player contact plays the sound only when no cooldown is active.
        if (col.CompareTag("Player")) {
            if (OnPlay == 0) {
                StartCoroutine(PlaySoundVoid());
            }
        }
    }

    IEnumerator OutOfKnockBack() {
        KnockBack = true;
        yield return new WaitForSeconds(0.3f);
        KnockBack = false;
    }

    /// <summary>
    /// Sets OnPlay first so overlapping contacts do not restart the clip, then clears it after 1.5
    /// s.
    /// </summary>
    IEnumerator PlaySoundVoid(){
        OnPlay = 1;
        PlaySound();
        yield return new WaitForSeconds(1.5f);
        OnPlay = 0;
    }
}
