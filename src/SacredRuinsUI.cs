using UnityEngine;

public class SacredRuinsUI : UILogicBase<SacredRuinsUI>
{
    public SacredRuinsAccessor m_accessor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuSacredRuins; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<SacredRuinsAccessor>();
        }
        GUIHelper.ShowActive(m_accessor.m_Entrance, true);
        GUIHelper.ShowActive(m_accessor.m_Metch, false);
    }

    /// <summary>
    /// Opens on the entrance page; the match button is usable only when enable is set.
    /// </summary>
    public void ShowWithEnableBtn(bool enable)
    {
        if (!IsShowAndActive())
        {
            Show();
        }
        GUIHelper.SetButtonActive(enable, m_accessor.m_MetchBtn);
    }
}
