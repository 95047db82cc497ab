// Stand-in for NGUI: UIRect, UIWidget, UIWidgetContainer (widgets keep colour, alpha, depth,
// size and pivot; nothing is drawn).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public Transform cachedTransform { get { return transform; } }
    public GameObject cachedGameObject { get { return gameObject; } }

    public abstract float alpha { get; set; }

    /// <summary>The nearest UIRect above this one, or null. A window drawn through NGUI has a panel on
    /// its top object under the UI root; a blank placeholder window gets it when first asked.</summary>
    public UIRect parent
    {
        get
        {
            Transform t = transform.parent;
            UIRect found = t != null ? NGUITools.FindInParents<UIRect>(t.gameObject) : null;
            for (Transform top = t; found == null && top != null; top = top.parent)
                if (top.parent != null && top.parent.GetComponents<UIRoot>().Length > 0)
                    found = top.GetComponent<UIPanel>();
            return found;
        }
    }

    /// <summary>Marks the cached values as changed (nothing is cached here).</summary>
    public virtual void Invalidate(bool includeChildren) { }
}

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    protected Color mColor = Color.white;
    protected Pivot mPivot = Pivot.Center;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth = 0;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public virtual int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(value, 2); }
    }

    public virtual int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(value, 2); }
    }

    /// <summary>The pivot; NGUI keeps the widget in place by moving its transform.</summary>
    public Pivot pivot
    {
        get { return mPivot; }
        set
        {
            if (mPivot == value) return;
            Vector2 before = pivotOffset;
            mPivot = value;
            Vector2 after = pivotOffset;
            Transform t = transform;
            Vector3 pos = t.localPosition;
            Vector3 scale = t.localScale;
            pos.x += (after.x - before.x) * mWidth * scale.x;
            pos.y += (after.y - before.y) * mHeight * scale.y;
            t.localPosition = pos;
        }
    }

    /// <summary>The pivot, changed without moving the widget's transform.</summary>
    public Pivot rawPivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

    /// <summary>The widget's rectangle in its own space: (left, bottom, right, top).</summary>
    public virtual Vector4 drawingDimensions
    {
        get
        {
            Vector2 offset = pivotOffset;
            float x0 = -offset.x * mWidth;
            float y0 = -offset.y * mHeight;
            return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
        }
    }

    /// <summary>Bottom-left, top-left, top-right, bottom-right, in local space.</summary>
    public Vector3[] localCorners
    {
        get
        {
            Vector2 offset = pivotOffset;
            float x0 = -offset.x * mWidth;
            float y0 = -offset.y * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
            return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }

    public bool isVisible
    {
        get { return enabled && gameObject.activeInHierarchy && mColor.a > 0.001f; }
    }

    public Bounds CalculateBounds()
    {
        Vector3[] c = localCorners;
        return new Bounds((c[0] + c[2]) * 0.5f, c[2] - c[0]);
    }

    /// <summary>Sizes the widget to its content (nothing to measure for a plain widget).</summary>
    public virtual void MakePixelPerfect() { }
}

/// <summary>Base of the NGUI components that hold widgets (buttons, toggles, bars, grids).</summary>
public abstract class UIWidgetContainer : MonoBehaviour
{
}
