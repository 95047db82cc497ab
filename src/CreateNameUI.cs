using UnityEngine;

public class CreateNameUI : UILogicBase<CreateNameUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuCreateName; }
    }
}
