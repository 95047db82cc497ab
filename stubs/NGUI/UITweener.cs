// Stand-in for NGUI: UITweener, the base of the tweens, written from the game's calls. After its
// delay a tween moves its progress from 0 to 1 over `duration` seconds of unscaled time (or back,
// played in reverse), samples it through `animationCurve` (straight when none) and hands the value
// to OnUpdate. Loop starts over, PingPong turns round; a Once tween at its end disables itself and
// runs onFinished with UITweener.current set.
using System.Collections.Generic;
using UnityEngine;

public class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    /// <summary>The tween whose onFinished delegates are running.</summary>
    public static UITweener current;

    public Style style = Style.Once;
    public AnimationCurve animationCurve;
    public float delay = 0f;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    // Progress in durations: 0..1 for a Once tween; Loop and PingPong keep counting.
    float m_fProgress = 0f;
    bool m_bBackwards = false;
    // Time at which the progress starts moving; below 0 until the tween first runs.
    float m_fMoveFrom = -1f;

    void Update()
    {
        if (m_fMoveFrom < 0f)
            m_fMoveFrom = RealTime.time + delay;
        if (RealTime.time < m_fMoveFrom)
            return;

        float step = duration > 0f ? RealTime.deltaTime / duration : 1f;
        m_fProgress += m_bBackwards ? -step : step;

        bool atEnd = m_bBackwards ? m_fProgress <= 0f : m_fProgress >= 1f;
        if (style != Style.Once || !atEnd)
        {
            Sample(CurrentFactor(), false);
            return;
        }

        m_fProgress = Mathf.Clamp01(m_fProgress);
        Sample(m_fProgress, true);
        enabled = false;
        UITweener outer = current;
        current = this;
        EventDelegate.Execute(onFinished);
        current = outer;
    }

    void OnDisable()
    {
        m_fMoveFrom = -1f;
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Set(onFinished, del);
    }

    /// <summary>Hands OnUpdate the value of the curve at factor (0..1).</summary>
    public void Sample(float factor, bool isFinished)
    {
        float t = Mathf.Clamp01(factor);
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(t) : t, isFinished);
    }

    /// <summary>Runs forward (to 1) or backwards (to 0) from where the tween stands.</summary>
    public void Play(bool forward)
    {
        m_fProgress = CurrentFactor();
        m_bBackwards = !forward;
        enabled = true;
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    /// <summary>Back to the start of its direction, shown at once; the delay is waited again.</summary>
    public void ResetToBeginning()
    {
        m_fProgress = m_bBackwards ? 1f : 0f;
        m_fMoveFrom = -1f;
        Sample(m_fProgress, false);
    }

    /// <summary>Each tween sets its property from the sampled value here.</summary>
    protected virtual void OnUpdate(float factor, bool isFinished)
    {
    }

    // Loop: the fraction of the progress; PingPong: up in even durations, down in odd ones.
    float CurrentFactor()
    {
        if (style == Style.Loop)
            return m_fProgress - Mathf.Floor(m_fProgress);
        if (style == Style.PingPong)
        {
            float twoWays = m_fProgress - 2f * Mathf.Floor(m_fProgress / 2f);
            return twoWays <= 1f ? twoWays : 2f - twoWays;
        }
        return Mathf.Clamp01(m_fProgress);
    }

    /// <summary>The T on go (added when it has none) set to run once from the start over duration.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = NGUITools.Peek<T>(go);
        if (tween == null)
            tween = go.AddComponent<T>();
        tween.style = Style.Once;
        tween.duration = duration;
        tween.animationCurve = null;
        tween.m_fProgress = 0f;
        tween.m_bBackwards = false;
        tween.m_fMoveFrom = -1f;
        tween.enabled = true;
        return tween;
    }

    /// <summary>For the tweens' Begin: a tween of no duration takes its end value at once and stops.</summary>
    protected void EndAtOnceIfInstant()
    {
        if (duration > 0f)
            return;
        Sample(1f, true);
        enabled = false;
    }
}
