using UnityEngine;

public class FPSLimitScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame, so a value set elsewhere is overridden within one frame.
        Application.targetFrameRate = 60;
    }
}
