// Stand-in for NGUI: UIRect, UIWidget, UIWidgetContainer, written from the game's calls. A widget
// keeps its colour, alpha, depth, size and pivot as state (nothing is drawn); its rectangle lies
// around its transform's origin as the pivot says.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public Transform cachedTransform { get { return transform; } }

    public abstract float alpha { get; set; }

    /// <summary>The nearest UIRect above this one. A window drawn through NGUI has a panel on its top
    /// object (the child of the UI root); a blank placeholder window is given one when asked.</summary>
    public UIRect parent
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                UIRect rect = NGUITools.Peek<UIRect>(t.gameObject);
                if (rect != null)
                    return rect;
            }
            for (Transform t = transform.parent; t != null && t.parent != null; t = t.parent)
            {
                if (NGUITools.Peek<UIRoot>(t.parent.gameObject) != null)
                    return t.GetComponent<UIPanel>();
            }
            return null;
        }
    }

    /// <summary>Forgets what the rect worked out before: it keeps nothing of the kind here.</summary>
    public void Invalidate(bool includeChildren)
    {
    }
}

public class UIWidget : UIRect
{
    /// <summary>The point of the rectangle that sits at the transform's origin.</summary>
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

    public Color color = Color.white;
    public int depth;

    int m_nWidth = 100;
    int m_nHeight = 100;
    Pivot m_Pivot = Pivot.Center;

    public override float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public int width
    {
        get { return m_nWidth; }
        set { m_nWidth = Mathf.Max(value, 0); }
    }

    public int height
    {
        get { return m_nHeight; }
        set { m_nHeight = Mathf.Max(value, 0); }
    }

    /// <summary>Changing the pivot moves the transform so that the rectangle stays where it is.</summary>
    public Pivot pivot
    {
        get { return m_Pivot; }
        set
        {
            Vector2 was = pivotOffset;
            m_Pivot = value;
            Vector2 now = pivotOffset;
            Vector3 scale = transform.localScale;
            transform.localPosition += new Vector3((now.x - was.x) * m_nWidth * scale.x, (now.y - was.y) * m_nHeight * scale.y, 0f);
        }
    }

    /// <summary>The pivot, changed without moving the transform.</summary>
    public Pivot rawPivot
    {
        get { return m_Pivot; }
        set { m_Pivot = value; }
    }

    public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(m_Pivot); } }

    /// <summary>The rectangle in the widget's own space: (left, bottom, right, top).</summary>
    public Vector4 drawingDimensions
    {
        get
        {
            Vector2 p = pivotOffset;
            float left = -p.x * m_nWidth;
            float bottom = -p.y * m_nHeight;
            return new Vector4(left, bottom, left + m_nWidth, bottom + m_nHeight);
        }
    }

    /// <summary>Bottom-left, top-left, top-right, bottom-right, in the widget's own space.</summary>
    public Vector3[] localCorners
    {
        get
        {
            Vector4 r = drawingDimensions;
            return new Vector3[] { new Vector3(r.x, r.y), new Vector3(r.x, r.w), new Vector3(r.z, r.w), new Vector3(r.z, r.y) };
        }
    }

    /// <summary>Enabled, active and not fully transparent.</summary>
    public bool isVisible
    {
        get { return enabled && gameObject.activeInHierarchy && color.a > 0f; }
    }

    public Bounds CalculateBounds()
    {
        Vector4 r = drawingDimensions;
        return new Bounds(new Vector3((r.x + r.z) * 0.5f, (r.y + r.w) * 0.5f), new Vector3(r.z - r.x, r.w - r.y));
    }

    /// <summary>Takes the size of what the widget shows; a plain widget shows nothing to measure.</summary>
    public virtual void MakePixelPerfect()
    {
    }
}

/// <summary>The base of the components that hold widgets (buttons, toggles, bars, grids).</summary>
public abstract class UIWidgetContainer : MonoBehaviour
{
}
