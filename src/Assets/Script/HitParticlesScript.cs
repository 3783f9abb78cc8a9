using UnityEngine;

public class HitParticlesScript : MonoBehaviour
{

    public AudioSource audioSource;

    public AudioClip soundDamage;
    // Start is called before the first frame update
    void Start()
    {
        // The object removes itself 0.5 s after spawning, ending any effect it owns.
        Destroy(this.gameObject,0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void PlaySound()
    {
        audioSource.clip=soundDamage;
        audioSource.Play();
    }
}
