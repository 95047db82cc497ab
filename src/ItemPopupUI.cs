using UnityEngine;

/// <summary>
/// The popup that offers an item just got (use or equip it).
/// </summary>
public class ItemPopupUI : UILogicBase<ItemPopupUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuItemPopup; }
    }
}
