// Stand-in for NGUI: UIScrollView, UIWrapContent, UICenterOnChild, UICenterOnClick, written from
// the game's calls. Scrolling moves the view's object and shifts its panel's clip offset back by the
// same amount, so the visible window stays put over moving content; it happens at once (no
// dragging, momentum or springs).
using System.Collections.Generic;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
        Custom,
    }

    public Movement movement = Movement.Horizontal;
    public bool restrictWithinPanel = true;
    public UIProgressBar verticalScrollBar;

    bool m_bHaveHome;
    Vector3 m_Home;

    /// <summary>The panel on the view's object (one is added when it has none).</summary>
    public UIPanel panel
    {
        get
        {
            UIPanel p = NGUITools.Peek<UIPanel>(gameObject);
            return p != null ? p : gameObject.AddComponent<UIPanel>();
        }
    }

    void Awake()
    {
        RememberHome();
    }

    void RememberHome()
    {
        if (m_bHaveHome)
            return;
        m_bHaveHome = true;
        m_Home = transform.localPosition;
    }

    public void MoveRelative(Vector3 relative)
    {
        RememberHome();
        transform.localPosition += relative;
        UIPanel p = panel;
        p.clipOffset = p.clipOffset - new Vector2(relative.x, relative.y);
    }

    /// <summary>Scrolls back to where the content was when the view woke, the scroll bar at its top.</summary>
    public void ResetPosition()
    {
        RememberHome();
        MoveRelative(m_Home - transform.localPosition);
        if (verticalScrollBar != null)
            verticalScrollBar.value = 0f;
    }

    /// <summary>Mouse-wheel scrolling works through momentum, which does not run here: nothing moves.</summary>
    public void Scroll(float delta)
    {
    }

    /// <summary>This project's addition: pulls the content back inside the panel vertically (no bounds are measured here).</summary>
    public void KengDieRestrictVertical()
    {
    }
}

/// <summary>Lines its children up itemSize apart along its scroll view's direction, in the order of their positions.</summary>
public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public OnInitializeItem onInitializeItem;

    bool m_bSortAgain = true;

    /// <summary>This project's addition: true sorts the items again on the next Update.</summary>
    public bool repositionNow
    {
        set
        {
            if (value)
                m_bSortAgain = true;
        }
    }

    void Update()
    {
        if (!m_bSortAgain)
            return;
        m_bSortAgain = false;
        SortBasedOnScrollMovement();
    }

    /// <summary>Each child in turn gets the next slot, then onInitializeItem with its slot and the item
    /// index that its position stands for.</summary>
    public void SortBasedOnScrollMovement()
    {
        UIScrollView view = NGUITools.FindInParents<UIScrollView>(gameObject);
        bool across = view == null || view.movement == UIScrollView.Movement.Horizontal;
        List<Transform> items = new List<Transform>();
        foreach (Transform child in transform)
            items.Add(child);
        // Across: left to right; down: top to bottom.
        items.Sort((a, b) => across ? a.localPosition.x.CompareTo(b.localPosition.x) : b.localPosition.y.CompareTo(a.localPosition.y));
        for (int slot = 0; slot < items.Count; ++slot)
        {
            float along = slot * itemSize;
            items[slot].localPosition = across ? new Vector3(along, 0f, 0f) : new Vector3(0f, -along, 0f);
            if (onInitializeItem != null)
                onInitializeItem(items[slot].gameObject, slot, across ? slot : -slot);
        }
    }
}

/// <summary>Scrolls its scroll view so that a chosen child sits in the middle of the view's panel.</summary>
public class UICenterOnChild : MonoBehaviour
{
    /// <summary>Runs once the view has moved (at once here).</summary>
    public System.Action onFinished;

    /// <summary>Without a scroll view above, nothing moves and onFinished does not run.</summary>
    public void CenterOn(Transform target)
    {
        UIScrollView view = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (target == null || view == null)
            return;
        UIPanel p = view.panel;
        // In the panel's own space the visible middle is the clip region's centre moved by the clip
        // offset (the panel's origin when it does not clip).
        Vector2 middle = p.clipOffset;
        if (p.clipping != UIDrawCall.Clipping.None)
            middle += new Vector2(p.baseClipRegion.x, p.baseClipRegion.y);
        Vector3 there = p.transform.InverseTransformPoint(target.position);
        bool sideways = view.movement == UIScrollView.Movement.Horizontal || view.movement == UIScrollView.Movement.Unrestricted;
        bool upDown = view.movement == UIScrollView.Movement.Vertical || view.movement == UIScrollView.Movement.Unrestricted;
        view.MoveRelative(new Vector3(sideways ? middle.x - there.x : 0f, upDown ? middle.y - there.y : 0f, 0f));
        if (onFinished != null)
            onFinished();
    }
}

/// <summary>A click on the item centres it in its scroll view.</summary>
public class UICenterOnClick : MonoBehaviour
{
    public void OnClick()
    {
        OnClickExternal();
    }

    /// <summary>This project's addition: centres the item as a click on it does.</summary>
    public void OnClickExternal()
    {
        UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
        if (center != null && center.enabled)
            center.CenterOn(transform);
    }
}
