// Stand-in for NGUI: UIInput, written from the game's calls: a text value (cut to characterLimit)
// shown in its label; a change runs onChange and Enter runs onSubmit, with UIInput.current set;
// selection goes through UICamera.selectedObject. SimulateType types a text into it and submits it.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    static UIInput s_Selected;

    public UILabel label;
    public int characterLimit = 0;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    /// <summary>This project's addition: runs when the input loses the selection.</summary>
    public System.Action onDeselect;
    /// <summary>This project's addition: whether the input takes typing.</summary>
    public bool IsEnabled = true;

    string m_Value = "";

    public string value
    {
        get { return m_Value; }
        set
        {
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit)
                v = v.Substring(0, characterLimit);
            if (v == m_Value)
                return;
            m_Value = v;
            if (label != null)
                label.text = v;
            Run(onChange);
        }
    }

    public bool isSelected
    {
        get { return s_Selected == this; }
        set
        {
            if (value)
                UICamera.selectedObject = gameObject;
            else if (s_Selected == this)
                UICamera.selectedObject = null;
        }
    }

    /// <summary>UICamera's message when the selection comes to this object or leaves it.</summary>
    public void OnSelect(bool selected)
    {
        if (selected)
        {
            s_Selected = this;
            return;
        }
        if (s_Selected != this)
            return;
        s_Selected = null;
        if (onDeselect != null)
            onDeselect();
    }

    void Run(List<EventDelegate> handlers)
    {
        if (current != null)
            return;
        current = this;
        EventDelegate.Execute(handlers);
        current = null;
    }

    /// <summary>
    /// A player typing text into the input on go: selects it, sets the value (onChange), presses
    /// Enter (onSubmit, when the input is active). False when go has no enabled, active UIInput.
    /// </summary>
    public static bool SimulateType(GameObject go, string text)
    {
        UIInput input = NGUITools.Peek<UIInput>(go);
        if (input == null || !input.IsEnabled || !NGUITools.GetActive(input))
            return false;
        input.isSelected = true;
        input.value = text;
        if (NGUITools.GetActive(input))
            input.Run(input.onSubmit);
        return true;
    }
}
