using UnityEngine;

/// <summary>
/// Added by GameStateLoading once the level's scene is in place: Init hands the level being loaded
/// to a new level script on this object, which then starts on its own Start.
/// </summary>
public class LevelStarter : MonoBehaviour
{
    public void Init()
    {
        GameStateLoading loading = GameDirector.Instance().CurGameState as GameStateLoading;
        if (loading == null || loading.LevelConfig == null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.LogError("LevelStarter: no level is loading.");
            }
            return;
        }
        gameObject.AddComponent<_Level>().Config = loading.LevelConfig;
    }
}
