// Stand-in for NGUI: UIProgressBar, UISlider, UIScrollBar, written from the game's calls: a value
// kept within 0..1; a change on an active bar runs onChange with UIProgressBar.current set. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public static UIProgressBar current;

    public Transform thumb;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    float m_fValue = 1f;

    public float value
    {
        get { return m_fValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == m_fValue)
                return;
            m_fValue = v;
            if (current != null || !NGUITools.GetActive(this))
                return;
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
}
