/*
 * Drives a ground enemy that, within 7 units of the tagged player, slides along x toward it at 1.5
 * units per second and otherwise stops. Sword and Magic trigger hits lower actualHP, and once it
 * reaches 0 CheckHP pays rewards into static GameStatusScript totals, then death particles and a
 * possible item drop spawn before the object is destroyed. A 0.3 second KnockBack window after
 * each hit blocks both damage and chasing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBScript : MonoBehaviour
{
    public BoxCollider2D Colaider;
    public Rigidbody2D rb2D;

    public float enemySpeed;
    public float playerPos;

    private Transform player;

    public float rangePersecution;

    public float actualHP;
    public bool KnockBack;
    public float DamageA;
    public float DamageB;

    public float Exp;
    public float maxHP;
    public float ClassPoints;
    public float ClassPointsB;

    public GameObject HitParticles;
    public GameObject EnDefPartic;
    public Transform PointImpact;
    public Transform spawnParticles;

    public GameObject ItemDropA;
    public GameObject ItemDropB;
    public Transform spawnDrop;

    // Start is called before the first frame update
    void Start()
    {
        // Needs an object tagged Player when Start runs; its Transform is cached and read every
        // frame.
        player = GameObject.FindGameObjectWithTag("Player").transform;

        KnockBack = false;

        //lvl1----0-2499
        //lvl2----2500-4499
        //lvl3----4500-7499
        //lvl4----7500-x

        if (GameStatusScript.TotalExp < 2500)
        {
            // Exactly one disjoint range check sets maxHP to 35, 48, 75 or 115; TotalExp 5000
            // gives 75. It stays fixed for this enemy's life.
            maxHP = 35;
        }
        if (GameStatusScript.TotalExp >= 2500 && GameStatusScript.TotalExp < 4500) 
        {
            maxHP = 48;
        }
        if (GameStatusScript.TotalExp >= 4500 && GameStatusScript.TotalExp < 7500) 
        {
            maxHP = 75;
        }
        if (GameStatusScript.TotalExp >= 7500)
        {
            maxHP = 115;
        }

        actualHP = maxHP;
        enemySpeed = 1.5f;

        rangePersecution = 7;

        Exp = 29;
        ClassPoints = 27;
        ClassPointsB = 45;

    }

    // Update is called once per frame
    void Update()
    {
        playerPos = Vector2.Distance(transform.position, player.position);

        // Chasing needs the player nearer than rangePersecution, no knock-back, and
        // PlayerScript.ToEvent 0; at exactly 7 units, or when knocked back within range, no branch
        // runs.
        if (playerPos < rangePersecution && !KnockBack && PlayerScript.ToEvent == 0)
        {
            // The target copies the enemy's own y, so movement is horizontal only and MoveTowards
            // never passes the player's x.
            Vector2 movingPlayer = new Vector2(player.transform.position.x, transform.position.y);
            Vector2 movingEnemy = Vector2.MoveTowards(transform.position, movingPlayer, enemySpeed * Time.deltaTime);

            rb2D.MovePosition(movingEnemy);

        }
        else if (playerPos > rangePersecution)
        {
            Standing();
        }
        else if (PlayerScript.ToEvent == 1)
        {
            Standing();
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

        // Here Attack 0 to 9 all give DamageA 1; Attack 120 gives 3 + 12 = 15. Negative Attack
        // matches no branch and keeps the last DamageA.
        if (GameStatusScript.Attack >= 0 && GameStatusScript.Attack < 10 ) 
        {
            DamageA = 1;
        }
        if (GameStatusScript.Attack >= 10 && GameStatusScript.Attack < 100)
        {
            DamageA = 2 + (GameStatusScript.Attack / 10);
        }
        else if (GameStatusScript.Attack >= 100 && GameStatusScript.Attack < 300)
        {
            DamageA = 3 + (GameStatusScript.Attack / 10);
        }
        else if (GameStatusScript.Attack >= 300 && GameStatusScript.Attack < 500)
        {
            DamageA = 5 + (GameStatusScript.Attack / 10);
        }
        else if (GameStatusScript.Attack >= 500 && GameStatusScript.Attack < 800)
        {
            DamageA = 6 + (GameStatusScript.Attack / 10);
        }
        else if (GameStatusScript.Attack >= 800)
        {
            DamageA = 9 + (GameStatusScript.Attack / 10);
        }

        // DamageB is set only for Power exactly 0, 10, 20 or 30; other values keep the previous
        // DamageB.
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

        // Attack 120 with Power 20 removes 3 + 15 + 7 = 25 per hit.
        actualHP -= 3 + (DamageA + DamageB);
    }

    public void DownHPM()
    {
        if (GameStatusScript.Mana != 0)
        {
            // Mana 40 removes 20 + 4 = 24; Mana 0 removes a flat 20, the same result the formula
            // would give.
            actualHP -= 20 + (GameStatusScript.Mana / 10);
        }
        else
        {
            actualHP -= 20;
        }
    }

    public void CheckHP()
    {
        if (actualHP <= 0)
        {
            actualHP = 0;

            // In ExpFarm mode the player gets Exp * 2 = 58 and ClassPointsB 45, yet TotalExp still
            // adds only 29.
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
            // Destroy is deferred to the end of the frame, so OnTriggerEnter2D's hit particles and
            // knock-back coroutine still start after this.
            SpawnParticlesVoid();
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
        // KnockBack becomes true inside StartCoroutine before it returns, so one contact deals at
        // most one hit per 0.3 seconds.
        if (col.CompareTag("Sword") && !KnockBack)
        {
            DownHP();
            CheckHP();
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

    public void SpawnDropVoid()
    {
        // randomNumberA is 0, 1 or 2 and only 1 drops; randomNumberB then picks ItemDropA or
        // ItemDropB, each one time in six.
        int randomNumberB = Random.Range(0, 2);
        int randomNumberA = Random.Range(0, 3);

        if (randomNumberA == 1)
        {
            if (randomNumberB == 0)
            {
                Instantiate(ItemDropA, spawnDrop.position, spawnDrop.rotation);
            }

            else if (randomNumberB == 1)
            {
                Instantiate(ItemDropB, spawnDrop.position, spawnDrop.rotation);
            }
        }
    }

    private IEnumerator OutOfKnockBack()
    {
        // Chasing in Update also pauses while this is true.
        KnockBack = true;
        yield return new WaitForSeconds(0.3f);

        KnockBack = false;
    }
}
