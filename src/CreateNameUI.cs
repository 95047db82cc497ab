using UnityEngine;

/// <summary>
/// The screen that names a newly created role.
/// </summary>
public class CreateNameUI : UILogicBase<CreateNameUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuCreateName; }
    }
}
