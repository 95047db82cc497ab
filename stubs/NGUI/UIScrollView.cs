// Stand-in for NGUI: UIScrollView, UIWrapContent, UICenterOnChild, UICenterOnClick (content moves
// by its transform and its panel's clip offset, at once: no dragging, momentum or springs).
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

    UIPanel mPanel;
    bool mStartSet;
    Vector3 mStartPos;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = NGUITools.Peek<UIPanel>(gameObject);
                if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }
    public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

    void Awake() { SetStart(); }

    void SetStart()
    {
        if (mStartSet) return;
        mStartSet = true;
        mStartPos = transform.localPosition;
    }

    /// <summary>Moves the content by relative, keeping the panel's view where it is.</summary>
    public void MoveRelative(Vector3 relative)
    {
        SetStart();
        transform.localPosition += relative;
        Vector2 co = panel.clipOffset;
        co.x -= relative.x;
        co.y -= relative.y;
        panel.clipOffset = co;
    }

    /// <summary>Back to the start of the content (where it was when the view woke).</summary>
    public void ResetPosition()
    {
        SetStart();
        MoveRelative(mStartPos - transform.localPosition);
        if (verticalScrollBar != null) verticalScrollBar.value = 0f;
    }

    /// <summary>Mouse-wheel scrolling: no momentum runs here, so it moves nothing.</summary>
    public void Scroll(float delta) { }

    /// <summary>This project's addition: pulls the content back inside the panel vertically (no bounds are measured here).</summary>
    public void KengDieRestrictVertical() { }
}

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public OnInitializeItem onInitializeItem;

    bool mReposition;

    /// <summary>This project's addition: setting true re-sorts the items on the next Update.</summary>
    public bool repositionNow
    {
        set { if (value) mReposition = true; }
    }

    void Start() { SortBasedOnScrollMovement(); }

    void Update()
    {
        if (!mReposition) return;
        mReposition = false;
        SortBasedOnScrollMovement();
    }

    /// <summary>Orders the children by position along the scroll view's axis and lines them up itemSize apart.</summary>
    public void SortBasedOnScrollMovement()
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        bool horizontal = sv == null || sv.movement == UIScrollView.Movement.Horizontal;
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i) children.Add(transform.GetChild(i));
        if (horizontal) children.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else children.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        for (int i = 0; i < children.Count; ++i)
        {
            Transform t = children[i];
            t.localPosition = horizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
            if (onInitializeItem != null)
            {
                int realIndex = horizontal ? Mathf.RoundToInt(t.localPosition.x / itemSize) : Mathf.RoundToInt(t.localPosition.y / itemSize);
                onInitializeItem(t.gameObject, i, realIndex);
            }
        }
    }
}

public class UICenterOnChild : MonoBehaviour
{
    /// <summary>Called once the centring has finished (at once here; never without a scroll view to move).</summary>
    public System.Action onFinished;

    GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    /// <summary>Moves the scroll view so target sits at its panel's centre, then runs onFinished; with no scroll view above it, nothing moves (as in NGUI).</summary>
    public void CenterOn(Transform target)
    {
        if (target == null) return;
        mCenteredObject = target.gameObject;
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (sv != null)
        {
            Vector3[] corners = sv.panel.worldCorners;
            Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;
            Transform panelTrans = sv.panel.transform;
            Vector3 offset = panelTrans.InverseTransformPoint(target.position) - panelTrans.InverseTransformPoint(panelCenter);
            if (!sv.canMoveHorizontally) offset.x = 0f;
            if (!sv.canMoveVertically) offset.y = 0f;
            offset.z = 0f;
            sv.MoveRelative(-offset);
            if (onFinished != null) onFinished();
        }
    }
}

public class UICenterOnClick : MonoBehaviour
{
    public void OnClick() { OnClickExternal(); }

    /// <summary>This project's addition: centres this item as a click on it does.</summary>
    public void OnClickExternal()
    {
        UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
        if (center != null && center.enabled) center.CenterOn(transform);
    }
}
