using UnityEngine;

/// <summary>
/// The crystal exchange screen.
/// </summary>
public class CrystalConvertUI : UILogicBase<CrystalConvertUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuCrystalConvert; }
    }
}
