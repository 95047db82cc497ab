/*
 * Loads UIAtlas and UIFont prefabs from Resources by path and caches the component for each path,
 * so repeated requests for a name return the same object. The NPC and map lookups only add a
 * folder in front of the name and then use the same cache.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads the sprite atlases and fonts by name once and keeps them; NPC portraits and map pictures
/// come from their own folders.
/// </summary>
public class UIAtlasManager : ComponentSingleton<UIAtlasManager>
{
    private const string NPC_ATLAS_FOLDER = "NPCAtlas/";
    private const string MAP_ATLAS_FOLDER = "MapAtlas/";

    private Dictionary<string, UIAtlas> m_Atlases = new Dictionary<string, UIAtlas>();
    private Dictionary<string, UIFont> m_Fonts = new Dictionary<string, UIFont>();

    public UIAtlas GetAtlas(string name)
    {
        return Load(m_Atlases, name);
    }

    public UIAtlas GetNPCAtlas(string name)
    {
        // An empty name returns null before the folder is added, so the bare folder path is never
        // loaded.
        return string.IsNullOrEmpty(name) ? null : Load(m_Atlases, NPC_ATLAS_FOLDER + name);
    }

    public UIAtlas GetMapAtlas(string name)
    {
        return string.IsNullOrEmpty(name) ? null : Load(m_Atlases, MAP_ATLAS_FOLDER + name);
    }

    public UIFont GetFont(string name)
    {
        return Load(m_Fonts, name);
    }

    private static T Load<T>(Dictionary<string, T> cache, string name) where T : Component
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        T asset;
        // A cached null from a failed load, or a destroyed asset, fails this test, so the load is
        // tried again on the next request.
        if (cache.TryGetValue(name, out asset) && asset != null)
        {
            return asset;
        }
        GameObject go = Resources.Load(name) as GameObject;
        asset = go != null ? go.GetComponent<T>() : null;
        if (asset == null && Logger.ms_bEnabled)
        {
            Logger.LogWarning("atlas or font missing: " + name);
        }
        // The result is stored even when it is null, replacing any stale entry.
        cache[name] = asset;
        return asset;
    }
}
