using UnityEngine;

public class DevilSquareEntranceUI : UILogicBase<DevilSquareEntranceUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuDevilSquareEntrance; }
    }
}
