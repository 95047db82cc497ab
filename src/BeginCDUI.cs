using UnityEngine;

/// <summary>
/// The countdown before a fight begins.
/// </summary>
public class BeginCDUI : UILogicBase<BeginCDUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuBeginCD; }
    }
}
