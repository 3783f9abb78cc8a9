using UnityEngine;

public class EnemyHProjectilScript  : MonoBehaviour
{
    public Rigidbody2D rb2D;
    public BoxCollider2D Colaider;
    public float speed;
    public GameObject SplashParticles;
    public Transform spawnParticles;
    // Start is called before the first frame update
    void Start()
    {
        speed = 3;
    }

    // Update is called once per frame
    void Update()
    {
        rb2D.velocity = new Vector2(0, -speed);
    }

    public void SpawnSplash()
    {
        Instantiate(SplashParticles, spawnParticles.position, spawnParticles.rotation);
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Ground"))
        {
            SpawnSplash();
            Destroy(gameObject);
        }
    }
}
