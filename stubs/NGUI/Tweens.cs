// Stand-in for NGUI: TweenAlpha, TweenPosition, TweenScale, TweenRotation, TweenWidth,
// TweenHeight, TweenTransform (each drives its property from `from` to `to` through UITweener).
using UnityEngine;

/// <summary>Tweens the alpha of the UIRect (widget or panel) on the object, else of the first one below it.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    bool mCached;
    UIRect mRect;
    float mAlpha = 1f;

    void Cache()
    {
        mCached = true;
        mRect = NGUITools.Peek<UIRect>(gameObject);
        if (mRect == null) mRect = GetComponentInChildren<UIRect>();
    }

    public float value
    {
        get
        {
            if (!mCached) Cache();
            return mRect != null ? mRect.alpha : mAlpha;
        }
        set
        {
            if (!mCached) Cache();
            mAlpha = value;
            if (mRect != null) mRect.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace = false;

    public Vector3 value
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set
        {
            if (worldSpace) transform.position = value;
            else transform.localPosition = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
        comp.worldSpace = false;
        comp.from = comp.value;
        comp.to = pos;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

/// <summary>Tweens localRotation between two sets of Euler angles.</summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(new Vector3(
            Mathf.Lerp(from.x, to.x, factor),
            Mathf.Lerp(from.y, to.y, factor),
            Mathf.Lerp(from.z, to.z, factor)));
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
        comp.from = comp.value.eulerAngles;
        comp.to = rot.eulerAngles;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

/// <summary>Tweens the width of the UIWidget on the object.</summary>
public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;

    UIWidget mWidget;

    public UIWidget cachedWidget
    {
        get
        {
            if (mWidget == null) mWidget = NGUITools.Peek<UIWidget>(gameObject);
            return mWidget;
        }
    }

    public int value
    {
        get { return cachedWidget != null ? cachedWidget.width : from; }
        set { if (cachedWidget != null) cachedWidget.width = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.RoundToInt(from * (1f - factor) + to * factor); }

    public static TweenWidth Begin(UIWidget widget, float duration, int width)
    {
        TweenWidth comp = UITweener.Begin<TweenWidth>(widget.gameObject, duration);
        comp.from = widget.width;
        comp.to = width;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

/// <summary>Tweens the height of the UIWidget on the object.</summary>
public class TweenHeight : UITweener
{
    public int from = 100;
    public int to = 100;

    UIWidget mWidget;

    public UIWidget cachedWidget
    {
        get
        {
            if (mWidget == null) mWidget = NGUITools.Peek<UIWidget>(gameObject);
            return mWidget;
        }
    }

    public int value
    {
        get { return cachedWidget != null ? cachedWidget.height : from; }
        set { if (cachedWidget != null) cachedWidget.height = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.RoundToInt(from * (1f - factor) + to * factor); }

    public static TweenHeight Begin(UIWidget widget, float duration, int height)
    {
        TweenHeight comp = UITweener.Begin<TweenHeight>(widget.gameObject, duration);
        comp.from = widget.height;
        comp.to = height;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

/// <summary>Moves, turns and scales the object from one Transform's pose to another's.</summary>
public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    Vector3 mPos;
    Quaternion mRot;
    Vector3 mScale;
    bool mCached;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null) return;
        if (!mCached)
        {
            mCached = true;
            mPos = transform.position;
            mRot = transform.rotation;
            mScale = transform.localScale;
        }
        Vector3 p0 = from != null ? from.position : mPos;
        Quaternion r0 = from != null ? from.rotation : mRot;
        Vector3 s0 = from != null ? from.localScale : mScale;
        transform.position = p0 * (1f - factor) + to.position * factor;
        transform.localScale = s0 * (1f - factor) + to.localScale * factor;
        transform.rotation = Quaternion.Slerp(r0, to.rotation, factor);
    }
}
