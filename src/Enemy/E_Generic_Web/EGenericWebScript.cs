/*
 * Runs an enemy that plays a timed attack animation when the player comes within range but
 * launches no projectile of its own. Start fixes maximum health from the TotalExp tier and finds
 * the player. Update starts the attack coroutine whenever Attacking is false and the player is
 * close. Sword and magic triggers apply damage built from the static stats in GameStatusScript.
 * CheckHP then grants rewards, rolls for a drop and destroys the enemy once health reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EGenericWebScript : MonoBehaviour
{
    public BoxCollider2D Colaider;
    public Rigidbody2D rb2D;
    public Animator animator;

    /// <summary>
    /// This holds the distance to the player rather than a position, refreshed every frame.
    /// </summary>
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
    public float OnPlay;
    public AudioSource audioSource;
    public AudioClip soundEnemy;

    public GameObject HitParticles;
    public GameObject EnDefPartic;
    public Transform PointImpact;

    public Transform spawnParticles;

    public bool Attacking;
    public GameObject ItemDropA;
    public GameObject ItemDropB;
    public Transform spawnDrop;


    void Start()
    {
        Attacking = false;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        KnockBack = false;

        // The TotalExp tier picks health only once, at spawn; TotalExp 3000 lies between 2500 and
        // 4500 and gives 30.
        if (GameStatusScript.TotalExp < 2500)
        {
            maxHP = 20;
        }
        if (GameStatusScript.TotalExp >= 2500 && GameStatusScript.TotalExp < 4500)
        {
            maxHP = 30;
        }
        if (GameStatusScript.TotalExp >= 4500 && GameStatusScript.TotalExp < 7500)
        {
            maxHP = 40;
        }
        if (GameStatusScript.TotalExp >= 7500)
        {
            maxHP = 69;
        }
        actualHP = maxHP;
        rangeAttack = 3f;
        Exp = 10;
        ClassPoints = 15;
        ClassPointsB = 22;
        OnAttack = 0;
        OnPlay = 0;
    }

    void Update()
    {
        playerPos = Vector2.Distance(transform.position, player.position);
        if (playerPos < rangeAttack && !Attacking)
        {
            // AttackVoid raises Attacking before its first yield, so this guard blocks a second
            // cycle until the 3.5 second cycle ends.
            StartCoroutine(AttackVoid());
        }
    }

    public void SpawnParticlesVoid()
    {
        Instantiate(EnDefPartic, spawnParticles.position, spawnParticles.rotation);
    }

    public void HitParticlesVoid()
    {
        Instantiate(HitParticles, PointImpact.position, PointImpact.rotation);
    }

    public void DownHP()
    {
        if (GameStatusScript.Attack == 0)
        {
            DamageA = 1;
        }
        if (GameStatusScript.Attack >= 10 && GameStatusScript.Attack < 100)
        {
            DamageA = 2 + (GameStatusScript.Attack / 10);
        }
        if (GameStatusScript.Attack >= 100 && GameStatusScript.Attack < 300)
        {
            DamageA = 3 + (GameStatusScript.Attack / 10);
        }
        if (GameStatusScript.Attack >= 300 && GameStatusScript.Attack < 500)
        {
            DamageA = 5 + (GameStatusScript.Attack / 10);
        }
        if (GameStatusScript.Attack >= 500 && GameStatusScript.Attack < 800)
        {
            DamageA = 6 + (GameStatusScript.Attack / 10);
        }
        if (GameStatusScript.Attack >= 800)
        {
            DamageA = 9 + (GameStatusScript.Attack / 10);
        }
        if (GameStatusScript.Power == 0)
        {
            DamageB = 3;
        }
        if (GameStatusScript.Power == 10)
        {
            DamageB = 5;
        }
        if (GameStatusScript.Power == 20)
        {
            DamageB = 6;
        }
        if (GameStatusScript.Power == 30)
        {
            DamageB = 7;
        }
        // Sword hits here carry a base of 20: with Attack 200 and Power 20 a hit removes 20 + (3 +
        // 20) + 6 = 49, so a top-tier enemy with 69 health falls in two hits.
        actualHP -= 20 + (DamageA + DamageB);
    }

    public void DownHPM()
    {
        if (GameStatusScript.Mana != 0)
        {
            // Mana 30 gives 10 + 3 = 13 damage per spell; with no Mana the base 10 still applies.
            actualHP -= 10 + (GameStatusScript.Mana / 10);
        }
        else
        {
            actualHP -= 10;
        }
    }

    public void CheckHP()
    {
        if (actualHP <= 0)
        {
            actualHP = 0;
            // With farming on, the enemy gives 20 experience and 22 class points instead of 10 and
            // 15, yet TotalExp always rises by 10.
            if (GameStatusScript.ExpFarm == 1)
            {
                GameStatusScript.Exp += Exp * 2;
                GameStatusScript.ClassPoints += ClassPointsB;
            }
            else
            {
                GameStatusScript.Exp += Exp;
                GameStatusScript.ClassPoints += ClassPoints;
            }
            GameStatusScript.TotalExp += Exp;
            SpawnDropVoid();
            Destroy(gameObject);
        }
    }

    public void Standing()
    {
        rb2D.velocity = new Vector2(0, 0);
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Sword") && !KnockBack)
        {
            DownHP();
            CheckHP();
            // Destroy inside CheckHP waits until the end of the frame, so the particles and the
            // knockback coroutine still run on the killing hit.
            HitParticlesVoid();
            StartCoroutine(OutOfKnockBack());
        }

        if (col.CompareTag("Magic") && !KnockBack)
        {
            DownHPM();
            CheckHP();
            HitParticlesVoid();
            StartCoroutine(OutOfKnockBack());
        }
    }

    public void SpawnAttackVoid()
    {
    }

    public void SpawnDropVoid()
    {
        int RandomID = Random.Range(0, 2);
        // RandomDrop takes 0, 1 or 2 because the integer upper bound is excluded; only 1 drops, so
        // a third of kills drop an item, half of those ItemDropA.
        int RandomDrop = Random.Range(0, 3);
        if (RandomDrop == 1)
        {
            if (RandomID == 0)
            {
                Instantiate(ItemDropA, spawnDrop.position, spawnDrop.rotation);
            }
            if (RandomID == 1)
            {
                Instantiate(ItemDropB, spawnDrop.position, spawnDrop.rotation);
            }
        }
    }

    /// <summary>
    /// The animator gets Attack, then AttackIdle after 0.5 seconds; AttackIdle is cleared and
    /// Attacking released 3 seconds later.
    /// </summary>
    IEnumerator AttackVoid()
    {
        Attacking = true;
        animator.SetBool("Attack", true);
        yield return new WaitForSeconds(0.5f);
        animator.SetBool("AttackIdle", true);
        yield return new WaitForSeconds(3f);
        animator.SetBool("AttackIdle", false);
        Attacking = false;
    }

    IEnumerator OutOfKnockBack()
    {
        // Hits arriving while this is true are ignored by both trigger branches for 0.3 seconds.
        KnockBack = true;
        yield return new WaitForSeconds(0.3f);
        KnockBack = false;
    }
}
