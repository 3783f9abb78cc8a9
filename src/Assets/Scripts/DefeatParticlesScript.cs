/*
 * Defeat effect that plays its damage clip on spawn and destroys itself after half a second.
 */
using UnityEngine;

public class DefeatParticlesScript : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip soundDamage;

    void Start()
    {
        Destroy(gameObject, 0.5f);
        PlaySound();
    }

    void Update()
    {
        
    }

    public void PlaySound()
    {
        audioSource.clip = soundDamage;
        audioSource.Play();
    }
}
