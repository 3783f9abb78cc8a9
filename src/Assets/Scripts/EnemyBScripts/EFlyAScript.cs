/*
 * Destroys its own object 0.5 seconds after it spawns.
 */
using UnityEngine;

public class EFlyAScript : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 0.5f);
    }

    void Update()
    {
        
    }
}
