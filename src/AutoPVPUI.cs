using UnityEngine;

public class AutoPVPUI : UILogicBase<AutoPVPUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuAutoPVP; }
    }
}
