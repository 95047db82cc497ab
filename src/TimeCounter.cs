/*
 * Counts elapsed time upward from m_startTime as a component. A Begin overload finds or adds it,
 * resets the start to now and enables it. Update then refreshes CountTimeSpan, calls OnUpdate and
 * writes minutes-seconds text to an optional label. Stop and Resume switch both a flag and the
 * component's enabled state.
 */
using System;
using UnityEngine;

public class TimeCounter : MonoBehaviour
{
    private bool isStop;
    private TimeSpan m_countTimeSpan;
    public DateTime m_startTime;
    public Action OnUpdate;
    private UILabel mlabel;
    public string coolTimePrefix = string.Empty;

    public TimeSpan CountTimeSpan
    {
        get
        {
            return this.m_countTimeSpan;
        }
    }

    public string GetCoolTime()
    {
        return GUIHelper.FormatTimeSpanMS(this.CountTimeSpan);
    }

    private DateTime ServerNow
    {
        get
        {
            return DateTime.Now;
        }
    }

    public void Stop()
    {
        this.isStop = true;
        this.enabled = false;
    }

    public void Resume()
    {
        this.isStop = false;
        this.enabled = true;
    }

    private void Update()
    {
        // Work runs only on every 20th frame, so CountTimeSpan and the label can trail the real
        // elapsed time by up to 19 frames.
        if ((Time.frameCount % 20) != 0)
        {
            return;
        }
        if (this.isStop)
        {
            return;
        }

        this.m_countTimeSpan = (this.ServerNow - this.m_startTime);

        if (this.OnUpdate != null)
        {
            this.OnUpdate();
        }


        if (this.mlabel != null)
        {
            this.mlabel.text = this.coolTimePrefix + this.GetCoolTime();
        }
    }

    public void ResetStarTime()
    {
        this.m_startTime = this.ServerNow;
    }

    /// <summary>
    /// On an object that is already counting, this restarts the count from zero.
    /// </summary>
    public static TimeCounter Begin(GameObject go)
    {
        TimeCounter timeCounter = go.GetComponent<TimeCounter>();
        if (timeCounter == null)
        {
            timeCounter = go.AddComponent<TimeCounter>();
        }
        timeCounter.ResetStarTime();
        timeCounter.Resume();
        return timeCounter;
    }

    public static TimeCounter Begin (UILabel label)
    {
        TimeCounter timeCounter = label.gameObject.GetComponent<TimeCounter>();
        if (timeCounter == null)
        {
            timeCounter = label.gameObject.AddComponent<TimeCounter>();
        }
        timeCounter.Resume();
        timeCounter.mlabel = label;
        timeCounter.ResetStarTime();
        return timeCounter;
    }

    /// <summary>
    /// Counts on one object while showing the time on a label elsewhere.
    /// </summary>
    public static TimeCounter Begin(GameObject targetGo, UILabel consoleLabel)
    {
        TimeCounter timeCounter = TimeCounter.Begin(targetGo);
        timeCounter.mlabel = consoleLabel;
        return timeCounter;
    }
}
