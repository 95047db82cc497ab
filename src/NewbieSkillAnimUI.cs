using UnityEngine;

public class NewbieSkillAnimUI : UILogicBase<NewbieSkillAnimUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuNewbieSkillAnimUI; }
    }
}
