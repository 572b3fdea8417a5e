/*
 * Plays background and button clips on three AudioSources. Playback is gated by the "Music" and
 * "Sound" PlayerPrefs keys, where 1, the default, means enabled. Start keeps the object alive
 * across scene loads and takes audioSource from this object's own AudioSource, so normalBtnSound
 * needs Start to have run first. playBtnSound and successSound share audioSourceSuccess, so
 * starting one cuts off the other.
 */
using System;
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public AudioClip bgGameplay;
    public AudioClip bgMainMenu;
    public AudioSource audioSourceBG;
    public AudioSource audioSourceSuccess;
    private AudioSource audioSource;
    public AudioClip normalBtn;
    public AudioClip playBtn;
    public AudioClip success;

    public void normalBtnSound()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            this.audioSource.clip = this.normalBtn;
            this.audioSource.Play();
        }
    }

    public void pauseBGSound()
    {
        // Pausing ignores the Music key but resumeBGSound checks it, so with music off a paused
        // track stays paused.
        this.audioSourceBG.Pause();
    }

    public void playBGGamePlay()
    {
        if (PlayerPrefs.GetInt("Music", 1) == 1)
        {
            this.audioSourceBG.clip = this.bgGameplay;
            this.audioSourceBG.Play();
        }
    }

    public void playBGMainMenu()
    {
        if (PlayerPrefs.GetInt("Music", 1) == 1)
        {
            this.audioSourceBG.clip = this.bgMainMenu;
            this.audioSourceBG.Play();
        }
    }

    public void playBtnSound()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            this.audioSourceSuccess.clip = this.playBtn;
            this.audioSourceSuccess.Play();
        }
    }

    public void resumeBGSound()
    {
        if (PlayerPrefs.GetInt("Music", 1) == 1)
        {
            this.audioSourceBG.Play();
        }
    }

    public void setBGSound(float volume)
    {
        // This changes only the background source's volume; the button and success sources keep
        // their own.
        this.audioSourceBG.volume = volume;
    }

    private void Start()
    {
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
        this.audioSource = this.gameObject.GetComponent<AudioSource>();
    }

    public void successSound()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            this.audioSourceSuccess.clip = this.success;
            this.audioSourceSuccess.Play();
        }
    }
}
