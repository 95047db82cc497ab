/// <summary>
/// QQ membership record for one openid; the flags are ints, not bools.
/// </summary>
public class GetQQFriends_VIPDetailInfo
{
    /// <summary>
    /// 玩家openId
    /// </summary>
    public string openid;
    /// <summary>
    /// 是否QQ会员
    /// </summary>
    public int is_qq_vip;
    /// <summary>
    /// QQ会员等级
    /// </summary>
    public int qq_vip_level;
    /// <summary>
    /// 是否年费QQ会员
    /// </summary>
    public int is_qq_year_vip;
}
