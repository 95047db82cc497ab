using UnityEngine;

/// <summary>
/// The automatic arena fight screen.
/// </summary>
public class AutoPVPUI : UILogicBase<AutoPVPUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuAutoPVP; }
    }
}
