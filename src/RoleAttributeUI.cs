using UnityEngine;

/// <summary>
/// The role attribute details screen: BagManager shows it and hands it the attribute list
/// (GUIGlobalEvent.RefreshRoleAttributeInfo: level, HP, MP, attack, defence, power, then the
/// detailed values), one label a value in that order.
/// </summary>
public class RoleAttributeUI : UILogicBase<RoleAttributeUI>
{
    public RoleAttributeUIAccessor m_accessor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuRoleAttributes; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<RoleAttributeUIAccessor>();
        }
        GUIGlobalEvent.Instance().OnRefreshRoleAttributeInfo += RefreshAttributes;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnRefreshRoleAttributeInfo -= RefreshAttributes;
        base.DestroyMenuProc();
    }

    private void RefreshAttributes(params string[] info)
    {
        for (int i = 0; i < m_accessor.m_attributes.Length && i < info.Length; i++)
        {
            m_accessor.m_attributes[i].text = info[i];
        }
    }

    private void CloseBtnOnClick()
    {
        Hide(true);
    }
}
