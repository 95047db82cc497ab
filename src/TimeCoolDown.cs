/*
 * Runs countdown timers as Unity components. A Begin overload finds or adds the component on a
 * GameObject, sets FinishTime a number of seconds from now and enables it. Update then recomputes
 * the remaining time each frame, writes it to an optional UILabel through the chosen TimeType
 * formatter, and fires the finish notifications once the time goes negative. Pause moves
 * FinishTime forward by the paused duration, so the countdown resumes where it stopped. Static
 * helpers also keep a name-keyed pool of GameObjects and a per-type throttle table that limits how
 * often a check may pass.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TimeCoolDown : MonoBehaviour
{
    /// <summary>
    /// Filled by CreateTCDGameObjec and emptied by ClearTCDPool; one dictionary is shared by every
    /// instance.
    /// </summary>
    public static Dictionary<string, GameObject> m_tcdGameObjects = new Dictionary<string, GameObject>();
    /// <summary>
    /// checkTimeSpanExceeded clamps a requested span to the range 1 to 5, while checkTimeSpanLong
    /// always uses 10, in the units of GameInfo.GetNowTimeSpan.
    /// </summary>
    private const int TIME_SPAN_MIN = 1;
    private const int TIME_SPAN_MAX = 5;
    private const int TIME_SPAN_LONG = 10;

    /// <summary>
    /// Selects which GUIHelper formatter GetCoolTime uses for the label text.
    /// </summary>
    public TimeCoolDown.TimeType mTimeType = TimeCoolDown.TimeType.FormatShortTimeSpan;
    public string coolTimePrefix = string.Empty;
    public string postfix = string.Empty;
    /// <summary>
    /// Remaining time as of the last unpaused Update.
    /// </summary>
    private TimeSpan m_countTimeSpan;

    public TimeSpan CountTimeSpan
    {
        get
        {
            return this.m_countTimeSpan;
        }
    }

    /// <summary>
    /// The absolute end moment; Pause pushes it forward when resuming.
    /// </summary>
    public DateTime FinishTime;
    /// <summary>
    /// SendMessage target and method name for the end of the countdown; with DontRequireReceiver, a
    /// missing method is ignored.
    /// </summary>
    public GameObject eventReceiver;
    public string callWhenFinished;
    public Action OnUpdate;
    public Action<float> OnUpdateTime;
    public Action OnFinish;
    /// <summary>
    /// Set only by the Begin overloads that take a UILabel, and cleared when the countdown
    /// finishes.
    /// </summary>
    private UILabel mlabel;
    private bool m_pause;
    private DateTime PauseTime;

    /// <summary>
    /// A repeated call with the same value is ignored, so a second pause does not overwrite
    /// PauseTime. For example, with FinishTime 12:00:30, a pause at 12:00:10 and a resume at
    /// 12:00:20, FinishTime becomes 12:00:40 and twenty seconds still remain.
    /// </summary>
    public void Pause(bool value)
    {
        if (this.m_pause == value)
        {
            return;
        }
        this.m_pause = value;
        if (value)
        {
            this.PauseTime = DateTime.Now;
            return;
        }
        this.FinishTime += this.ServerNow - this.PauseTime;
    }

    public bool isPause()
    {
        return this.m_pause;
    }

    /// <summary>
    /// Returns string.Empty for any TimeType without a case here.
    /// </summary>
    public string GetCoolTime()
    {
        switch (this.mTimeType)
        {
            case TimeCoolDown.TimeType.FormatCountDown:
                return GUIHelper.FormatCountDown(this.CountTimeSpan);
            case TimeCoolDown.TimeType.FormatShortTimeSpan:
                return GUIHelper.FormatShortTimeSpan(this.CountTimeSpan);
            case TimeCoolDown.TimeType.FormatDayTimeSpan:
                return GUIHelper.FormatDayTimeSpan(this.CountTimeSpan);
            case TimeCoolDown.TimeType.FormatDayTimeSpanInt:
                return GUIHelper.FormatDayTimeSpanInt(this.CountTimeSpan);
            case TimeCoolDown.TimeType.FormatTimeSpanMS:
                return GUIHelper.FormatTimeSpanMS(this.CountTimeSpan);
            case TimeCoolDown.TimeType.FromateTimeSpan_MSM:
                return GUIHelper.FormatTimeSpanMSM(this.CountTimeSpan);
            case TimeCoolDown.TimeType.FormatAllTime:
                return GUIHelper.FormatAllTime(this.CountTimeSpan);
            case TimeCoolDown.TimeType.FormatTimeSpanHM:
                return GUIHelper.FormatTimeSpanHM(this.CountTimeSpan);
            case TimeCoolDown.TimeType.FormatTimeSpanHMZh:
                return GUIHelper.FormatTimeSpanHMZh(this.CountTimeSpan);
            case TimeCoolDown.TimeType.FormatTimeSpanHMS:
                return GUIHelper.FormatTimeSpanHMS(this.CountTimeSpan);
            case TimeCoolDown.TimeType.FromateTimeSpan_DH_HM_MS_zh:
                return GUIHelper.FromateTimeSpan_DH_HM_MS_zh(this.CountTimeSpan);
            case TimeCoolDown.TimeType.FormatTimeSpanHMZhShort:
                return GUIHelper.FormatTimeSpanHMZhShort(this.CountTimeSpan);
            case TimeCoolDown.TimeType.FormatThreeUnit:
                return GUIHelper.FormatThreeUnit(this.CountTimeSpan);
        }
        return string.Empty;
    }

    private DateTime ServerNow
    {
        get
        {
            return DateTime.Now;
        }
    }

    private void Update()
    {
        // While paused nothing is recomputed, so CountTimeSpan and the label stay frozen at their
        // last values.
        if (this.m_pause)
        {
            return;
        }

        this.m_countTimeSpan = this.FinishTime - this.ServerNow;

        // On the first negative frame the component disables itself, so the finish notifications
        // fire once; SendMessage runs before OnFinish.
        if (this.CountTimeSpan.TotalMilliseconds < 0.0)
        {
            this.enabled = false;
            if (this.eventReceiver != null)
            {
                this.eventReceiver.SendMessage(this.callWhenFinished, null, SendMessageOptions.DontRequireReceiver);
            }
            // Clearing the label here means the negative value is never written to it.
            this.mlabel = null;
            if (this.OnFinish != null)
            {
                this.OnFinish();
            }
        }

        // OnUpdate still runs on the finishing frame, after OnFinish.
        if (this.OnUpdate != null)
        {
            this.OnUpdate();
        }

        if (this.mlabel != null)
        {
            this.mlabel.text = this.coolTimePrefix + this.GetCoolTime() + this.postfix;

            // Fires only while a label is attached and passes the remaining seconds, for example
            // 1.5 for 1500 ms.
            if (this.OnUpdateTime != null)
            {

                this.OnUpdateTime((float)this.CountTimeSpan.TotalSeconds);
            }
        }
    }

    /// <summary>
    /// leftTime is in seconds from now, so 90 puts FinishTime one and a half minutes ahead.
    /// </summary>
    private void SetFinishTime(float leftTime)
    {
        this.FinishTime = this.ServerNow.AddSeconds((double)leftTime);
        this.enabled = true;
    }

    /// <summary>
    /// Reuses an existing component on go, so a second call restarts the same countdown and keeps
    /// any label already bound.
    /// </summary>
    public static TimeCoolDown Begin(GameObject go, uint leftTime)
    {
        TimeCoolDown timeCoolDown = go.GetComponent<TimeCoolDown>();
        if (timeCoolDown == null)
        {
            timeCoolDown = go.AddComponent<TimeCoolDown>();
        }
        timeCoolDown.SetFinishTime((float)leftTime);
        timeCoolDown.enabled = true;
        return timeCoolDown;
    }

    public static TimeCoolDown Begin(GameObject go, float leftTime)
    {
        TimeCoolDown timeCoolDown = go.GetComponent<TimeCoolDown>();
        if (timeCoolDown == null)
        {
            timeCoolDown = go.AddComponent<TimeCoolDown>();
        }
        timeCoolDown.SetFinishTime(leftTime);
        timeCoolDown.enabled = true;
        return timeCoolDown;
    }

    /// <summary>
    /// Puts the countdown on the label's own GameObject and binds the label for display.
    /// </summary>
    public static TimeCoolDown Begin(UILabel label, uint leftTime)
    {
        TimeCoolDown timeCoolDown = label.gameObject.GetComponent<TimeCoolDown>();
        if (timeCoolDown == null)
        {
            timeCoolDown = label.gameObject.AddComponent<TimeCoolDown>();
        }
        timeCoolDown.SetFinishTime((float)leftTime);
        timeCoolDown.enabled = true;
        timeCoolDown.mlabel = label;
        return timeCoolDown;
    }

    /// <summary>
    /// Destroys only the component, not its GameObject; a null argument does nothing.
    /// </summary>
    public static void StopTimeCoolDown(TimeCoolDown ctp)
    {
        if (ctp != null)
        {
            GameObject.Destroy(ctp);
        }
    }


    /// <summary>
    /// Lets the countdown run on one object while displaying on a label elsewhere.
    /// </summary>
    public static TimeCoolDown Begin(GameObject targetGo, UILabel consoleLabel, uint leftTime)
    {
        TimeCoolDown timeCoolDown = TimeCoolDown.Begin(targetGo, leftTime);
        timeCoolDown.mlabel = consoleLabel;
        return timeCoolDown;
    }

    /// <summary>
    /// Returns the pooled object for the name. A new one is created when none is stored or when the
    /// stored one has been destroyed, which Unity's null comparison detects.
    /// </summary>
    public static GameObject CreateTCDGameObjec(string name)
    {
        GameObject tcdGo;
        if (m_tcdGameObjects.TryGetValue(name, out tcdGo))
        {
            if (tcdGo == null)
            {
                tcdGo = new GameObject(name);
                m_tcdGameObjects[name] = tcdGo;
            }
        }
        else
        {
            tcdGo = new GameObject(name);
            m_tcdGameObjects[name] = tcdGo;
        }
        return tcdGo;
    }

    /// <summary>
    /// Destroys each pooled object that still exists, then empties the dictionary.
    /// </summary>
    public static void ClearTCDPool()
    {
        foreach (KeyValuePair<string, GameObject> item in m_tcdGameObjects)
        {
            if (item.Value != null && item.Value.gameObject != null)
            {
                GameObject.Destroy(item.Value.gameObject);
            }
        }
        m_tcdGameObjects.Clear();
    }

    public enum TimeType
    {
        FormatCountDown = 0,
        FormatShortTimeSpan,
        FormatDayTimeSpan,
        FormatDayTimeSpanInt,
        FormatTimeSpanMS,
        FormatTimeSpanHM,
        FormatTimeSpanHMZh,
        FormatTimeSpanHMS,
        FormatAllTime,
        FromateTimeSpan_DH_HM_MS_zh,
        FromateTimeSpan_MSM,
        FormatTimeSpanHMZhShort,
        FormatThreeUnit,

    }
    /// <summary>
    /// One slot per ETimeSpanCheckType holds the time when that type's wait ends, or 0 when no wait
    /// is armed.
    /// </summary>
    private static int[] TimeSpanTimeList = new int[(int)TimeCoolDown.ETimeSpanCheckType.NUM + 1];
    
    public enum ETimeSpanCheckType
    {
        NONE = 0,          
        ABYSS,      
        DAILY_MISSION,
        SWITCH_LEVEL,
        GUEST_LOGIN_IOS,
        GAMECENTER_LOGIN_IOS,
        
        NUM
    };

    /// <summary>
    /// Returns true and arms an empty slot, returns false while the stored end time is still ahead,
    /// and returns true while disarming once that time is reached. Example with span 3: at 100 it
    /// stores 103 and passes; at 101 it fails; at 103 it resets the slot to 0 and passes; at 104 it
    /// stores 107 and passes again.
    /// </summary>
    private static bool checkTimeSpan(TimeCoolDown.ETimeSpanCheckType type, int span)
    {
        int index = (int)type;
        int timeSpan = TimeSpanTimeList[index];
        int nowTimeSpan = GameInfo.GetNowTimeSpan();
        if (timeSpan == 0)
        {
            TimeSpanTimeList[index] = nowTimeSpan + span;
            return true;
        }
        else if (timeSpan <= nowTimeSpan)
        {
            TimeSpanTimeList[index] = 0;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Clamps the span: 0 or less becomes 1, 3 stays 3, and 8 becomes 5.
    /// </summary>
    public static bool checkTimeSpanExceeded(TimeCoolDown.ETimeSpanCheckType type, int defaultTimeSpan = 0)
    {
        return checkTimeSpan(type, defaultTimeSpan <= 0 ? TIME_SPAN_MIN : Math.Min(defaultTimeSpan, TIME_SPAN_MAX));
    }

    public static bool checkTimeSpanLong(TimeCoolDown.ETimeSpanCheckType type)
    {
        return checkTimeSpan(type, TIME_SPAN_LONG);
    }

    /// <summary>
    /// Empties the slot, so the next check for this type passes at once and arms it again.
    /// </summary>
    public static void cancelCheckTimeSpan(TimeCoolDown.ETimeSpanCheckType type)
    {
        int index = (int)type;
        TimeSpanTimeList[index] = 0;
    }
}
