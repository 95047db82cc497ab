// Stand-in for NGUI: UIPanel, UIDrawCall (panel alpha, depth, render queue and clip region kept
// as state; nothing is drawn).
using UnityEngine;

public class UIPanel : UIRect
{
    public enum RenderQueue
    {
        Automatic,
        StartAt,
        Explicit,
    }

    public delegate void OnClippingMoved(UIPanel panel);

    /// <summary>Called when the clip offset moves (a scroll view scrolling).</summary>
    public OnClippingMoved onClipMove;
    public RenderQueue renderQueue = RenderQueue.Automatic;
    public int startingRenderQueue = 3000;

    float mAlpha = 1f;
    int mDepth = 0;
    UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    Vector2 mClipSoftness = new Vector2(4f, 4f);
    Vector2 mClipOffset = Vector2.zero;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public UIDrawCall.Clipping clipping
    {
        get { return mClipping; }
        set { mClipping = value; }
    }

    /// <summary>The clip rectangle: centre x, centre y, width, height.</summary>
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Vector2 clipSoftness
    {
        get { return mClipSoftness; }
        set { mClipSoftness = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset == value) return;
            mClipOffset = value;
            if (onClipMove != null) onClipMove(this);
        }
    }

    /// <summary>The corners of the visible area in world space (the clip region, or the screen).</summary>
    public Vector3[] worldCorners
    {
        get
        {
            float w, h, cx, cy;
            if (mClipping != UIDrawCall.Clipping.None)
            {
                cx = mClipOffset.x + mClipRange.x;
                cy = mClipOffset.y + mClipRange.y;
                w = mClipRange.z;
                h = mClipRange.w;
            }
            else
            {
                cx = mClipOffset.x;
                cy = mClipOffset.y;
                h = Screen.height;
                w = Screen.width;
            }
            float x0 = cx - 0.5f * w, y0 = cy - 0.5f * h, x1 = x0 + w, y1 = y0 + h;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(new Vector3(x0, y0)), t.TransformPoint(new Vector3(x0, y1)),
                t.TransformPoint(new Vector3(x1, y1)), t.TransformPoint(new Vector3(x1, y0)),
            };
        }
    }

    /// <summary>Rebuilds the draw calls (nothing is drawn here).</summary>
    public void Refresh() { }

    /// <summary>The panel on trans or its nearest parent, or null.</summary>
    public static UIPanel Find(Transform trans)
    {
        return trans != null ? NGUITools.FindInParents<UIPanel>(trans.gameObject) : null;
    }
}

/// <summary>Holds the clipping modes; no draw calls are made.</summary>
public class UIDrawCall : MonoBehaviour
{
    public enum Clipping
    {
        None = 0,
        TextureMask = 1,
        SoftClip = 3,
        ConstrainButDontClip = 4,
    }
}
