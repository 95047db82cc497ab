using System;
using UnityEngine;

/// <summary>
/// Put on an item icon: while the icon is pressed, the screen's tip root (m_showRoot) shows the
/// item's name next to the icon; releasing hides it. The screen may move the tip itself
/// (onPressEvent, OnPressMeEvent), after the default placement.
/// </summary>
public class PressShowItemInfo : MonoBehaviour
{
    public UIItem item;
    public Transform m_showRoot;
    public Transform MTrans;
    public Vector2 m_offset;
    public int m_depth;

    public Action onPressEvent;
    public Action<PressShowItemInfo> OnPressMeEvent;

    public static PressShowItemInfo Get(GameObject go, Transform showRoot, ItemConfig cfg, Collider collider, int depth = 0)
    {
        return Get(go, showRoot, cfg, collider, Vector2.zero, depth);
    }

    public static PressShowItemInfo Get(GameObject go, Transform showRoot, ItemConfig cfg, Collider collider, Vector2 offset, int depth = 0)
    {
        return Get(go, showRoot, null == cfg ? null : GUIHelper.CreateUIItem(cfg), collider, offset, depth);
    }

    public static PressShowItemInfo Get(GameObject go, Transform showRoot, UIItem item, Collider collider, int depth = 0)
    {
        return Get(go, showRoot, item, collider, Vector2.zero, depth);
    }

    /// <summary>
    /// Adds (or reuses) the component on go; the collider makes go receive presses.
    /// </summary>
    public static PressShowItemInfo Get(GameObject go, Transform showRoot, UIItem item, Collider collider, Vector2 offset, int depth = 0)
    {
        PressShowItemInfo info = go.GetComponent<PressShowItemInfo>();
        if (null == info)
            info = go.AddComponent<PressShowItemInfo>();
        info.item = item;
        info.m_showRoot = showRoot;
        info.MTrans = go.transform;
        info.m_offset = offset;
        info.m_depth = depth;
        if (null != collider)
            collider.enabled = true;
        return info;
    }

    void OnPress(bool pressed)
    {
        if (null == m_showRoot)
            return;
        if (!pressed || null == item || null == item.Cfg)
        {
            m_showRoot.gameObject.SetActive(false);
            return;
        }

        m_showRoot.localPosition = new Vector3(MTrans.localPosition.x + m_offset.x, MTrans.localPosition.y + m_offset.y, 0);
        UILabel nameLabel = m_showRoot.GetComponentInChildren<UILabel>();
        if (null != nameLabel)
            nameLabel.text = GUIHelper.GetItemName(item.Cfg);
        UIPanel panel = m_showRoot.GetComponent<UIPanel>();
        if (null != panel && m_depth > 0)
            panel.depth = m_depth;
        m_showRoot.gameObject.SetActive(true);

        if (null != onPressEvent)
            onPressEvent();
        if (null != OnPressMeEvent)
            OnPressMeEvent(this);
    }
}
