using UnityEngine;

/// <summary>
/// The achievement list screen.
/// </summary>
public class AChievementUI : UILogicBase<AChievementUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuAchievement; }
    }
}
