using UnityEngine;

/// <summary>
/// The role attribute details screen.
/// </summary>
public class RoleAttributeUI : UILogicBase<RoleAttributeUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuRoleAttributes; }
    }
}
