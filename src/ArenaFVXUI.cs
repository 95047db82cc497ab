using UnityEngine;

/// <summary>
/// The arena fight-start effect screen.
/// </summary>
public class ArenaFVXUI : UILogicBase<ArenaFVXUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuArenaFVXUI; }
    }
}
