/*
 * Counts a number of seconds down as Tick receives elapsed time. It calls the update callback on
 * every tick and returns true once zero is reached.
 */
using System;

/// <summary>
/// A count down of whole seconds, in real time.
/// </summary>
public class CountDown : ActionBase
{
    private float m_remaining;

    public CountDown(int seconds)
    {
        SetTimer(seconds);
    }

    public void SetTimer(int seconds)
    {
        m_remaining = Math.Max(0, seconds);
        Restart();
    }

    public TimeSpan GetRemaining()
    {
        return TimeSpan.FromSeconds(m_remaining);
    }

    public override bool Tick(float deltaTime)
    {
        // The clamp holds the remaining time at zero instead of going negative, so GetRemaining
        // never shows a negative span.
        m_remaining = Math.Max(0f, m_remaining - deltaTime);
        if (OnUpdateCallBack != null)
        {
            OnUpdateCallBack(this);
        }
        return m_remaining <= 0f;
    }
}
