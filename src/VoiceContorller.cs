/*
 * Plays short sound effects through one shared AudioSource. Awake publishes the instance in a
 * static field, so other scripts can call these methods without holding a reference. Each method
 * passes its clip to PlayOneShot, which layers the sound over any already playing instead of
 * cutting it off.
 */
using UnityEngine;

/// <summary>
/// Plays the one-shot sound effects: button clicks, pickups, deaths and the exit countdown.
/// </summary>
public class VoiceContorller : MonoBehaviour
{
    public static VoiceContorller Instence = null;
    public AudioSource audioSource;
    public AudioClip DiJi;
    public AudioClip TaoShengMenDaojishi;
    public AudioClip BianPangOrLose;
    public AudioClip BianShouOrWin;
    public AudioClip Coin;
    public AudioClip SPecailCoin;
    public AudioClip ChuDian;
    public AudioClip Chengsi;
    public AudioClip Qiu;
    public AudioClip Boss;
    public AudioClip TaoShengChenggong;

    void Awake()
    {
        // Set in Awake, so callers can use it from Start onward. Each later Awake overwrites it
        // with the newest instance.
        Instence = this;
    }

    // Button click.
    public void PlayDiJi() { audioSource.PlayOneShot(DiJi); }
    // Exit countdown tick.
    public void PlayTaoShengMenDaojishi() { audioSource.PlayOneShot(TaoShengMenDaojishi); }
    public void PlayBianPangOrLose() { audioSource.PlayOneShot(BianPangOrLose); }
    public void PlayBianShouOrWin() { audioSource.PlayOneShot(BianShouOrWin); }
    public void PlayCoin() { audioSource.PlayOneShot(Coin); }
    public void PlaySPecailCoin() { audioSource.PlayOneShot(SPecailCoin); }
    public void PlayChuDian() { audioSource.PlayOneShot(ChuDian); }
    public void PlayChengsi() { audioSource.PlayOneShot(Chengsi); }
    public void PlayQiu() { audioSource.PlayOneShot(Qiu); }
    public void PlayBoss() { audioSource.PlayOneShot(Boss); }
    // Escaped through the exit.
    public void PlayTaoShengChenggong() { audioSource.PlayOneShot(TaoShengChenggong); }
}
