// Stand-in for NGUI: UIToggle (value, radio groups, onChange with UIToggle.current, and a click
// that flips it).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    public static List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    /// <summary>Toggles of the same non-zero group are radio buttons: turning one on turns the others off.</summary>
    public int group = 0;
    public bool startsActive = false;
    /// <summary>In a group, whether the active toggle may be clicked off.</summary>
    public bool optionCanBeNone = false;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    /// <summary>This project's addition: run after a click changed the value.</summary>
    public System.Action OnClickDelegate;

    bool mIsActive = true;
    bool mStarted = false;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    void OnDisable() { list.Remove(this); }

    void Start()
    {
        if (mStarted) return;
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    public void OnClick()
    {
        if (enabled)
        {
            value = !value;
            if (OnClickDelegate != null) OnClickDelegate();
        }
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            return;
        }
        if (mIsActive == state) return;
        if (group != 0 && state)
        {
            foreach (UIToggle tog in list.ToArray())
            {
                if (tog != this && tog.group == group) tog.Set(false);
            }
        }
        mIsActive = state;
        if (current == null)
        {
            UIToggle before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }
}
