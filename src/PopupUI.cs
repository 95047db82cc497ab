using UnityEngine;

/// <summary>
/// The general popup window.
/// </summary>
public class PopupUI : UILogicBase<PopupUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuPopup; }
    }
}
