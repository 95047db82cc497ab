using UnityEngine;
using System;

/// <summary>
/// The abyss result screen: win or loss, and a button that leaves the level (delegateQuitLevel).
/// Its widgets are the window's visitor: label 0 the result, button 0 the quit button.
/// </summary>
public class AbyssVectorUI : UILogicBase<AbyssVectorUI>
{
    public Action delegateQuitLevel;

    private UIVisitor m_visitor;
    private E_AbyssVectoryType m_type;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuAbyssVectory; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        m_visitor = uiCtrlObj.GetComponent<UIVisitor>();
        GUIHelper.RegistButtonEvent(m_visitor.buttons[0].gameObject, QuitOnClick);
        Refresh();
    }

    public void SetAbyssVectoryType(E_AbyssVectoryType type)
    {
        m_type = type;
        Refresh();
    }

    private void Refresh()
    {
        if (IsShow && m_visitor != null)
        {
            m_visitor.labels[0].text = m_type.ToString();
        }
    }

    private void QuitOnClick(GameObject go)
    {
        Hide(true);
        if (delegateQuitLevel != null)
        {
            delegateQuitLevel();
        }
    }
}
