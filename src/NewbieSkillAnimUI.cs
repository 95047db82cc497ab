using UnityEngine;

/// <summary>
/// The skill animation shown to new players.
/// </summary>
public class NewbieSkillAnimUI : UILogicBase<NewbieSkillAnimUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuNewbieSkillAnimUI; }
    }
}
