using UnityEngine;

/// <summary>
/// Plays the interface sounds: a sound key is looked up in the SFX table (an unknown key is used
/// as the clip name itself) and played through the audio plug-in.
/// </summary>
public static class GUISFXHelper
{
    public static AudioObject PlaySFX(E_SfxType type)
    {
        return PlaySFX(type.ToString());
    }

    public static AudioObject PlaySFX(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return null;
        }
        string sfx = SFXConfigManager.Instance().GetSFX(key);
        return AudioController.Play(string.IsNullOrEmpty(sfx) ? key : sfx);
    }

    public static void Stop(AudioObject audio)
    {
        if (audio != null)
        {
            audio.Stop();
        }
    }

    public static void Pause(AudioObject audio)
    {
        if (audio != null)
        {
            audio.Pause();
        }
    }

    public static void PlaySFXFailure()
    {
        PlaySFX(E_SfxType.jiesuan_shibai);
    }

    public static void PlaySFXVectory()
    {
        PlaySFX(E_SfxType.jiesuan_shengli);
    }

    /// <summary>
    /// A newly opened function.
    /// </summary>
    public static void PlaySFXNewbie()
    {
        PlaySFX(E_SfxType.huoqu);
    }

    public static void DialogPopCommonSfx()
    {
        PlaySFX(E_SfxType.Button_Common);
    }
}
