using UnityEngine;

/// <summary>
/// The equipment casting screen, over its prefab accessor.
/// </summary>
public class EquipCastUI : UILogicBase<EquipCastUI>
{
    public EquipCastAccessor m_accessor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuEquipCast; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<EquipCastAccessor>();
        }
    }
}
