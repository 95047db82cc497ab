using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A scroll list that reuses a few cells for many entries: the cells (the prefab given, or else
/// the list's own first child, copied as needed) are made once, and each is bound to an entry
/// index through the owner's update callback.
/// </summary>
public class UICycleScroll : MonoBehaviour
{
    private List<UIWidget> m_cells = new List<UIWidget>();
    private Action<UIWidget, int> m_onUpdate;
    private int m_totalCount;

    public void Init(GameObject cellPrefab, int showCount, int totalCount, Action<UIWidget, int> onUpdate, Action<GameObject> onCreate)
    {
        m_onUpdate = onUpdate;
        m_totalCount = totalCount;
        m_cells.Clear();
        GameObject template = cellPrefab;
        if (template == null && transform.childCount > 0)
        {
            template = transform.GetChild(0).gameObject;
        }
        if (template == null)
        {
            return;
        }
        for (int i = 0; i < showCount; i++)
        {
            GameObject go = i < transform.childCount && cellPrefab == null ? transform.GetChild(i).gameObject : NGUITools.AddChild(gameObject, template);
            UIWidget cell = go.GetComponent<UIWidget>();
            if (cell == null)
            {
                cell = go.AddComponent<UIWidget>();
            }
            m_cells.Add(cell);
            if (onCreate != null)
            {
                onCreate(go);
            }
        }
        Reset();
    }

    /// <summary>
    /// Back to the top: cell i shows entry i; cells past the last entry hide.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < m_cells.Count; i++)
        {
            bool used = i < m_totalCount;
            m_cells[i].gameObject.SetActive(used);
            if (used && m_onUpdate != null)
            {
                m_onUpdate(m_cells[i], i);
            }
        }
    }
}
