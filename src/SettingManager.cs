/*
 * Keeps the sound, music, voice and art-quality switches in PlayerPrefs and pushes their stored
 * values to the settings screen when it opens. The screen's change requests write straight to
 * PlayerPrefs through SetSwitch. Show-player and UI-animation changes go to ClientSpaceInfo and
 * MyPlayerInfo instead, and their state is read back from those on entry. Suggestions go to the
 * server only when non-empty.
 */
using UnityEngine;

/// <summary>
/// The settings screen's switches: sound, music, voice, art quality, showing other players and
/// the interface animations, kept on the device, and the player's suggestions sent to the server.
/// </summary>
public class SettingManager
{
    private const string SOUND_KEY = "SettingSound";
    private const string MUSIC_KEY = "SettingMusic";
    private const string VOICE_KEY = "SettingVoice";
    private const string QUALITY_KEY = "SettingArtQuality";

    private static SettingManager m_instance;

    public static SettingManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new SettingManager();
        }
        return m_instance;
    }

    SettingManager()
    {
        GUIGlobalEventHandler ih = GUIGlobalEventHandler.Instance();
        // These handlers only store the value in PlayerPrefs; nothing here applies it to audio or
        // quality.
        ih.RequestSetSound += on => SetSwitch(SOUND_KEY, on);
        ih.RequestSetMusic += on => SetSwitch(MUSIC_KEY, on);
        ih.RequestSetVoice += on => SetSwitch(VOICE_KEY, on);
        ih.RequestSetQuality += on => SetSwitch(QUALITY_KEY, on);
        ih.RequestSetShowPlayer += ClientSpaceInfo.ApplyOtherPlayerVisible;
        ih.OnRequestSetUIAnimationStateDelegate += on => MyPlayerInfo.Instance().SetUIAnimationIsOpen(on);
        ih.OnRequestSubmitSuggestion += SubmitSuggestion;
    }

    // Switches are on until turned off.
    static bool GetSwitch(string key)
    {
        // A key never written reads as 1, so with no stored value every switch shows as on. Any
        // stored non-zero also counts as on.
        return PlayerPrefs.GetInt(key, 1) != 0;
    }

    static void SetSwitch(string key, bool on)
    {
        PlayerPrefs.SetInt(key, on ? 1 : 0);
    }

    public void OnEnter()
    {
        ComponentSingleton<SettingUI>.Ins.Show();
        GUIGlobalEvent ge = GUIGlobalEvent.Instance();
        ge.SoundToggle(GetSwitch(SOUND_KEY));
        ge.MusicToggle(GetSwitch(MUSIC_KEY));
        ge.VoiceToggle(GetSwitch(VOICE_KEY));
        ge.ArtQualityToggle(GetSwitch(QUALITY_KEY));
        // Show-player and UI-animation state are not kept in PlayerPrefs here; they are read from
        // their owners.
        ge.ShowPlayerToggle(TSingleton<ClientSpaceInfo>.Instance().IsShowRemotePlayer());
        ge.UIAnimationToggle(MyPlayerInfo.Instance().GetUIAnimationIsOpen());
    }

    public void OnExit()
    {
        ComponentSingleton<SettingUI>.Ins.Hide(true);
    }

    void SubmitSuggestion(string context)
    {
        // Empty text is dropped without a message or any feedback.
        if (string.IsNullOrEmpty(context))
        {
            return;
        }
        CGMobileSendFeedBackReq req = new CGMobileSendFeedBackReq();
        req.content = context;
        NetworkProxy.SendMsg(req, true, false);
    }
}
