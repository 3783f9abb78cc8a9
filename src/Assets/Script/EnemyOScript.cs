/*
 * An enemy that checks its distance to the player every frame and, when close and idle, starts a
 * wind-up attack that the player can parry with a sword hit during a short window; if the window
 * passes unparried, its attack collider is switched on briefly. Damage comes in through the static
 * SwordHit and MagicHit flags, which Update reads, clears, and turns into HP loss followed by a
 * defeat check. Max HP is set at Start from GameStatusScript.TotalExp. On defeat the enemy adds
 * experience and class points to GameStatusScript, spawns particles and possibly an item, and
 * destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyOScript : MonoBehaviour
{
    public BoxCollider2D Colaider;

    public Animator animator;

    public float OnRange;

    private Transform player;
    public float playerPos;

    public bool Attacking;
    
    public GameObject AttackCollider;

    public bool CanReject;
    public bool NoReject;

    public bool Rejected;

    public GameObject HitParticles,DefeatParticles;

    public Transform PointImpact;
    public Transform MagicImpact;
    public Transform SwordImpact;
    public Transform SpawnParticles;

    public float actualHP;
    public float maxHP;
    /// <summary>
    /// Static, so one pair of flags is shared by every instance: whichever instance's Update reads
    /// a 1 first clears it, and every Start resets both to 0.
    /// </summary>
    public static float SwordHit,MagicHit;

    public float Exp;
    public float ClassPoints;
    public float ClassPointsB;

    public float DamageA,DamageB;

    public bool KnockBack;

    public GameObject ItemDropA,ItemDropB;

    public Transform spawnDrop;

    // Start is called before the first frame update
    void Start()
    {
        SwordHit=0;
        MagicHit=0;
        // Tiered by TotalExp, with each lower bound inclusive; for example TotalExp 2500 falls in
        // the second tier and gives 35, and 3000 gives 35 too.
        if (GameStatusScript.TotalExp < 2500)
        {
            maxHP = 22;
        }
        if (GameStatusScript.TotalExp >= 2500 && GameStatusScript.TotalExp < 4500)
        {
            maxHP = 35;
        }
        if (GameStatusScript.TotalExp >= 4500 && GameStatusScript.TotalExp < 7500)
        {
            maxHP = 50;
        }
        if (GameStatusScript.TotalExp >= 7500)
        {
            maxHP = 90;
        }
        actualHP=maxHP;

        Exp = 9;
        ClassPoints = 9;
        ClassPointsB = 20;

        Rejected = false;
        NoReject = false;
        CanReject = false;

        AttackCollider.SetActive(false);
        Attacking=false;

        OnRange = 2;

        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {

        playerPos = Vector2.Distance(player.position,transform.position);

        // CanRejectedVoid sets Attacking before its first yield, so it takes effect in the same
        // frame and the coroutine is not started again on the next frame.
        if (playerPos < OnRange && Attacking == false)
        {
            StartCoroutine(CanRejectedVoid());
        }

        // NoReject is set only when the parry window closes unparried; AttackVoid clears it on its
        // first step, so each attack cycle starts one AttackVoid.
        if(NoReject == true)
        {
            StartCoroutine(AttackVoid());
        }

        if(SwordHit == 1)
        {
            SwordHit = 0;
            DownHP();
            CheckHP();
        }
        if(MagicHit == 1)
        {
            MagicHit = 0;
            DownHPM();
            CheckHP();
        }

    }

    /// <summary>
    /// Sword damage is 3 + DamageA + DamageB, with both parts taken from stat tiers; Attack values
    /// 1 to 9 and Power values other than 0, 10, 20 or 30 match no branch, so that part keeps its
    /// previous value. Example: Attack 150 and Power 10 give DamageA 4+15=19 and DamageB 5, so
    /// 3+24=27 HP is removed.
    /// </summary>
    public void DownHP()
    {
        if(GameStatusScript.Attack == 0)
        {
            DamageA = 2;
        }
        if(GameStatusScript.Attack >= 10 && GameStatusScript.Attack < 100)
        {
            DamageA = 3+(GameStatusScript.Attack/10f);
        }
        if(GameStatusScript.Attack >= 100 && GameStatusScript.Attack < 300)
        {
            DamageA = 4+(GameStatusScript.Attack/10f);
        }
        if(GameStatusScript.Attack >= 300 && GameStatusScript.Attack < 500)
        {
            DamageA = 5+(GameStatusScript.Attack/10f);
        }
        if(GameStatusScript.Attack >= 500 && GameStatusScript.Attack < 800)
        {
            DamageA = 6+(GameStatusScript.Attack/10f);
        }
        if(GameStatusScript.Attack >= 800)
        {
            DamageA = 9+(GameStatusScript.Attack/10f);
        }

        if(GameStatusScript.Power == 0)
        {
            DamageB = 3;
        }
        if(GameStatusScript.Power == 10)
        {
            DamageB = 5;
        }
        if(GameStatusScript.Power == 20)
        {
            DamageB = 7;
        }
        if(GameStatusScript.Power == 30)
        {
            DamageB = 9;
        }

        actualHP -= 3+(DamageA+DamageB);
    }

    /// <summary>
    /// Magic damage is 20 + Mana/10; for example Mana 50 removes 25. The zero branch gives the same
    /// 20 the formula would.
    /// </summary>
    public void DownHPM()
    {
        if(GameStatusScript.Mana != 0)
        {
            actualHP-=20+(GameStatusScript.Mana/10f);
        }
        else{
            actualHP-=20;
        }
    }

    public void CheckHP()
    {        
        // HP is clamped to 0 before rewards. With ExpFarm set to 1, Exp is doubled and
        // ClassPointsB replaces ClassPoints, but TotalExp always grows by the single Exp.
        if(actualHP <= 0)
        {   
            actualHP=0;

            if(GameStatusScript.ExpFarm == 1)
            {
                GameStatusScript.Exp+=Exp*2;
                GameStatusScript.ClassPoints += ClassPointsB;
            }
            else
            {
                GameStatusScript.Exp+=Exp;
                GameStatusScript.ClassPoints += ClassPoints;
            }

            GameStatusScript.TotalExp+=Exp;

            Instantiate(DefeatParticles,SpawnParticles.position,SpawnParticles.rotation);
            SpawnDropVoid();
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Random.Range with ints excludes the maximum, so WichItem is 0 or 1 and the drop check passes
    /// one time in three; each item therefore drops with a one-in-six chance.
    /// </summary>
    public void SpawnDropVoid()
    {
        int WichItem;
        WichItem = Random.Range(0,2);

        if(Random.Range(0,3) == 1)
        {
            if(WichItem == 0)
            {
                Instantiate(ItemDropA,spawnDrop.position,spawnDrop.rotation);
            }
            if(WichItem == 1)
            {
                Instantiate(ItemDropB,spawnDrop.position,spawnDrop.rotation);
            }

        }

    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        // A parry counts only while the 0.2 s window is open, no parry is already running, and the
        // knockback lock is clear.
        if(col.CompareTag("Sword") && CanReject == true && Rejected == false && KnockBack == false)
        {
            StartCoroutine(RejectedVoid());
            StartCoroutine(OutOfKnockBack());
        }
    }

    /// <summary>
    /// Timeline: 0.5 s wind-up, then a 0.2 s parry window; a parry during the window keeps Rejected
    /// true for 0.7 s, so it is still true at the check and no attack follows.
    /// </summary>
    IEnumerator CanRejectedVoid()
    {
        Attacking=true;
        animator.SetBool("Attack",true);
        yield return new WaitForSeconds(0.5f);
        CanReject=true;
        yield return new WaitForSeconds(0.2f);
        CanReject=false;
        if(Rejected == false)
        {
            NoReject=true;
        }
    }
    /// <summary>
    /// Blocks further sword parries for 0.2 s so one swing triggers the parry only once.
    /// </summary>
    IEnumerator OutOfKnockBack()
    {
        KnockBack = true;
        yield return new WaitForSeconds(0.2f);
        KnockBack = false;
    }

    public void SpawnParticlesVoid()
    {
       Instantiate(HitParticles,PointImpact.position,PointImpact.rotation);
    }
    public void SpawnMParticles()
    {
       Instantiate(HitParticles,MagicImpact.position,MagicImpact.rotation);
    }
    public void SpawnSParticles()
    {
       Instantiate(HitParticles,SwordImpact.position,SwordImpact.rotation);
    }


    /// <summary>
    /// After a parry, the hit particles appear 0.5 s later and the rejected animation ends 0.2 s
    /// after that; Attacking is cleared 2 s later, which lets Update start the next cycle.
    /// </summary>
    IEnumerator RejectedVoid()
    {
        Rejected=true;
        animator.SetBool("Rejected",true);
        yield return new WaitForSeconds(0.5f);
        SpawnParticlesVoid();
        yield return new WaitForSeconds(0.2f);
        animator.SetBool("Rejected",false);
        Rejected=false;
        yield return new WaitForSeconds(2f);
        Attacking=false;
    }
    /// <summary>
    /// The attack collider is active for 0.2 s, and then a 2 s cooldown passes before Attacking is
    /// cleared and the enemy can attack again.
    /// </summary>
    IEnumerator AttackVoid()
    {
        NoReject = false;
        AttackCollider.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        AttackCollider.SetActive(false);
        animator.SetBool("Attack",false);
        yield return new WaitForSeconds(2f);
        Attacking=false;
    }
}
