/*
 * Ground sensor: entering a Ground-tagged trigger sets the static isGrounded flag, and leaving one
 * clears it.
 */
using UnityEngine;

public class CheckGround : MonoBehaviour
{
    public BoxCollider2D Colaider;
    /// <summary>
    /// Static, so every instance shares one flag and the latest enter or exit wins.
    /// </summary>
    public static bool isGrounded;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Ground") == true)
        {
            isGrounded = true;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("Ground") == true)
        {
            isGrounded = false;
        }
    }
}
