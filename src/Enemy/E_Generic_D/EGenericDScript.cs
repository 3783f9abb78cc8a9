/*
 * Runs a stationary enemy that fires volleys of projectiles while the player is within range and
 * loses health to sword and magic hits. Start sets maximum health from the shared TotalExp tier
 * and caches the player transform. Update then measures the distance every frame and starts the
 * attack coroutine, with the Attacking flag allowing only one volley at a time. Trigger hits take
 * damage from the static stats in GameStatusScript, check for death and open a short knockback
 * window. On death the enemy credits rewards, may drop one of two items and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EGenericDScript : MonoBehaviour
{
    public BoxCollider2D Colaider;
    public Rigidbody2D rb2D;

    /// <summary>
    /// Despite its name, this holds the distance to the player, recomputed every frame in Update.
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

    public GameObject HitParticles;
    public GameObject EnDefPartic;
    public Transform PointImpact;

    public Transform spawnParticles;


    public bool Attacking;
    public float AttackCooldown;
    public GameObject ProjectilPrefab;
    /// <summary>
    /// spawnProjectilVoid picks indices 0 to 2, so at least three spawn points must be assigned.
    /// </summary>
    public Transform[] spawnProjectil;
    public int RandomSpawn;

    public GameObject ItemDropA;
    public GameObject ItemDropB;
    public Transform spawnDrop;

    void Start()
    {
        RandomSpawn = Random.Range(0, 4);
        Attacking = false;
        AttackCooldown = 0;
        rangeAttack = 3.5f;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        KnockBack = false;

        // Tiers are read only once here, so a spawned enemy keeps its health even if TotalExp
        // grows later; for example, TotalExp 4500 falls in the third tier and gives 42.
        if (GameStatusScript.TotalExp < 2500)
        {
            maxHP = 28;
        }
        if (GameStatusScript.TotalExp >= 2500 && GameStatusScript.TotalExp < 4500)
        {
            maxHP = 34;
        }
        if (GameStatusScript.TotalExp >= 4500 && GameStatusScript.TotalExp < 7500)
        {
            maxHP = 42;
        }
        if (GameStatusScript.TotalExp >= 7500)
        {
            maxHP = 55;
        }
        actualHP = maxHP;
        Exp = 15;
        ClassPoints = 19;
        ClassPointsB = 39;
        OnAttack = 0;
    }

    void Update()
    {
        playerPos = Vector2.Distance(transform.position, player.position);
        if(playerPos < rangeAttack && !Attacking)
        {
            // AttackVoid sets Attacking before its first yield, so the flag is already true by the
            // next frame and no second volley overlaps this one.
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
        // Damage grows with the Attack stat: with Attack 150 this branch gives 3 + 15 = 18, and
        // with Power 10 the final hit is 5 + 18 + 5 = 28, exactly the lowest tier's health.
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
            DamageB = 7;
        }
        if (GameStatusScript.Power == 30)
        {
            DamageB = 9;
        }
        actualHP -= 5 + (DamageA + DamageB);
    }

    public void DownHPM()
    {
        if (GameStatusScript.Mana != 0)
        {
            actualHP -= 10 + (GameStatusScript.Mana / 10);
        }
        if(GameStatusScript.Mana == 0)
        {
            actualHP -= 10;
        }
    }

    public void CheckHP()
    {
        if (actualHP <= 0)
        {
            actualHP = 0;
            // Farming doubles the experience to 30 and awards 39 class points instead of 19, but
            // TotalExp below always grows by the base 15, which raises the health tier of enemies
            // spawned later.
            if(GameStatusScript.ExpFarm == 1)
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
            // CheckHP may have called Destroy, but Unity removes the object only after the current
            // frame, so these particles still spawn on the killing blow.
            HitParticlesVoid();
            // The coroutine sets KnockBack before yielding, so any trigger in the next 0.3 seconds
            // deals no damage.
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

    public void SpawnDropVoid()
    {
        // Random.Range with ints excludes the upper bound, so RandomDrop is 0, 1 or 2 and only 1
        // drops anything: one kill in three drops an item, split evenly between ItemDropA and
        // ItemDropB.
        int RandomID = Random.Range(0, 2);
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

    IEnumerator OutOfKnockBack()
    {
        KnockBack = true;
        yield return new WaitForSeconds(0.3f);
        KnockBack = false;
    }

    public void spawnProjectilVoid()
    {
        RandomSpawn = Random.Range(0, 3);
        Instantiate(ProjectilPrefab, spawnProjectil[RandomSpawn].position, spawnProjectil[RandomSpawn].rotation);
    }

    /// <summary>
    /// Fires six shots 0.2 seconds apart, then waits 2.5 seconds, so one full cycle lasts 3.7
    /// seconds before Update can start another.
    /// </summary>
    IEnumerator AttackVoid()
    {
        Attacking = true;
        yield return new WaitForSeconds(0.2f);
        spawnProjectilVoid();
        yield return new WaitForSeconds(0.2f);
        spawnProjectilVoid();
        yield return new WaitForSeconds(0.2f);
        spawnProjectilVoid();
        yield return new WaitForSeconds(0.2f);
        spawnProjectilVoid();
        yield return new WaitForSeconds(0.2f);
        spawnProjectilVoid();
        yield return new WaitForSeconds(0.2f);
        spawnProjectilVoid();
        yield return new WaitForSeconds(2.5f);
        Attacking = false;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, rangeAttack);
    }
}
