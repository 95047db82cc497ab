using UnityEngine;

// 游戏用户基本信息
public class TencentUserInfo
{
    /// <summary>
    /// 玩家openId
    /// </summary>
    public string OpenId;
    // 玩家名字
    public string NickName = string.Empty;
    // 玩家性别
    public string Gender;
    // 小头像
    public string SmallPic;
    // 中头像
    public string MiddlePic;
    // 大头像
    public string LargePic;
}
