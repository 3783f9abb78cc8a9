/*
 * Drives an enemy that chases the player along x, attacks when the player is close on its left,
 * and takes damage from sword and magic triggers. Update measures the distance to the player each
 * frame and chooses to chase, attack or stop. The coroutines AttackVoid and OutOfKnockBack hold
 * the Attacking and KnockBack flags, which gate movement, new attacks and further hits. Damage,
 * death rewards and HP scaling read and write static fields of GameStatusScript, so each kill
 * changes shared progression that enemies spawned later read in Start.
 */
using System.Collections;
using UnityEngine;

public class EnemyFlyAScript  : MonoBehaviour
{
    public BoxCollider2D Colaider;
    public Rigidbody2D rb2D;
    public Animator animator;
    public float enemySpeed;
    public float playerPos;
    Transform player;
    public float rangePersecution, actualHP;
    public bool KnockBack;
    public float DamageA, DamageB;

    public float Exp;
    public float maxHP;
    public float ClassPoints, ClassPointsB;
    public GameObject HitParticles;
    public GameObject EnDefPartic;
    public Transform PointImpact;
    public Transform spawnParticles;

    public bool Attacking;
    public Transform spawnAttack;
    public GameObject AttackPrefab;
    public float rangeAttack;

    public GameObject ItemDropA, ItemDropB;
    public Transform spawnDrop;

    // Start is called before the first frame update
    void Start()
    {
        // A Player-tagged object must exist when this enemy starts, or reading .transform fails;
        // the cached Transform is read every frame.
        player = GameObject.FindGameObjectWithTag("Player").transform;

        KnockBack = false;

        // Max HP is fixed once at spawn from the player's lifetime experience. The four ranges
        // meet at 2500, 4500 and 7500 with no gaps; for example, TotalExp 3000 gives 52.
        if(GameStatusScript.TotalExp < 2500) { maxHP = 37; }
        if(GameStatusScript.TotalExp >= 2500 && GameStatusScript.TotalExp < 4500) { maxHP = 52; }
        if(GameStatusScript.TotalExp >= 4500 && GameStatusScript.TotalExp < 7500) { maxHP = 65; }
        if(GameStatusScript.TotalExp >= 7500) { maxHP = 80; } 
        actualHP = maxHP;

        enemySpeed = 3;
        rangePersecution = 12;

        Exp = 20;
        ClassPoints = 22;
        ClassPointsB = 55;

        rangeAttack = 1;
    }

    // Update is called once per frame
    void Update()
    {
        playerPos = Vector2.Distance(transform.position, player.position);

        // The enemy chases only when the player is between rangeAttack (1) and rangePersecution
        // (12), it is not attacking or in knockback, and PlayerScript.ToEvent is 0.
        if(playerPos < rangePersecution && playerPos > rangeAttack && Attacking == false && KnockBack == false && PlayerScript.ToEvent == 0)
        {
            //Persecucion con rigidbody 2D
            Vector2 movingPlayer = new Vector2(player.position.x, transform.position.y);

            // The target keeps the enemy's own y, so movement is along x only. MovePosition steps
            // at most enemySpeed * deltaTime, for example 3 * 0.016 = 0.048 units in a 60 fps
            // frame.
            Vector2 movingEnemy = Vector2.MoveTowards(transform.position, movingPlayer, enemySpeed * Time.deltaTime);

            rb2D.MovePosition(movingEnemy);
        }

        // Attacks start only when the player is within 1 unit and to the left. A player on the
        // right inside that range is neither attacked nor chased, because the chase needs
        // playerPos > rangeAttack.
        if(playerPos < rangeAttack && Attacking == false && player.position.x < transform.position.x && PlayerScript.ToEvent == 0)
        {
            StartCoroutine(AttackVoid());
        }

        // Beyond 12 units, or while ToEvent is 1, the Rigidbody's velocity is zeroed.
        if(playerPos > rangePersecution)
        {
            Standing();
        }

        if (PlayerScript.ToEvent == 1)
        {
            Standing();
        }

        //Inversion de sprite

        if (player.position.x < transform.position.x)
        {
            // Scale x is 1 while the player is to the left and -1 otherwise. The two conditions
            // together cover every position, so the sprite is always mirrored toward the player.
            transform.localScale = new Vector3(1f, 1f, 1f);
        }

        if (player.position.x >= transform.position.x)
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }


    }

    public void SpawnAttackVoid()
    {
        Instantiate(AttackPrefab, spawnAttack.position, spawnAttack.rotation);
    }

    /// <summary>
    /// Attacking is set first so Update cannot start a second attack. The animator flag stays on
    /// for 0.5 s, then another 3 s pass before Attacking clears, so attacks are at least 3.5 s
    /// apart.
    /// </summary>
    public IEnumerator AttackVoid()
    {
        Attacking = true;

        SpawnAttackVoid();

        animator.SetBool("Attack", true);

        yield return new WaitForSeconds(0.5f);

        animator.SetBool("Attack", false);


        yield return new WaitForSeconds(3);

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
    /// Sword damage is 3 + DamageA + DamageB. For example, Attack 150 gives DamageA = 3 + 15 = 18
    /// and Power 10 gives DamageB = 5, so the hit removes 26 HP. Attack values 1 to 9, or Power
    /// values other than 0, 10, 20 and 30, match no branch and leave the field at its previous
    /// value (0 before the first hit).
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
    /// Magic damage is 25 plus Mana / 10, so Mana 50 removes 30 HP; with Mana 0 it is a flat 25.
    /// </summary>
    public void DownHPM()
    {
        if (GameStatusScript.Mana != 0)
        {
            actualHP = actualHP - (25 + GameStatusScript.Mana / 10);
        }
        else { actualHP = actualHP - 25; }

    }

    /// <summary>
    /// On death HP is clamped to 0 and rewards go to GameStatusScript. With ExpFarm 1, Exp is
    /// doubled and ClassPointsB (55) replaces ClassPoints (22), but TotalExp always gains only the
    /// base 20, so farming does not speed up the HP scaling in Start.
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
            SpawnParticlesVoid();

            // Destroy takes effect at the end of the frame, so OnTriggerEnter2D still runs
            // HitParticlesVoid and starts OutOfKnockBack after this call.
            Destroy(gameObject);
        }
    }

    public void Standing()
    {
        rb2D.velocity = new Vector2(0, 0);
    }


    /// <summary>
    /// Each tag is checked on its own against the same KnockBack gate. The 0.3 s knockback that
    /// either branch starts ignores further hits and also pauses the chase in Update.
    /// </summary>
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
    /// Random.Range with ints excludes its maximum, so RandomDrop is 0 to 2 and a drop happens one
    /// time in three. RandomID, 0 or 1, then picks A or B evenly, about 1 in 6 overall for each.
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

}
