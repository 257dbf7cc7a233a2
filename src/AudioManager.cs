/*
 * Plays the game's sound effects as one-shot clips through a single AudioSource, reached through
 * the static Instance that Awake sets; muting that source silences every clip at once.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Awake sets this, so it is empty until this object has woken, and a second AudioManager would
    /// replace the first.
    /// </summary>
    public static AudioManager Instance { get; set; }

    /// <summary>
    /// All clips share this one source; GameScene wires it to the AudioSource on the same object.
    /// </summary>
    public AudioSource audioSource;

    public AudioClip coinClip;
    public AudioClip failClip;
    public AudioClip newRecordClip;
    public AudioClip upgradeClip;
    public AudioClip tapClip;
    public AudioClip crashClip;
    public AudioClip goldCrashClip;
    public AudioClip offlineCoinClip;

    private void Awake()
    {
        Instance = this;
    }

    public void playCoinSound()
    {
        audioSource.PlayOneShot(coinClip);
    }

    public void playFailSound()
    {
        audioSource.PlayOneShot(failClip);
    }

    public void playNewRecortSound()
    {
        audioSource.PlayOneShot(newRecordClip);
    }

    public void PlayUpgradeSound()
    {
        audioSource.PlayOneShot(upgradeClip);
    }

    public void TapToDestoryBlock()
    {
        audioSource.PlayOneShot(tapClip);
    }

    public void PlaySingleCrashSound()
    {
        audioSource.PlayOneShot(crashClip);
    }

    public void PlayCrashSoundForGoldSkin()
    {
        audioSource.PlayOneShot(goldCrashClip);
    }

    public void OfflineFlyCoin()
    {
        audioSource.PlayOneShot(offlineCoinClip);
    }

    public void TurnOffAudio()
    {
        audioSource.mute = true;
    }

    public void TurnOnAudio()
    {
        audioSource.mute = false;
    }
}
