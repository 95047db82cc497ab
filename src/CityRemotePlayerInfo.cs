using UnityEngine;

/// <summary>
/// 城镇玩家信息
/// </summary>
public class CityRemotePlayerInfo : PlayerInfo
{
    /// <summary>
    /// 是否属于大玩家
    /// </summary>
    public bool isRich
    {
        get;
        set;
    }

    /// <summary>
    /// 是否已经是好友
    /// </summary>
    public bool isFriend
    {
        get;
        set;
    }

    /// <summary>
    /// 军团名称
    /// </summary>
    public string unionName
    {
        get;
        set;
    }

    /// <summary>
    /// Vip 等级
    /// </summary>
    public int vipLv
    {
        get;
        set;
    }

    /// <summary>
    /// Every property keeps its default until it is set by the caller.
    /// </summary>
    public CityRemotePlayerInfo()
    {

    }
}
