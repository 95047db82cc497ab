using UnityEngine;
using System;

/// <summary>
/// Builds a recycling list: a few copies of a row template under a UIWrapContent that stand for
/// many entries; whenever a copy is moved to another entry, the owner's callback fills it.
/// </summary>
public class UIWrapContentAssist : MonoBehaviour
{
    private UIWrapContent m_wrap;
    private Action<Transform, int> m_onSetItem;
    private int m_realCount;

    /// <summary>
    /// wrapCount copies of template for realCount entries; copies past the last entry stay hidden.
    /// </summary>
    public void Create(int wrapCount, int realCount, GameObject template, Action<Transform, int> onSetItem)
    {
        m_wrap = GetComponent<UIWrapContent>();
        if (m_wrap == null)
        {
            m_wrap = gameObject.AddComponent<UIWrapContent>();
        }
        m_onSetItem = onSetItem;
        m_realCount = realCount;
        m_wrap.onInitializeItem = InitializeItem;

        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Transform child = transform.GetChild(i);
            if (template == null || child != template.transform)
            {
                Destroy(child.gameObject);
            }
        }
        if (template == null)
        {
            return;
        }
        GUIHelper.ShowActive(template.transform, false);
        for (int i = 0; i < wrapCount; i++)
        {
            GameObject go = NGUITools.AddChild(gameObject, template);
            go.name = i.ToString();
            go.SetActive(true);
            go.transform.localPosition = new Vector3(0f, -m_wrap.itemSize * i, 0f);
            InitializeItem(go, i, i);
        }
        m_wrap.repositionNow = true;
    }

    private void InitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        bool inRange = realIndex >= 0 && realIndex < m_realCount;
        go.SetActive(inRange);
        if (inRange && m_onSetItem != null)
        {
            m_onSetItem(go.transform, realIndex);
        }
    }
}
