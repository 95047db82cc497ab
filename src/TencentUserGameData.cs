// 游戏用户基本信息
public class TencentUserGameData
{
    /// <summary>
    /// 玩家openId
    /// </summary>
    public string OpenId;
    // 玩家id
    public ulong RoleId;
    // 玩家名字
    public string RoleName;
    // 玩家等级
    public ushort RoleLevel;
    // 玩家角色
    public uint RoleJob;
    /// <summary>
    /// 战斗力
    /// </summary>
    public uint RoleBattleNum;
    /// <summary>
    /// 武器ID
    /// </summary>
    public int WeaponID;
    /// <summary>
    /// 武器等级
    /// </summary>
    public int WeaponLevel;
    /// <summary>
    /// 头部ID
    /// </summary>
    public int HeadID;
    /// <summary>
    /// 头部等级
    /// </summary>
    public int HeadLevel;
    /// <summary>
    /// 衣服ID
    /// </summary>
    public int ClothID;
    /// <summary>
    /// 衣服等级
    /// </summary>
    public int ClothLevel;
    /// <summary>
    /// 护腕ID
    /// </summary>
    public int GlovesID;
    /// <summary>
    /// 护腕等级
    /// </summary>
    public int GlovesLevel;
    /// <summary>
    /// 鞋子ID
    /// </summary>
    public int ShoesID;
    /// <summary>
    /// 鞋子等级
    /// </summary>
    public int ShoesLevel;
}
