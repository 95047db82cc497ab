// Stands in for the audio toolkit (AudioController, AudioObject). No sound is played: Play and
// PlayMusic hand back an AudioObject that keeps its playing/paused state until it is stopped or
// faded out, and the controller keeps the current music.
using UnityEngine;

public class AudioController : MonoBehaviour
{
    private static AudioObject s_Music;

    public static AudioObject Play(string audioID)
    {
        return Play(audioID, null);
    }

    public static AudioObject Play(string audioID, Transform parent)
    {
        if (string.IsNullOrEmpty(audioID))
        {
            return null;
        }
        GameObject go = new GameObject("AudioObject " + audioID);
        if (parent != null)
        {
            go.transform.parent = parent;
        }
        AudioObject obj = go.AddComponent<AudioObject>();
        obj.audioID = audioID;
        obj.Play();
        return obj;
    }

    /// <summary>Stops the current music and starts this one.</summary>
    public static AudioObject PlayMusic(string audioID)
    {
        StopMusic();
        s_Music = Play(audioID);
        if (s_Music != null)
        {
            Object.DontDestroyOnLoad(s_Music.gameObject);
        }
        return s_Music;
    }

    public static void StopMusic()
    {
        if (s_Music != null)
        {
            s_Music.Stop();
        }
        s_Music = null;
    }
}

public class AudioObject : MonoBehaviour
{
    public string audioID;
    private bool m_bPlaying;
    private bool m_bPaused;

    public void Play()
    {
        m_bPlaying = true;
        m_bPaused = false;
    }

    public bool IsPlaying()
    {
        return m_bPlaying && !m_bPaused;
    }

    public void Pause()
    {
        m_bPaused = true;
    }

    public void Unpause()
    {
        m_bPaused = false;
    }

    /// <summary>Ends the sound and removes its object.</summary>
    public void Stop()
    {
        if (!m_bPlaying)
        {
            return;
        }
        m_bPlaying = false;
        m_bPaused = false;
        Object.Destroy(gameObject);
    }

    /// <summary>Ends the sound once the fade is over.</summary>
    public void FadeOut(float fadeOutTime)
    {
        if (fadeOutTime <= 0f)
        {
            Stop();
            return;
        }
        m_bPlaying = false;
        Object.Destroy(gameObject, fadeOutTime);
    }
}
