using UnityEngine;

public class BeginCDUI : UILogicBase<BeginCDUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuBeginCD; }
    }
}
