/*
 * Ground enemy that rises when the player comes within chase range, fires a projectile at mid
 * range, and loses HP to Sword and Magic triggers. Start scales max HP to
 * GameStatusScript.TotalExp, and Update drives gravity, the animator flags, attacks and facing
 * every frame. Hits run through DownHP or DownHPM and then CheckHP, which on death pays rewards
 * into GameStatusScript, may spawn a drop, and destroys the worm. Timed coroutines set Attack,
 * KnockBack and OnKnockBack, and these flags gate further attacks and hits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EBigWormScript : MonoBehaviour
{
    public BoxCollider2D Colaider;
    public Rigidbody2D rb2D;
    public Animator animator;
    public SpriteRenderer spriteRenderer;
    /// <summary>
    /// Static, so all worms share one cooldown value.
    /// </summary>
    public static float SpawnCooldown;

    public GameObject HitParticles;
    public Transform spawnParticles;

    public GameObject EnDefPartic;
    public Transform PointImpact;

    private Transform player;
    public float playerPos;
    public float rangeVision;
    public float rangePersecution;
    public float rangeAttack;
    public float rangeClose;
    public float speed;
    public float enemySpeed;
    public float standingSpeed;
    public bool Attack;
    public bool KnockBack;
    public bool OnKnockBack;
    public Transform spawnAttack;

    public AudioSource audioSource;
    public AudioClip soundDamage;

    public bool faceLeft;
    public bool OnGround;

    public float Hide;

    public GameObject Projectil;
    public Transform spawnProjectil;

    public float actualHP;
    public float maxHP;

    public float Exp;
    public float ClassPoints;
    public float ClassPointsB;

    public float OnAttack;

    public float DamageA;
    public float DamageB;

    public GameObject ItemDropA;
    public GameObject ItemDropB;
    public Transform spawnDrop;

    void Start()
    {
        Hide = 0f;
        // An object tagged Player must exist when the worm starts, because Update reads its
        // position every frame.
        player = GameObject.FindGameObjectWithTag ("Player").transform;
        KnockBack = false;
        // Tiers by lifetime experience: below 2500 gives 36 HP, 2500 to 4499 gives 42, 4500 to
        // 7499 gives 65, and 7500 and up gives 80.
        if (GameStatusScript.TotalExp < 2500f)
        {
            maxHP = 36f;
        }
        if (GameStatusScript.TotalExp >= 2500f && GameStatusScript.TotalExp < 4500f)
        {
            maxHP = 42f;
        }
        if (GameStatusScript.TotalExp >= 4500f && GameStatusScript.TotalExp < 7500f)
        {
            maxHP = 65f;
        }
        if (GameStatusScript.TotalExp >= 7500f)
        {
            maxHP = 80f;
        }
        actualHP = maxHP;
        rangeAttack = 3.5f;
        rangeVision = 10f;
        rangePersecution = 6f;
        rangeClose = 1f;
        Exp = 19;
        ClassPoints = 22f;
        ClassPointsB = 45f;
        OnAttack = 0;
    }

    void Update()
    {
        // In the air a gravity scale of 10 pulls the worm down; on the ground gravity is off and
        // vertical speed is zeroed to pin it in place.
        if (OnGround == false)
        {
            rb2D.gravityScale = 10;
        }
        if (OnGround == true)
        {
            rb2D.gravityScale = 0f;
            rb2D.velocity = new Vector2 (rb2D.velocity.x, 0);
        }

        playerPos = Vector2.Distance (transform.position, player.position);

        // Beyond rangePersecution (6) the worm hides; inside it, the worm shows either the idle or
        // the attack animation depending on Attack. A distance of exactly 6 matches neither branch
        // and leaves the flags as they were.
        if (playerPos > rangePersecution)
        {
            animator.SetBool("HideDown", true);
            animator.SetBool("Up", false);
            animator.SetBool("Idle", false);
        }
        if (playerPos < rangePersecution)
        {
            if (Attack == false)
            {
                animator.SetBool("HideDown", false);
                animator.SetBool("Up", true);
                animator.SetBool("Idle", true);
                animator.SetBool("Attack", false);
            }
            else
            {
                animator.SetBool("HideDown", false);
                animator.SetBool("Up", false);
                animator.SetBool("Attack", true);
            }
        }
        // The worm attacks only while no event runs, with the player farther than rangeClose (1)
        // and no farther than rangeAttack (3.5), and with no attack or knockback in progress.
        if (PlayerScript.ToEvent == 0){
            if(playerPos <= rangeAttack && playerPos > rangeClose && Attack == false && KnockBack == false){
                animator.SetBool("Attack", true);
                StartCoroutine(AttackCooldownVoid());
            }
        }
        // During an event (ToEvent 1), velocity is zeroed every frame.
        if (PlayerScript.ToEvent == 1f)
        {
                Standing ();
        }
        SpriteDirection ();
    }

    /// <summary>
    /// Flips the sprite through localScale.x, so scale 1 means facing left. Equal x positions keep
    /// the previous facing.
    /// </summary>
    public void SpriteDirection()
    {
        if (player.position.x > transform.position.x)
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
            faceLeft = false;
        }
        if (player.position.x < transform.position.x)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
            faceLeft = true;
        }
    }

    public void SpawnAttackVoid()
    {
        Instantiate(Projectil, spawnProjectil.position, spawnProjectil.rotation);
    }

    /// <summary>
    /// One shot per cycle: the projectile spawns at once, the Attack animation runs 0.5 s, and
    /// Attack stays true for 2 s in all, which keeps Update from starting another attack.
    /// </summary>
    IEnumerator AttackCooldownVoid()
    {
        Attack = true;
        animator.SetBool("Attack", true);
        SpawnAttackVoid();
        yield return new WaitForSeconds(0.5f);
        animator.SetBool("Attack", false);
        yield return new WaitForSeconds(1.5f);
        Attack = false;
    }

    /// <summary>
    /// KnockBack blocks attacking for 0.5 s, and OnKnockBack makes the worm ignore further Sword
    /// and Magic hits for 1 s.
    /// </summary>
    IEnumerator KnockbackCooldown()
    {
        KnockBack = true;
        OnKnockBack = true;
        animator.SetBool("Knockback", true);
        animator.SetBool("HideDown", false);
        animator.SetBool("Up", false);
        animator.SetBool("Attack", false);
        yield return new WaitForSeconds(0.5f);
        KnockBack = false;
        animator.SetBool("Knockback", false);
        yield return new WaitForSeconds(0.5f);
        OnKnockBack = false;
    }

    IEnumerator HideCooldownVoid()
    {
        Hide = 1;
        yield return new WaitForSeconds(2.5f);
        Hide = 0;        
    }

    /// <summary>
    /// Destroy inside CheckHP takes effect only after the current frame's callbacks, so the hit
    /// particles below still spawn on the killing blow.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col){
        if(col.CompareTag("Sword") == true && OnKnockBack == false)
        {
            DownHP();
            CheckHP();
            StartCoroutine(KnockbackCooldown());
            StartCoroutine(ChangeColorIdle());
            Instantiate(HitParticles, col.transform.position, col.transform.rotation);
        }
        if(col.CompareTag("Magic") == true && OnKnockBack == false)
        {
            DownHPM();
            CheckHP();
            StartCoroutine(KnockbackCooldown());
            StartCoroutine(ChangeColorIdle());
            Instantiate(HitParticles, col.transform.position, col.transform.rotation);
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("Ground") == true)
        {
            OnGround = false;
        }
    }

    /// <summary>
    /// Spawns defeat particles and applies one DownHP hit, holding the shared SpawnCooldown at 1
    /// for 0.6 s.
    /// </summary>
    IEnumerator SpawnCooldownVoid()
    {
        SpawnParticlesVoid();
        DownHP();
        CheckHP();
        SpawnCooldown = 1;
        yield return new WaitForSeconds(0.6f);
        SpawnCooldown = 0;
    }

    /// <summary>
    /// Hit flash: alpha drops to about 0.78, 0.59 and 0.39, comes back to 0.78, and returns to full
    /// opacity after 0.5 s.
    /// </summary>
    IEnumerator ChangeColorIdle()
    {
        Color standardColor = new Color(1f, 1f, 1f, 1f);
        Color colorA = new Color(1f, 1f, 1f, 0.78431374f);
        Color colorB = new Color(1f, 1f, 1f, 0.5882353f);
        Color colorC = new Color(1f, 1f, 1f, 0.39215687f);

        spriteRenderer.color = colorA;
        yield return new WaitForSeconds(0.1f);
        spriteRenderer.color = colorB;
        yield return new WaitForSeconds(0.1f);
        spriteRenderer.color = colorC;
        yield return new WaitForSeconds(0.2f);
        spriteRenderer.color = colorA;
        yield return new WaitForSeconds(0.1f);
        spriteRenderer.color = standardColor;
    }

    /// <summary>
    /// Draws the attack, chase, close and vision radii around the worm in the editor.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, rangeAttack);
        Gizmos.DrawWireSphere(transform.position, rangePersecution);
        Gizmos.DrawWireSphere(transform.position, rangeClose);
        Gizmos.DrawWireSphere(transform.position, rangeVision);
    }

    public void Standing()
    {
        rb2D.velocity = new Vector2(0f, 0f);
    }

    /// <summary>
    /// Sets KnockBack for 0.3 s, which pauses attacks without the longer hit immunity of
    /// KnockbackCooldown.
    /// </summary>
    IEnumerator OutOfKnockBack()
    {
        KnockBack = true;
        yield return new WaitForSeconds(0.3f);
        KnockBack = false;
    }

    /// <summary>
    /// A melee hit deals 3 plus DamageA from the GameStatusScript.Attack tiers plus DamageB from
    /// Power. Example: Attack 150 and Power 10 give DamageA 3 + 15 = 18 and DamageB 5, so the hit
    /// removes 26 HP and a 36 HP worm falls on the second hit.
    /// </summary>
    public void DownHP()
    {
        // Attack values strictly between 0 and 10 match no tier, so DamageA keeps its previous
        // value.
        if (GameStatusScript.Attack == 0f)
        {
            DamageA = 1f;
        }
        if (GameStatusScript.Attack >= 10f && GameStatusScript.Attack < 100f)
        {
            DamageA = 2f + (GameStatusScript.Attack / 10f);
        }
        if (GameStatusScript.Attack >= 100f && GameStatusScript.Attack < 300f)
        {
            DamageA = 3f + (GameStatusScript.Attack / 10f);
        }
        if (GameStatusScript.Attack >= 300f && GameStatusScript.Attack < 500f)
        {
            DamageA = 5f + (GameStatusScript.Attack / 10f);
        }
        if (GameStatusScript.Attack >= 500f && GameStatusScript.Attack < 800f)
        {
            DamageA = 6f + (GameStatusScript.Attack / 10f);
        }
        if (GameStatusScript.Attack >= 800f)
        {
            DamageA = 9f + (GameStatusScript.Attack / 10f);
        }
        // Power is matched exactly; any value other than 0, 10, 20 or 30 keeps the previous
        // DamageB.
        if (GameStatusScript.Power == 0f)
        {
            DamageB = 3f;
        }
        if (GameStatusScript.Power == 10f)
        {
            DamageB = 5f;
        }
        if (GameStatusScript.Power == 20f)
        {
            DamageB = 7f;
        }
        if (GameStatusScript.Power == 30f)
        {
            DamageB = 9f;
        }
        actualHP = actualHP - (3f + (DamageA + DamageB));
    }

    /// <summary>
    /// Magic damage is 5 plus a tenth of Mana, or 3 when Mana is 0. For example, Mana 40 removes 9
    /// HP.
    /// </summary>
    public void DownHPM()
    {
        if (GameStatusScript.Mana != 0f)
        {
            actualHP = actualHP - (5f + (GameStatusScript.Mana / 10f));
        }
        if (GameStatusScript.Mana == 0f)
        {
            actualHP = actualHP - 3f;
        }
    }
    
    /// <summary>
    /// On death, HP is clamped to 0. With ExpFarm at 1 the player gets double Exp (38) and 45 class
    /// points instead of 19 and 22, while TotalExp always gains the base 19.
    /// </summary>
    public void CheckHP()
    {
        if(actualHP <= 0f)
        {
            actualHP = 0;
            if(GameStatusScript.ExpFarm == 1f)
            {
                GameStatusScript.Exp += Exp * 2;
                GameStatusScript.ClassPoints += ClassPointsB;
            } else {
                GameStatusScript.Exp += Exp;
                GameStatusScript.ClassPoints += ClassPoints;
            }
            GameStatusScript.TotalExp += Exp;
            SpawnDropVoid();
            Destroy (this.gameObject);
        }
    }
    
    /// <summary>
    /// Both ranges exclude their upper bound, so RandomDrop is 1 one time in three, and each item
    /// drops with a chance of one in six.
    /// </summary>
    public void SpawnDropVoid()
    {
        int RandomID = UnityEngine.Random.Range(0, 2);
        int RandomDrop = UnityEngine.Random.Range(0, 3);

        if(RandomDrop == 1)
        {
            if (RandomID == 0)
            {
                Instantiate(ItemDropA, spawnDrop.position, spawnDrop .rotation);
            }
            if (RandomID == 1)
            {
                Instantiate(ItemDropB, spawnDrop.position, spawnDrop.rotation);
            }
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
}
