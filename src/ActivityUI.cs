using UnityEngine;

/// <summary>
/// The activity list screen; its buttons are the window's visitor buttons, one per activity.
/// </summary>
public class ActivityUI : UILogicBase<ActivityUI>
{
    private UIVisitor m_visitor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuActivity; }
    }

    protected override bool GameCameraMark
    {
        get { return true; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        m_visitor = uiCtrlObj.GetComponent<UIVisitor>();
    }

    /// <summary>
    /// Makes that activity's button usable.
    /// </summary>
    public void SetActiveBtnActive(int index)
    {
        if (!IsShowAndActive())
        {
            Show();
        }
        if (index >= 0 && index < m_visitor.buttons.Length)
        {
            GUIHelper.SetButtonActive(true, m_visitor.buttons[index]);
        }
    }
}
