// Stand-in for NGUI: TweenAlpha, TweenPosition, TweenScale, TweenRotation, TweenWidth,
// TweenHeight, TweenTransform, written from the game's calls: each moves its property from
// `from` to `to` as its UITweener runs; Begin starts it from the property's present value.
using UnityEngine;

/// <summary>The alpha of the widget or panel on the object, else of the first one below it.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect m_Target;
    bool m_bLookedForTarget;

    UIRect Target()
    {
        if (!m_bLookedForTarget)
        {
            m_bLookedForTarget = true;
            m_Target = NGUITools.Peek<UIRect>(gameObject);
            if (m_Target == null)
                m_Target = GetComponentInChildren<UIRect>();
        }
        return m_Target;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Only a UIRect is faded in this stub; NGUI's TweenAlpha can also fade a SpriteRenderer or
        // a renderer's material when no UIRect is found.
        UIRect rect = Target();
        if (rect != null)
            rect.alpha = from + (to - from) * factor;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = UITweener.Begin<TweenAlpha>(go, duration);
        UIRect rect = tween.Target();
        tween.from = rect != null ? rect.alpha : 1f;
        tween.to = alpha;
        tween.EndAtOnceIfInstant();
        return tween;
    }
}

/// <summary>The local position.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = UITweener.Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.EndAtOnceIfInstant();
        return tween;
    }
}

/// <summary>The local scale.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = UITweener.Begin<TweenScale>(go, duration);
        tween.from = go.transform.localScale;
        tween.to = scale;
        tween.EndAtOnceIfInstant();
        return tween;
    }
}

/// <summary>The local rotation, between two sets of Euler angles.</summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation tween = UITweener.Begin<TweenRotation>(go, duration);
        tween.from = go.transform.localRotation.eulerAngles;
        tween.to = rot.eulerAngles;
        tween.EndAtOnceIfInstant();
        return tween;
    }
}

/// <summary>The width of the widget on the object.</summary>
public class TweenWidth : UITweener
{
    /// <summary>
    /// Unlike NGUI's TweenWidth, whose from and to are public ints, this stub keeps them private,
    /// so only Begin can set them.
    /// </summary>
    int m_From;
    int m_To;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget widget = NGUITools.Peek<UIWidget>(gameObject);
        if (widget != null)
            widget.width = Mathf.RoundToInt(m_From + (m_To - m_From) * factor);
    }

    public static TweenWidth Begin(UIWidget widget, float duration, int width)
    {
        TweenWidth tween = UITweener.Begin<TweenWidth>(widget.gameObject, duration);
        tween.m_From = widget.width;
        tween.m_To = width;
        tween.EndAtOnceIfInstant();
        return tween;
    }
}

/// <summary>The height of the widget on the object.</summary>
public class TweenHeight : UITweener
{
    /// <summary>
    /// As with TweenWidth, from and to are private here, unlike NGUI's public fields.
    /// </summary>
    int m_From;
    int m_To;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget widget = NGUITools.Peek<UIWidget>(gameObject);
        if (widget != null)
            widget.height = Mathf.RoundToInt(m_From + (m_To - m_From) * factor);
    }

    public static TweenHeight Begin(UIWidget widget, float duration, int height)
    {
        TweenHeight tween = UITweener.Begin<TweenHeight>(widget.gameObject, duration);
        tween.m_From = widget.height;
        tween.m_To = height;
        tween.EndAtOnceIfInstant();
        return tween;
    }
}

/// <summary>Position, rotation and scale, from one Transform's (or the object's own at the start) to another's.</summary>
public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    bool m_bHaveStart;
    Vector3 m_StartPos;
    Quaternion m_StartRot;
    Vector3 m_StartScale;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null)
            return;
        if (!m_bHaveStart)
        {
            m_bHaveStart = true;
            m_StartPos = transform.position;
            m_StartRot = transform.rotation;
            m_StartScale = transform.localScale;
        }
        transform.position = Vector3.Lerp(from != null ? from.position : m_StartPos, to.position, factor);
        transform.rotation = Quaternion.Slerp(from != null ? from.rotation : m_StartRot, to.rotation, factor);
        transform.localScale = Vector3.Lerp(from != null ? from.localScale : m_StartScale, to.localScale, factor);
    }
}
