/*
 * Shows short-lived hint objects under a HUD bar. Add takes a GameObject from a static pool, or
 * makes one, names it with the hint text and activates it. Update deactivates each one and returns
 * it to the pool once its display time has passed. Pools are keyed by an integer pool type and
 * shared by every instance. PreCreateEntrysInPool fills a pool ahead of time, and
 * ClearFontHintPools destroys every pooled object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The floating numbers over a HUD bar (damage, heal, crit): each hint is a pooled entry that
/// shows its text for a moment. Pools are per font type and shared by all bars.
/// </summary>
public class MUHUDHP : MonoBehaviour
{
    public const string CRIT = "c";
    public const string BLOW = "b";

    /// <summary>
    /// Seconds an entry stays active. For example, an entry added at Time.time 10.2 is pooled on
    /// the first Update at or after 11.2.
    /// </summary>
    private const float HINT_TIME = 1.0f;

    public enum EPoolType
    {
        Enemy = 0,
        Local,
    }

    public EPoolType mPoolType = EPoolType.Enemy;
    public UIAtlas mAtlas;
    public string mSpritePrefix = "num_";

    /// <summary>
    /// Static, so pooled objects outlive any one bar. Each stays parented to whichever transform
    /// last held it.
    /// </summary>
    private static Dictionary<int, Stack<GameObject>> ms_Pools = new Dictionary<int, Stack<GameObject>>();

    private class Entry
    {
        public GameObject go;
        public float fEnd;
    }

    private List<Entry> m_Entries = new List<Entry>();

    /// <summary>The hints showing now, newest last.</summary>
    public List<string> Texts
    {
        get
        {
            List<string> texts = new List<string>();
            foreach (Entry e in m_Entries)
                texts.Add(e.go.name);
            return texts;
        }
    }

    public static void PreCreateEntrysInPool(int iPoolType, int iCount, Transform parent, UIAtlas atlas, string strSprite)
    {
        Stack<GameObject> pool = _GetPool(iPoolType);
        for (int i = 0; i < iCount; ++i)
        {
            GameObject go = new GameObject(strSprite);
            go.transform.parent = parent;
            go.SetActive(false);
            pool.Push(go);
        }
    }

    public static void ClearFontHintPools()
    {
        foreach (Stack<GameObject> pool in ms_Pools.Values)
        {
            foreach (GameObject go in pool)
            {
                // Unity's overloaded != treats destroyed objects as null, so objects already
                // destroyed elsewhere are skipped.
                if (go != null)
                    Destroy(go);
            }
        }
        ms_Pools.Clear();
    }

    private static Stack<GameObject> _GetPool(int iPoolType)
    {
        Stack<GameObject> pool;
        if (!ms_Pools.TryGetValue(iPoolType, out pool))
        {
            pool = new Stack<GameObject>();
            ms_Pools[iPoolType] = pool;
        }
        return pool;
    }

    public void Add(string strText)
    {
        Stack<GameObject> pool = _GetPool((int)mPoolType);
        GameObject go = null;
        // Pops past destroyed entries, and an empty pool falls through to a new object.
        while (go == null && pool.Count > 0)
            go = pool.Pop();
        if (go == null)
            go = new GameObject();
        go.name = strText;
        go.transform.parent = transform;
        go.SetActive(true);
        Entry e = new Entry();
        e.go = go;
        e.fEnd = Time.time + HINT_TIME;
        m_Entries.Add(e);
    }

    void Update()
    {
        // Walks backwards so that RemoveAt does not shift entries that have not been visited yet.
        for (int i = m_Entries.Count - 1; i >= 0; --i)
        {
            if (Time.time < m_Entries[i].fEnd)
                continue;
            GameObject go = m_Entries[i].go;
            m_Entries.RemoveAt(i);
            if (go != null)
            {
                go.SetActive(false);
                // Returns the object to the pool of the bar's current mPoolType. If mPoolType
                // changed while the hint showed, the object goes to the new type's pool.
                _GetPool((int)mPoolType).Push(go);
            }
        }
    }
}
