using UnityEngine;

/// <summary>
/// The result screen of an escort run.
/// </summary>
public class EscortResultUI : UILogicBase<EscortResultUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuEscortResultUI; }
    }
}
