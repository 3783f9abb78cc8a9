using UnityEngine;

/// <summary>
/// Four parts fly diagonally at about 4.2 units/s each, and the whole object is destroyed after 1
/// s.
/// </summary>
public class EnemyEAttackScript : MonoBehaviour
{
    public Rigidbody2D rb2DUpR;
    public Rigidbody2D rb2DUpL;
    public Rigidbody2D rb2DDownR;
    public Rigidbody2D rb2DDownL;

    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        speed = 3;
        Destroy(gameObject, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        rb2DUpR.velocity = new Vector2(speed, speed);
        rb2DDownR.velocity = new Vector2(speed, -speed);
        rb2DUpL.velocity = new Vector2(-speed, speed);
        rb2DDownL.velocity = new Vector2(-speed, -speed);
    }
}
