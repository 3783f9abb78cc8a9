/*
 * Projectile that rises at 5 units per second, overriding any inspector speed, and is destroyed
 * after five seconds.
 */
using UnityEngine;

public class BossBProjetcilScript : MonoBehaviour
{
    public Rigidbody2D rb2D;
    public float speedUp;

    void Start()
    {
        speedUp = 5f;
        rb2D.velocity = new Vector2(0, speedUp);
        Destroy (this.gameObject, 5f);
    }

    void Update()
    {

    }
}
