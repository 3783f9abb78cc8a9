using UnityEngine;

public class ProjectilEGPScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The projectile lasts 0.5 seconds, as long as EGenericPScript waits before AttackIdle.
        Destroy(gameObject, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
