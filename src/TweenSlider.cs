/*
 * Drives a UIProgressBar on the same object from one value to another on the UITweener timing, and
 * calls an optional callback after every sampled step.
 */
using UnityEngine;

/// <summary>Tweens a slider's (progress bar's) value; onUpdateEvent runs on every step.</summary>
public class TweenSlider : UITweener
{
    public float from;
    public float to;
    public System.Action onUpdateEvent;

    private UIProgressBar m_Bar;

    public UIProgressBar Bar
    {
        get
        {
            // The bar is looked up once and cached; when there is no bar, reads give 0 and writes
            // do nothing.
            if (m_Bar == null)
                m_Bar = GetComponent<UIProgressBar>();
            return m_Bar;
        }
    }

    public float value
    {
        get { return Bar != null ? Bar.value : 0f; }
        set
        {
            if (Bar != null)
                Bar.value = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Linear blend between the two values: from 0.2 to 1 at factor 0.5 gives 0.6.
        value = from + (to - from) * factor;
        if (onUpdateEvent != null)
            onUpdateEvent();
    }

    public static TweenSlider Begin(GameObject go, float duration, float targetValue)
    {
        TweenSlider comp = UITweener.Begin<TweenSlider>(go, duration);
        comp.from = comp.value;
        comp.to = targetValue;
        // A zero or negative duration jumps straight to the target and turns the tween off instead
        // of animating.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public static TweenSlider Begin(UIProgressBar bar, float duration, float targetValue)
    {
        return Begin(bar.gameObject, duration, targetValue);
    }
}
