using UnityEngine;

/// <summary>
/// The qualifying (ranked duel) screen.
/// </summary>
public class QualifyingUI : UILogicBase<QualifyingUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuQualifying; }
    }
}
