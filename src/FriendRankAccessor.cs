using UnityEngine;

/// <summary>
/// Widgets of the friends screen: its friend rows (name; send gift, take gift, delete buttons), the
/// invitation rows (name; agree, refuse buttons) and the day's count of gifts taken.
/// </summary>
public class FriendRankAccessor : UIAccessorBase
{
    public UITableEX m_friendEX;
    public UITableEX m_inviteEX;
    public UILabel m_recvTimesLabel;
}
