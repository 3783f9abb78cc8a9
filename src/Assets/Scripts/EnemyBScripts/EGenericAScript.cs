/*
 * Stationary enemy with the big worm's health, damage and reward rules but without movement or
 * attacks. Update only measures the distance to the player. Sword or Magic triggers cost HP, spawn
 * hit particles at PointImpact, and start a 0.3 s immunity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EGenericAScript : MonoBehaviour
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
    public GameObject HitParticles;
    public GameObject EnDefPartic;
    public Transform PointImpact;

    public Transform spawnParticles;

    public GameObject ItemDropA;
    public GameObject ItemDropB;
    public Transform spawnDrop;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag ("Player").transform;
        KnockBack = false;
        // HP tiers by TotalExp: 28 below 2500, 34 up to 4499, 42 up to 7499, and 55 from 7500.
        if (GameStatusScript.TotalExp < 2500f)
        {
            maxHP = 28f;
        }
        if (GameStatusScript.TotalExp >= 2500f && GameStatusScript.TotalExp < 4500f)
        {
            maxHP = 34f;
        }
        if (GameStatusScript.TotalExp >= 4500f && GameStatusScript.TotalExp < 7500f)
        {
            maxHP = 42f;
        }
        if (GameStatusScript.TotalExp >= 7500f)
        {
            maxHP = 55f;
        }
        actualHP = maxHP;
        rangeAttack = 5f;
        Exp = 15f;
        ClassPoints = 19f;
        ClassPointsB = 39f;
        OnAttack = 0;
    }

    void Update()
    {
        playerPos = Vector2.Distance (transform.position, player.position);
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
    /// Each melee hit removes 3 + DamageA + DamageB. Example: Attack 40 and Power 0 give DamageA 2
    /// + 4 = 6 and DamageB 3, so the hit removes 12 HP and a 28 HP enemy needs three hits.
    /// </summary>
    public void DownHP()
    {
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
        // Only the exact Power values 0, 10, 20 and 30 set DamageB; any other value keeps the last
        // one.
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
    /// A magic hit costs 5 + Mana/10 HP, or 3 HP when Mana is 0.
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
    /// Pays 15 Exp and 19 class points, or 30 Exp and 39 points when ExpFarm is 1. TotalExp grows
    /// by 15 either way, and a drop may spawn before the object is destroyed.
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

    public void Standing()
    {
        rb2D.velocity = new Vector2(0f, 0f);
    }

    /// <summary>
    /// KnockBack here works only as hit immunity: while OutOfKnockBack runs, further hits in the
    /// next 0.3 s are ignored.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D col){
        if(col.CompareTag("Sword") == true && KnockBack == false)
        {
            DownHP();
            CheckHP();
            HitParticlesVoid();
            StartCoroutine(OutOfKnockBack());
        }
        if(col.CompareTag("Magic") == true && KnockBack == false)
        {
            DownHPM();
            CheckHP();
            HitParticlesVoid();
            StartCoroutine(OutOfKnockBack());
        }
    }

    /// <summary>
    /// RandomDrop is 1 one time in three, and then RandomID picks item A or item B with equal
    /// chance.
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

    IEnumerator OutOfKnockBack()
    {
        KnockBack = true;
        yield return new WaitForSeconds(0.3f);
        KnockBack = false;
    }

    /// <summary>
    /// Shows rangeAttack (5) in the editor.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, rangeAttack);
    }
}
