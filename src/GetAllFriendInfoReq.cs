using System.Collections.Generic;

/// <summary>
/// Request for the game data of every friend openid the client holds, tagged with login platform
/// and OS.
/// </summary>
public class GetAllFriendInfoReq : WebServiceBaseMsg
{
    /// <summary>
    /// 是否为qq登录，否则为weixin登录
    /// </summary>
    public bool isQQ;
    /// <summary>
    /// 是否为ios登录，否则为android登录
    /// </summary>
    public bool isIos;
    /// <summary>
    /// 自己的openId,做防正验证
    /// </summary>
    public string selfOpenID;
    /// <summary>
    /// 客户端拿到的全部openID信息
    /// </summary>
    public List<string> allOpenID;
}
