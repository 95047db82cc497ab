// Stand-in for NGUI: UIToggle, written from the game's calls: a value that a click flips; a change
// runs onChange with UIToggle.current set (a value given before the toggle starts is announced when
// it starts); toggles of one non-zero group are radio buttons, and the one that is on stays on when clicked.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    static readonly List<UIToggle> s_Enabled = new List<UIToggle>();

    public static UIToggle current;

    public int group = 0;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    /// <summary>This project's addition: runs after a click on the toggle.</summary>
    public System.Action OnClickDelegate;

    bool m_bValue;
    bool m_bStarted;

    public bool value
    {
        get { return m_bValue; }
        set
        {
            if (m_bValue == value)
                return;
            if (m_bStarted && group != 0 && !value)
                return;
            Change(value);
        }
    }

    void OnEnable()
    {
        s_Enabled.Add(this);
    }

    void OnDisable()
    {
        s_Enabled.Remove(this);
    }

    void Start()
    {
        m_bStarted = true;
        Announce();
    }

    public void OnClick()
    {
        if (!enabled)
            return;
        value = !value;
        if (OnClickDelegate != null)
            OnClickDelegate();
    }

    void Change(bool on)
    {
        if (on && group != 0)
        {
            foreach (UIToggle other in s_Enabled.ToArray())
            {
                if (other != this && other.group == group && other.m_bValue)
                    other.Change(false);
            }
        }
        m_bValue = on;
        if (m_bStarted)
            Announce();
    }

    void Announce()
    {
        if (current != null)
            return;
        current = this;
        EventDelegate.Execute(onChange);
        current = null;
    }
}
