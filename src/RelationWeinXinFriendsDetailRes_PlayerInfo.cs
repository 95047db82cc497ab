/// <summary>
/// WeChat nickname and avatar for one friend; sex is an int here, while the QQ record uses a string
/// gender.
/// </summary>
public class RelationWeinXinFriendsDetailRes_PlayerInfo
{
    /// <summary>
    /// 玩家openId
    /// </summary>
    public string openid;
    /// <summary>
    /// 微信昵称
    /// </summary>
    public string nickName;
    /// <summary>
    /// 性别
    /// </summary>
    public int sex;
    /// <summary>
    /// 省份
    /// </summary>
    public string provice;
    /// <summary>
    /// 个人头像
    /// </summary>
    public string picture;
    /// <summary>
    /// 城市
    /// </summary>
    public string city;
}
