/*
 * Horizontal magic projectile: at Start it takes its direction from the player's facing, plays its
 * sound, and flies at a constant speed until it touches an Enemy, Fence or Ground collider or one
 * second passes.
 */
using UnityEngine;

public class AttackBScript : MonoBehaviour
{
    public BoxCollider2D Colaider;
    public Rigidbody2D rb2D;
    public float speed;
    public AudioSource audioSource;
    public AudioClip soundMagic;

    void Start()
    {
        LockSide();
        Destroy(gameObject, 1f);
        PlaySound();
    }

    void Update()
    {
        // Velocity is reassigned every frame, so any change from gravity or collisions is
        // overwritten each frame.
        rb2D.velocity = new Vector2(speed, 0);
    }
    
    public void PlaySound()
    {
        audioSource.clip = soundMagic;
        audioSource.Play();
    }

    public void LockSide()
    {
        // Reads the static PlayerScript.faceLeft once, giving -7 when the player faces left and 7
        // otherwise.
        if (PlayerScript.faceLeft == false)
        {
            speed = 7.0f;
        }
        if (PlayerScript.faceLeft == true)
        {
            speed = -7.0f;
        }
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Enemy") == true)
        {
            Destroy(gameObject);
        }
        if (col.CompareTag("Fence") == true)
        {
            Destroy(gameObject);
        }
        if (col.CompareTag("Ground") == true)
        {
            Destroy(gameObject);
        }
    }
}
