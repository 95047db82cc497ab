using System.Collections.Generic;

/// <summary>
/// A shared keyed store per pair of types: one instance for each K,V pair.
/// </summary>
public class TManager<K, V>
{
    private static TManager<K, V> ms_Instance;

    private Dictionary<K, V> m_Dict = new Dictionary<K, V>();

    public static TManager<K, V> Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new TManager<K, V>();
        }
        return ms_Instance;
    }

    public Dictionary<K, V> Dict
    {
        get { return m_Dict; }
    }

    /// <summary>
    /// Adds or replaces the value under the key; the one-argument form adds the key with no value.
    /// </summary>
    public void Add(K key, V value = default(V))
    {
        m_Dict[key] = value;
    }

    public V Get(K key)
    {
        V value;
        m_Dict.TryGetValue(key, out value);
        return value;
    }

    public void Remove(K key)
    {
        m_Dict.Remove(key);
    }

    public void Clear()
    {
        m_Dict.Clear();
    }
}
