using UnityEngine;

public class ItemPopupUI : UILogicBase<ItemPopupUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuItemPopup; }
    }
}
