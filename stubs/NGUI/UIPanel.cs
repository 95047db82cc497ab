// Stand-in for NGUI: UIPanel and UIDrawCall's clipping modes, written from the game's calls. A
// panel keeps its alpha, depth, render queue and clip region as state (nothing is drawn); moving its
// clip offset (a scroll view scrolling) calls onClipMove.
using UnityEngine;

public class UIPanel : UIRect
{
    public enum RenderQueue
    {
        Automatic,
        StartAt,
    }

    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;
    public RenderQueue renderQueue = RenderQueue.Automatic;
    public int startingRenderQueue;
    public int depth;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    /// <summary>The clip rectangle: centre x, centre y, width, height.</summary>
    public Vector4 baseClipRegion;
    public Vector2 clipSoftness;

    float m_fAlpha = 1f;
    Vector2 m_ClipOffset;

    public override float alpha
    {
        get { return m_fAlpha; }
        set { m_fAlpha = Mathf.Clamp01(value); }
    }

    public Vector2 clipOffset
    {
        get { return m_ClipOffset; }
        set
        {
            if (m_ClipOffset == value)
                return;
            m_ClipOffset = value;
            if (onClipMove != null)
                onClipMove(this);
        }
    }

    /// <summary>The visible area's corners in world space, bottom-left, top-left, top-right, bottom-right:
    /// the clip rectangle moved by the clip offset, or the screen's size around the offset when the panel does not clip.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            Vector2 centre = m_ClipOffset;
            Vector2 size = new Vector2(Screen.width, Screen.height);
            if (clipping != UIDrawCall.Clipping.None)
            {
                centre += new Vector2(baseClipRegion.x, baseClipRegion.y);
                size = new Vector2(baseClipRegion.z, baseClipRegion.w);
            }
            Vector2 half = size * 0.5f;
            return new Vector3[]
            {
                transform.TransformPoint(new Vector3(centre.x - half.x, centre.y - half.y)),
                transform.TransformPoint(new Vector3(centre.x - half.x, centre.y + half.y)),
                transform.TransformPoint(new Vector3(centre.x + half.x, centre.y + half.y)),
                transform.TransformPoint(new Vector3(centre.x + half.x, centre.y - half.y)),
            };
        }
    }

    /// <summary>Redraws the panel: nothing to do here.</summary>
    public void Refresh()
    {
    }

    /// <summary>The panel on trans or on the nearest of its parents.</summary>
    public static UIPanel Find(Transform trans)
    {
        return trans != null ? NGUITools.FindInParents<UIPanel>(trans.gameObject) : null;
    }
}

/// <summary>Only its clipping modes: nothing is drawn.</summary>
public class UIDrawCall : MonoBehaviour
{
    public enum Clipping
    {
        None,
        SoftClip,
    }
}
