using UnityEngine;

public class EnemyFlyAAttackLScript  : MonoBehaviour
{
    public Rigidbody2D rb2D;
    public float speed;
    void Start()
    {
        // Removed after one second, so at speed 2 it travels about two units left.
        speed = 2;
        Destroy(gameObject, 1f);
    }
    // Update is called once per frame
    void Update()
    {
        // Velocity is reapplied every frame, keeping the leftward speed constant.
        rb2D.velocity = new Vector2(-speed, 0);
    }
}
