/*
 * Runs an enemy with no movement code that, while the player is within 5 units, alternates a 2 s
 * hold with a spell of repeated projectile spawns lasting a random 1.5 to 4.5 s, and takes sword
 * or magic damage through triggers. Update coordinates two coroutines through plain flags:
 * AttackCooldownVoid owns Attacking and AttackCooldown, AttackVoid toggles canSpawn, and a
 * projectile spawns on every frame that canSpawn is 1. Leaving the range stops the cycle and
 * resets the flags. HP scaling and kill rewards use the static fields of GameStatusScript.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHScript  : MonoBehaviour
{
    public BoxCollider2D Colaider;
    public Rigidbody2D rb2D;
    public float playerPos;
    Transform player;
    public float rangeAttack, actualHP;
    public bool KnockBack;
    public float DamageA, DamageB;

    public float Exp;
    public float maxHP;
    public float ClassPoints, ClassPointsB;

    public float OnAttack;
    public GameObject HitParticles;
    public GameObject EnDefPartic;
    public Transform PointImpact;
    public Transform spawnParticles;

    public bool Attacking;
    public float canSpawn;
    public float AttackCooldown;
    public GameObject ProjectilPrefab;
    public Transform spawnProjectil;
    public float RandomLapse;

    public GameObject ItemDropA, ItemDropB;
    public Transform spawnDrop;

    // Start is called before the first frame update
    void Start()
    {
        // The firing length is rolled once per enemy, not once per cycle, anywhere from 1.5 to 4.5
        // s.
        RandomLapse = Random.Range(1.5f, 4.5f);

        canSpawn = 0;
        Attacking = false;
        AttackCooldown = 0;

        player = GameObject.FindGameObjectWithTag("Player").transform;

        KnockBack = false;

        if (GameStatusScript.TotalExp < 2500) { maxHP = 40; }
        if (GameStatusScript.TotalExp >= 2500 && GameStatusScript.TotalExp < 4500) { maxHP = 55; }
        if (GameStatusScript.TotalExp >= 4500 && GameStatusScript.TotalExp < 7500) { maxHP = 70; }
        if (GameStatusScript.TotalExp >= 7500) { maxHP = 105; } 
        actualHP = maxHP;

        rangeAttack = 5f;

        Exp = 30;
        ClassPoints = 25;
        ClassPointsB = 57;

        OnAttack = 0;
    }

    // Update is called once per frame
    void Update()
    {
        playerPos = Vector2.Distance(transform.position, player.position);

        if (playerPos < rangeAttack && Attacking == false && AttackCooldown == 0)
        {
            // It is started by name so the StopCoroutine call below can cancel it. StartCoroutine
            // runs it up to its first yield at once, so AttackCooldown is already 1 at the next
            // check, and no firing begins on the frame the player enters range.
            StartCoroutine("AttackCooldownVoid");
        }


        // AttackCooldown is 0 here only after the 2 s hold has ended while Attacking is still
        // true. For RandomLapse seconds, a new AttackVoid starts whenever canSpawn falls back to
        // 0. Example: RandomLapse 3 gives 2 s without shots, then 3 s of fire, repeating while the
        // player stays in range.
        if (playerPos < rangeAttack && canSpawn == 0 && AttackCooldown == 0)
        {
            StartCoroutine(AttackVoid());
        }

        // One projectile is spawned per frame while canSpawn is 1, and each AttackVoid keeps it at
        // 1 for about 0.1 s, so the number spawned depends on the frame rate.
        if(canSpawn == 1)
        {
            SpawnProjectilVoid();
        }

        // Leaving the 5-unit range cancels the cycle and clears all three flags, so coming back in
        // starts again with the 2 s hold. A running AttackVoid is not stopped and still resets
        // canSpawn itself.
        if (playerPos > rangeAttack)
        {
            StopCoroutine("AttackCooldownVoid");
            Attacking = false;
            canSpawn = 0;
            AttackCooldown = 0;
        }
    }

    public void SpawnProjectilVoid()
    {
        Instantiate(ProjectilPrefab, spawnProjectil.position, spawnProjectil.rotation);
    }

    public IEnumerator AttackVoid()
    {
        canSpawn = 1;

        yield return new WaitForSeconds(0.1f);

        canSpawn = 0;
    }

    /// <summary>
    /// Attacking stays true for 2 + RandomLapse seconds, which stops a new cycle from starting;
    /// AttackCooldown is 1 only for the first 2 of those seconds.
    /// </summary>
    public IEnumerator AttackCooldownVoid()
    {
        Attacking = true;
        AttackCooldown = 1;

        yield return new WaitForSeconds(2);

        AttackCooldown = 0;

        yield return new WaitForSeconds(RandomLapse);

        Attacking = false;
    }

    public void SpawnParticlesVoid()
    {
        Instantiate(EnDefPartic, spawnParticles.position, spawnParticles.rotation);
    }

    public void HitParticlesVoid()
    {
        Instantiate(HitParticles, PointImpact.position, PointImpact.rotation);
    }

    /// <summary>
    /// Sword damage is 3 + DamageA + DamageB; for example, Attack 300 and Power 20 give 3 + (5 +
    /// 30) + 7 = 45.
    /// </summary>
    public void DownHP()
    {
        //Damage por ataque A

        if (GameStatusScript.Attack == 0) { DamageA = 1; }
        if (GameStatusScript.Attack >= 10 && GameStatusScript.Attack < 100) { DamageA = 2 + GameStatusScript.Attack / 10; }
        if (GameStatusScript.Attack >= 100 && GameStatusScript.Attack < 300) { DamageA = 3 + GameStatusScript.Attack / 10; }
        if (GameStatusScript.Attack >= 300 && GameStatusScript.Attack < 500) { DamageA = 5 + GameStatusScript.Attack / 10; }
        if (GameStatusScript.Attack >= 500 && GameStatusScript.Attack < 800) { DamageA = 6 + GameStatusScript.Attack / 10; }
        if (GameStatusScript.Attack >= 800) { DamageA = 9 + GameStatusScript.Attack / 10; }

        //Damage por ataque B
        if (GameStatusScript.Power == 0) { DamageB = 3; }
        if (GameStatusScript.Power == 10) { DamageB = 5; }
        if (GameStatusScript.Power == 20) { DamageB = 7; }
        if (GameStatusScript.Power == 30) { DamageB = 9; }

        //HP - Damage
        actualHP = actualHP - (3 + (DamageA + DamageB));
    }

    /// <summary>
    /// Magic removes 19 plus Mana / 10, so Mana 60 removes 25; Mana 0 removes a flat 19.
    /// </summary>
    public void DownHPM()
    {
        if (GameStatusScript.Mana != 0)
        {
            actualHP = actualHP - (19 + GameStatusScript.Mana / 10);
        }
        else { actualHP = actualHP - 19; }
    }

    /// <summary>
    /// Death pays Exp 30 (60 under ExpFarm 1) and 25 or 57 class points, while TotalExp always
    /// rises by the base 30 only.
    /// </summary>
    public void CheckHP()
    {
        if (actualHP <= 0)
        {
            actualHP = 0;
            if (GameStatusScript.ExpFarm == 1)
            {
                GameStatusScript.Exp = GameStatusScript.Exp + Exp * 2;
                GameStatusScript.ClassPoints = GameStatusScript.ClassPoints + ClassPointsB;
            }
            else
            {
                GameStatusScript.Exp = GameStatusScript.Exp + Exp;
                GameStatusScript.ClassPoints = GameStatusScript.ClassPoints + ClassPoints;
            }
            GameStatusScript.TotalExp = GameStatusScript.TotalExp + Exp;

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
        if (col.CompareTag("Sword") && KnockBack == false)
        {
            DownHP();
            CheckHP();
            HitParticlesVoid();
            StartCoroutine(OutOfKnockBack());
        }
        if (col.CompareTag("Magic") && KnockBack == false)
        {
            DownHPM();
            CheckHP();
            HitParticlesVoid();
            StartCoroutine(OutOfKnockBack());
        }
    }

    /// <summary>
    /// There is a one-in-three chance of a drop (RandomDrop is 1 out of 0 to 2), then an even
    /// choice between the two items.
    /// </summary>
    public void SpawnDropVoid()
    {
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

    /// <summary>
    /// Draws the attack radius in green in the editor. rangeAttack is assigned in Start, so outside
    /// play mode the circle shows the serialized value.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, rangeAttack);
    }
}
