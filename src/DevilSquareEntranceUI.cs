using UnityEngine;

/// <summary>
/// The entrance screen of the devil square.
/// </summary>
public class DevilSquareEntranceUI : UILogicBase<DevilSquareEntranceUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuDevilSquareEntrance; }
    }
}
