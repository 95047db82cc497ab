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
            obj = type == E_LOADASSET_TYPE.REACTABLES ? _LoadReactable(name) : UnityEngine.Resources.Load(name);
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

    /// <summary>
    /// A level's behaviour tree shipped as text in Resources: blocks of lines, tried in turn until
    /// one succeeds; each line is one action or condition of the tree, ["Method", args...], and a
    /// block runs its lines while they succeed. A name with no text gives an empty tree.
    /// </summary>
    private static Reactable _LoadReactable(string name)
    {
        Reactable react = new Reactable();
        react.name = name;
        React.SelectorNode blocks = new React.SelectorNode();
        react.root.children.Add(blocks);
        UnityEngine.TextAsset text = UnityEngine.Resources.Load(name, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
        React.SequenceNode block = null;
        foreach (string line in text != null ? text.text.Split('\n') : new string[0])
        {
            System.Collections.ArrayList call = React.JsonSerializer.Decode(line) as System.Collections.ArrayList;
            if (call == null)
            {
                block = null;
                continue;
            }
            if (block == null)
            {
                block = new React.SequenceNode();
                blocks.children.Add(block);
            }
            block.children.Add(new React.ActionNode((string)call[0], call.GetRange(1, call.Count - 1).ToArray()));
        }
        return react;
    }

    public void Clear()
    {
        m_cache.Clear();
    }
}
