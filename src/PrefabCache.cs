using System.Collections.Generic;

/// <summary>
/// Prefabs by name, loaded once: from the downloaded asset bundles when they hold the name,
/// otherwise from Resources. Loading a new level clears it.
/// </summary>
public class PrefabCache
{
    private static PrefabCache m_instance;

    public static PrefabCache Instance()
    {
        if (m_instance == null)
        {
            m_instance = new PrefabCache();
        }
        return m_instance;
    }

    private Dictionary<string, UnityEngine.Object> m_cache = new Dictionary<string, UnityEngine.Object>();

    public UnityEngine.Object LoadPrefab(string name, E_LOADASSET_TYPE type = E_LOADASSET_TYPE.UNKNOW)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        UnityEngine.Object obj;
        if (m_cache.TryGetValue(name, out obj) && obj != null)
        {
            return obj;
        }
        // Reactables are addressed by their bundle path.
        obj = type == E_LOADASSET_TYPE.REACTABLES
            ? AssetBundleHelper.getAsset(name, type, name)
            : AssetBundleHelper.getAsset(name, type);
        if (obj == null)
        {
            obj = type == E_LOADASSET_TYPE.REACTABLES ? Reactable.Load(name) : UnityEngine.Resources.Load(name);
        }
        if (obj != null)
        {
            m_cache[name] = obj;
        }
        else if (Logger.ms_bEnabled)
        {
            Logger.LogWarning("PrefabCache: no prefab " + name);
        }
        return obj;
    }

    public void Clear()
    {
        m_cache.Clear();
    }
}
