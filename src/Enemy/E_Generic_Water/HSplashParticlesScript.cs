using UnityEngine;

public class HSplashParticlesScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The splash object removes itself 0.31 seconds after it is spawned.
        Destroy(gameObject, 0.31f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
