/*
 * Plays looping background music from one object that is kept across scene loads. Other scripts
 * pick a track through the static wichSong and set OnPlay to 0 to start it or -1 to stop it.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip stageASound;
    public AudioClip stageBSound;
    public AudioClip stageCSound;
    public AudioClip stageDSound;
    public AudioClip stageESound;
    public static float wichSong;
    public static float OnPlay;
    public GameObject[] musicControl;
    void Start()
    {
        // If another MusicBG-tagged object already exists, this copy destroys itself, so only one
        // player persists.
        if(GameObject.FindGameObjectsWithTag("MusicBG").Length >1)
        {
            Destroy(gameObject);
            gameObject.SetActive(false);
        }
        DontDestroyOnLoad(gameObject);
        audioSource.volume = .25f;
    }

    // Update is called once per frame
    void Update()
    {
        // OnPlay 0 is a one-shot request that becomes 1 once playback starts. -1 stops the source
        // on every frame while it stays set.
        if(OnPlay == 0f)
        {
        PlaySoundStage();
        audioSource.Play();
        audioSource.loop = true;
        OnPlay = 1f;
        }
        if(OnPlay == -1f)
        {
            StopSound();
        }

    }
    public void StopSound()
    {
        audioSource.Stop();
    }

    public void PlaySoundStage()
    {
        // wichSong 0 to 4 select the five clips in order. Any other value keeps the previous clip.
        if(wichSong == 0f)
        {
        audioSource.clip = stageASound;
        }
        if(wichSong == 1f)
        {
        audioSource.clip = stageBSound;
        }
        if(wichSong == 2f)
        {
        audioSource.clip = stageCSound;
        }
        if(wichSong == 3f)
        {
        audioSource.clip = stageDSound;
        }
          if(wichSong == 4f)
        {
        audioSource.clip = stageESound;
        }
    }
}
