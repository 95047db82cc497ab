using UnityEngine;

public class RewarUI : UILogicBase<RewarUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuRewardUI; }
    }
}
