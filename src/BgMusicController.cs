using UnityEngine;

/// <summary>
/// Loops the background music; switches to the special music while an exit is coming.
/// </summary>
public class BgMusicController : MonoBehaviour
{
    public static BgMusicController Instence = null;
    public AudioSource audioSource;
    public AudioClip BgMusic;
    public AudioClip SpecailBgMusic;

    void Awake()
    {
        Instence = this;
    }

    void Start()
    {
        PlayBgMusic();
    }

    public void PlayBgMusic()
    {
        audioSource.clip = BgMusic;
        audioSource.loop = true;
        audioSource.Play();
    }

    public void PlaySpecailBgMusic()
    {
        audioSource.clip = SpecailBgMusic;
        audioSource.loop = true;
        audioSource.Play();
    }
}
