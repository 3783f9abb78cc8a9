/*
 * Brief projectile object that destroys itself half a second after spawning.
 */
using UnityEngine;

public class EBigWormProjectilScript : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 0.5f);
    }

    void Update()
    {
        
    }
}
