/// <summary>
/// QQ nickname and avatar for one friend, matched to game data by openid.
/// </summary>
public class RelationQQFriendsDetailRes_PlayerInfo
{
    /// <summary>
    /// 玩家openId
    /// </summary>
    public string openid;
    /// <summary>
    /// Q秀昵称
    /// </summary>
    public string nickName;
    /// <summary>
    /// 性别
    /// </summary>
    public string gender;
    /// <summary>
    /// 头像40*40
    /// </summary>
    public string figureurl_qq;
}
