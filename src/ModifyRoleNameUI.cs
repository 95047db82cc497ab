using UnityEngine;

/// <summary>
/// The role renaming screen.
/// </summary>
public class ModifyRoleNameUI : UILogicBase<ModifyRoleNameUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuModifyRoleNameUI; }
    }
}
