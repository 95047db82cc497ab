// Stand-in for NGUI: UIButtonColor and UIButton, written from the game's calls. A button's widget
// shows defaultColor while it is enabled and grey while it is not; a disabled UIButton takes no
// touch (its collider goes off); a click on an enabled UIButton runs onClick with UIButton.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    /// <summary>The looks of a button; the game indexes its own arrays with them.</summary>
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    /// <summary>False while a UIButton is set disabled: no touch reaches it.</summary>
    protected bool m_bTouchable = true;
    bool m_bShownDisabled;
    bool m_bHaveColor;
    Color m_DefaultColor = Color.white;

    /// <summary>The widget's colour while the button is enabled (at first the colour the widget has).</summary>
    public Color defaultColor
    {
        get
        {
            TakeWidgetColor();
            return m_DefaultColor;
        }
        set
        {
            m_DefaultColor = value;
            m_bHaveColor = true;
            ShowColor();
        }
    }

    public virtual bool isEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }

    public bool touchable { get { return m_bTouchable; } }

    void TakeWidgetColor()
    {
        if (m_bHaveColor)
            return;
        UIWidget widget = NGUITools.Peek<UIWidget>(gameObject);
        if (widget != null)
            m_DefaultColor = widget.color;
        m_bHaveColor = true;
    }

    protected void ShowDisabled(bool disabled)
    {
        TakeWidgetColor();
        m_bShownDisabled = disabled;
        ShowColor();
    }

    void ShowColor()
    {
        UIWidget widget = NGUITools.Peek<UIWidget>(gameObject);
        if (widget != null)
            widget.color = m_bShownDisabled ? Color.grey : m_DefaultColor;
    }
}

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    /// <summary>This project's addition: objects that follow the button's looks.</summary>
    public GameObject[] tweenTargets = new GameObject[0];
    /// <summary>This project's addition: the scales of the press effect.</summary>
    public Vector3 beginScale = Vector3.one;
    public Vector3 endScale = Vector3.one;

    /// <summary>Enabled: the component on, touchable and its collider (when it has one) on.</summary>
    public override bool isEnabled
    {
        get
        {
            Collider col = NGUITools.Peek<Collider>(gameObject);
            return enabled && m_bTouchable && (col == null || col.enabled);
        }
        set
        {
            m_bTouchable = value;
            Collider col = NGUITools.Peek<Collider>(gameObject);
            if (col != null)
                col.enabled = value;
            ShowDisabled(!value);
        }
    }

    public void OnClick()
    {
        if (current != null || !isEnabled)
            return;
        current = this;
        EventDelegate.Execute(onClick);
        current = null;
    }
}
