/*
 * Each play method hands its clip to PlayOneShot on the cached audioSource, so a new sound does
 * not cut off one already playing. Awake must run before any play call, because it caches the
 * AudioSource and registers the component as the static instance and on MySingletonClass.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds on the AudioSource beside it.
/// </summary>
public class SoundSystem : MonoBehaviour
{
    public static SoundSystem instance;

    public AudioClip chopTreeSound;
    public AudioClip playerAttackSound;
    public AudioClip goldSound;
    public AudioClip takeItemSound;
    public AudioClip eatSound;
    private AudioSource audioSource;

    void Awake()
    {
        instance = this;
        MySingletonClass.Instance.soundSystem = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void playChopTreeSound()
    {
        audioSource.PlayOneShot(chopTreeSound);
    }

    public void playPlayerAttackSound()
    {
        audioSource.PlayOneShot(playerAttackSound);
    }

    public void playGoldSound()
    {
        audioSource.PlayOneShot(goldSound);
    }

    public void playTakeItemSound()
    {
        audioSource.PlayOneShot(takeItemSound);
    }

    public void playEatSound()
    {
        audioSource.PlayOneShot(eatSound);
    }
}
