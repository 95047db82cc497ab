using UnityEngine;

/// <summary>
/// The cumulative login reward screen, over its prefab accessor.
/// </summary>
public class TotalLoginUI : UILogicBase<TotalLoginUI>
{
    public TotalLoginAccessor m_accessor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuTotalLogin; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<TotalLoginAccessor>();
        }
    }
}
