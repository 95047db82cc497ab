// Stand-in for NGUI: UIInput (value shown in its label, onChange/onSubmit with UIInput.current,
// selection) with SimulateType, which types a text into it and submits it.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public static UIInput selection;

    public UILabel label;
    public int characterLimit = 0;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    /// <summary>This project's addition: run when the input loses the selection.</summary>
    public System.Action onDeselect;

    protected string mValue = "";
    bool mEnabled = true;

    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null) value = "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (mValue == value) return;
            mValue = value;
            if (label != null) label.text = mValue;
            if (current == null)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }

    /// <summary>This project's addition: whether the input takes typing and touches.</summary>
    public bool IsEnabled
    {
        get { return mEnabled; }
        set { mEnabled = value; }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (value) UICamera.selectedObject = gameObject;
            else if (isSelected) UICamera.selectedObject = null;
        }
    }

    /// <summary>Runs onSubmit with UIInput.current set.</summary>
    public void Submit()
    {
        if (current == null && NGUITools.GetActive(this))
        {
            current = this;
            EventDelegate.Execute(onSubmit);
            current = null;
        }
    }

    public void OnSelect(bool isSelected)
    {
        if (isSelected)
        {
            selection = this;
        }
        else if (selection == this)
        {
            selection = null;
            if (onDeselect != null) onDeselect();
        }
    }

    /// <summary>
    /// Typing text into the input on go as a player does: selects it, sets the value (onChange),
    /// presses Enter (onSubmit). Returns false when go has no enabled, active UIInput.
    /// </summary>
    public static bool SimulateType(GameObject go, string text)
    {
        UIInput input = NGUITools.Peek<UIInput>(go);
        if (input == null || !input.IsEnabled || !NGUITools.GetActive(input)) return false;
        input.isSelected = true;
        input.value = text;
        input.Submit();
        return true;
    }
}
