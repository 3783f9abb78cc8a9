using UnityEngine;

public class ToTrainingRoomScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Runs once per scene load. The boss stage sets the same -1 in its Start.
        MusicScript.OnPlay = -1f;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
