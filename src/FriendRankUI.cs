using UnityEngine;

/// <summary>
/// The friends ranking screen.
/// </summary>
public class FriendRankUI : UILogicBase<FriendRankUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuFriendRank; }
    }
}
