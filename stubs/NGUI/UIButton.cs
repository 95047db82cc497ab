// Stand-in for NGUI: UIButtonColor, UIButton (state, colours and the onClick delegates that a
// click runs while the button is enabled).
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;

    protected State mState = State.Normal;
    protected bool mColorSet;
    protected Color mDefaultColor = Color.white;
    /// <summary>Stands in for the collider NGUI turns off on a disabled button.</summary>
    protected bool mTouchable = true;

    public State state
    {
        get { return mState; }
        set { SetState(value, false); }
    }

    /// <summary>The colour of the button's widget in the Normal state.</summary>
    public Color defaultColor
    {
        get
        {
            if (!mColorSet)
            {
                UIWidget w = TargetWidget();
                if (w != null) mDefaultColor = w.color;
                mColorSet = true;
            }
            return mDefaultColor;
        }
        set
        {
            mDefaultColor = value;
            mColorSet = true;
            ApplyColor();
        }
    }

    public virtual bool isEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }

    /// <summary>Whether a touch reaches this object at all.</summary>
    public bool touchable { get { return mTouchable; } }

    public virtual void SetState(State state, bool instant)
    {
        if (!mColorSet) { Color c = defaultColor; }
        mState = state;
        ApplyColor();
    }

    protected void ApplyColor()
    {
        UIWidget w = TargetWidget();
        if (w == null) return;
        switch (mState)
        {
            case State.Hover: w.color = hover; break;
            case State.Pressed: w.color = pressed; break;
            case State.Disabled: w.color = disabledColor; break;
            default: w.color = mDefaultColor; break;
        }
    }

    UIWidget TargetWidget()
    {
        return NGUITools.Peek<UIWidget>(gameObject);
    }

    // Hover and press change the state only: the widget keeps the colour the game gave it.
    protected virtual void OnHover(bool isOver)
    {
        if (isEnabled) mState = isOver ? State.Hover : State.Normal;
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (isEnabled) mState = isPressed ? State.Pressed : State.Normal;
    }
}

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    /// <summary>This project's addition: several objects that follow the button's state.</summary>
    public GameObject[] tweenTargets = new GameObject[0];
    /// <summary>This project's addition: the scales of the press effect.</summary>
    public Vector3 beginScale = Vector3.one;
    public Vector3 endScale = Vector3.one;

    /// <summary>False turns the button's collider off (no touch reaches the object) and shows it disabled.</summary>
    public override bool isEnabled
    {
        get
        {
            if (!enabled || !mTouchable) return false;
            Collider col = NGUITools.Peek<Collider>(gameObject);
            return col == null || col.enabled;
        }
        set
        {
            mTouchable = value;
            Collider col = NGUITools.Peek<Collider>(gameObject);
            if (col != null) col.enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    public void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            EventDelegate.Execute(onClick);
            current = null;
        }
    }
}
