/*
 * Controls one AudioSource that plays a sound effect, with its volume scaled by the global effects
 * volume.
 */
using UnityEngine;

/// <summary>
/// Classe responsavel por controle de uma fonte de audio simples
/// </summary>
[RequireComponent(typeof(AudioSource))]
class SoundEffect : MonoBehaviour
{
    float volume;

    public float Volume
    {
        get
        {
            return volume;
        }
        set
        {
            // The source gets SfxVolume times the value, so 0.5 and 1 give 0.5, while the field
            // keeps the unscaled value; a later change to SfxVolume takes effect only when Volume
            // is set again.
            audio.volume = ApplicationModel.SfxVolume * value;
            volume = value;
        }
    }

    public AudioClip Clip
    {
        get
        {
            return audio.clip;
        }
        set
        {
            audio.clip = value;
        }
    }

    public bool IsPlaying
    {
        get
        {
            return audio.isPlaying;
        }
    }

    public void Play()
    {
        audio.Play();
    }

    public void Pause()
    {
        audio.Pause();
    }

    public void Stop()
    {
        audio.Stop();
    }
}
