using UnityEngine;

/// <summary>
/// The waiting screen before a union manor fight; the chat window sits just above it.
/// </summary>
public class UnionManorWaitingUI : UILogicBase<UnionManorWaitingUI>
{
    public UIAccessorBase m_accessor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuUnionManorWaiting; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<UIAccessorBase>();
        }
    }
}
