/*
 * Camera follow: Start snaps the camera onto the target at z -10, then each physics step eases
 * this object's x toward the target plus 3 and sets y to the target plus 3, both clamped to
 * minCamPos and maxCamPos.
 */
using UnityEngine;

public class CameraFollowScript : MonoBehaviour
{
    public GameObject follow;
    public Vector2 minCamPos;
    public Vector2 maxCamPos;

    [SerializeField] Camera cam;

    public float smoothTime;
    Vector2 velocity;
    
    void Awake()
    {
        
    }
    
    void Start()
    {
        smoothTime = 0.1f;
        cam.transform.position = new Vector2(follow.transform.position.x, follow.transform.position.y);
        cam.transform.position = new Vector3(follow.transform.position.x, follow.transform.position.y, -10);
    }

    void FixedUpdate()
    {
        float posX = Mathf.SmoothDamp(transform.position.x, follow.transform.position.x + 3f, ref velocity.x, smoothTime);
        float posY = follow.transform.position.y + 3f;

        // Example: a target at (10, 2) with bounds (0, 0) to (50, 20) aims for (13, 5); z is kept
        // as it is.
        transform.position = new Vector3(Mathf.Clamp(posX, minCamPos.x, maxCamPos.x), Mathf.Clamp(posY, minCamPos.y, maxCamPos.y), transform.position.z);
    }
}
