using UnityEngine;

public class FriendRankUI : UILogicBase<FriendRankUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuFriendRank; }
    }
}
