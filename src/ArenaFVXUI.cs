using UnityEngine;

public class ArenaFVXUI : UILogicBase<ArenaFVXUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuArenaFVXUI; }
    }
}
