using UnityEngine;

/// <summary>
/// The reward screen of the arena seasons.
/// </summary>
public class RewarUI : UILogicBase<RewarUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuRewardUI; }
    }
}
