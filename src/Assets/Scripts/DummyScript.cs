/*
 * Training target: the first Sword hit spawns hit particles, adds this dummy's experience to
 * GameStatusScript.Exp, increments TrainingScript.DummyAmount, and destroys the dummy.
 */
using System;
using UnityEngine;

public class DummyScript : MonoBehaviour
{
    public BoxCollider2D Colaider2D;
    public float Exp;
    public float Picked;
    public GameObject HitParticles;
    public Transform PointImpact;

    void Start()
    {
        Picked = 0;
        // Integer arguments make Range return an int from 10 to 14, because the upper bound is
        // exclusive.
        Exp = UnityEngine.Random.Range(10,15);
    }
    
    void Update()
    {
        
    }

    public void SpawnParticlesVoid()
    {
        Instantiate(HitParticles, PointImpact.position, PointImpact.rotation);
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("Sword") == true && Picked == 0)
        {
            Picked = 1;
            SpawnParticlesVoid();
            GameStatusScript.Exp += Exp;
            TrainingScript.DummyAmount++;
            Destroy(gameObject);
            Picked = 0;
        }
    }
}
