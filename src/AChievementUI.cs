using UnityEngine;

public class AChievementUI : UILogicBase<AChievementUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuAchievement; }
    }
}
