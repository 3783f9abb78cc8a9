/*
 * Scene exit trigger: the first Player contact flags PlayerScript.ToEvent as 1 and loads the scene
 * Room plus the wichScene number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeSceneBScript : MonoBehaviour
{
    public float wichScene;
    public float changeScene;

    public BoxCollider2D Colaider2D;

    void Start()
    {
        changeScene = 0f;
    }

    void Update()
    {
        
    }

    public void LoadSceneVoid()
    {
        PlayerScript.ToEvent = 1f;
        changeScene = 1f;
        SceneManager.LoadScene("Room" + wichScene);
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        // changeScene is set to 1 before loading, so a second Player overlap does not start
        // another load.
        if (col.CompareTag("Player") == true && changeScene == 0f)
        {
            LoadSceneVoid();
        }
    }
}
