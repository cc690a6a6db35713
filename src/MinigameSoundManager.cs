/*
 * Plays clips from the sounds array by name on two AudioSources added to this object on first use.
 * A shared source serves most sounds, and a separate one serves sounds requested as individual, so
 * the two never cut each other off. Start builds soundNames in the same order as sounds, so a
 * name's index picks its clip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MinigameSoundManager : MonoBehaviour
{
    public AudioClip[] sounds;

    private AudioSource aud;

    private AudioSource individualAudioSource;

    private List<string> soundNames;

    private AudioSource InitAudioSource()
    {
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.playOnAwake = false;
        return audioSource;
    }

    public void Play(string soundName, bool individual = false)
    {
        // Calls made before Start has run are dropped.
        if (this.soundNames == null)
        {
            return;
        }
        // Unknown names are ignored; if two clips share a name, the first one plays.
        int index = this.soundNames.IndexOf(soundName);
        if (index > -1)
        {
            if (!individual)
            {
                if (!this.aud)
                {
                    this.aud = this.InitAudioSource();
                }
                // Setting the clip and calling Play restarts the source, which cuts off whatever
                // it was playing.
                this.aud.clip = this.sounds[index];
                this.aud.Play();
            }
            else
            {
                if (!this.individualAudioSource)
                {
                    this.individualAudioSource = this.InitAudioSource();
                }
                this.individualAudioSource.clip = this.sounds[index];
                this.individualAudioSource.Play();
            }
        }
    }

    public void Play()
    {
        if (this.sounds.Length > 0)
        {
            if (this.aud == null)
            {
                this.aud = this.InitAudioSource();
            }
            this.aud.clip = this.sounds[0];
            this.aud.Play();
        }
        else
        {
            Debug.Log("Sounds not found!");
        }
    }

    private void Start()
    {
        this.soundNames = new List<string>();
        for (int i = 0; i < this.sounds.Length; i++)
        {
            this.soundNames.Add(this.sounds[i].name);
        }
    }

    private void Update()
    {
        // Only the shared source follows the SFX volume setting each frame.
        if (this.aud)
        {
            MainMusic.UpdateVolume(GameData.SfxVolume, this.aud);
        }
    }
}
