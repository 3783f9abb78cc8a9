using UnityEngine;

public class PotionScript : MonoBehaviour
{
    public BoxCollider2D Colaider;
    public float Picked;
    // Start is called before the first frame update
    void Start()
    {
        Picked = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only the sound request and the destruction happen here. The HP gain comes from
    /// PlayerScript's own trigger on the "Potion" tag.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col) 
    {
        if(col.CompareTag("Player") && Picked == 0){
            Picked = 1;
            ItemCollectScript.wichSound = 1;
            Destroy(gameObject);
            Picked = 0;
        }
    }
}
