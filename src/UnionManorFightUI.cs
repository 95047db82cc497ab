using UnityEngine;

/// <summary>
/// The union manor fight screen; the chat window sits just above it.
/// </summary>
public class UnionManorFightUI : UILogicBase<UnionManorFightUI>
{
    public UIAccessorBase m_accessor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuUnionManorFight; }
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
