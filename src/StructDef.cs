/*
 * Gathers shared enums, field-only structs and delegates used across the game and its JSON import
 * code. Many enums are result codes whose first member has an explicit base such as 7000 or 37000,
 * with later members counting up by one, so a member's number is its base plus its position and
 * inserting a member shifts every later code. A few enums are bit flags, sign values or carry a
 * trailing MAX member one past the last real value. The structs declare fields only, so a default
 * instance holds each field's default. Nothing here keeps state or requires a call order.
 */
using System;
using System.Reflection;

/// <summary>
/// This non-generic ImporterFunc and the generic ImporterFunc&lt;TJson, TValue&gt; share a name,
/// which C# allows because their type-parameter counts differ; this one works on object, so callers
/// cast its input and result.
/// </summary>
internal delegate object ImporterFunc(object input);

public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

/// <summary>
/// Members are powers of two so several inputs fit in one value; for example Press | Drag is 4 + 1
/// = 5, (value &amp; InputValue.Press) != 0 tests one bit, and None (0) means no bit is set.
/// </summary>
[System.Flags]
public enum InputValue
{
    None = 0,
    Drag = 1,
    Release = 2,
    Press = 4,
    TwoTouchDown = 8,
    TwoTouchUp = 16,
    Pinch = 32,
    Rotate = 64,
};

/// <summary>
/// Every baptize code is explicit, running 7000 to 7007.
/// </summary>
public enum ItemBaptizeRst
{
    ITEM_BAPTIZE_SUCCEED = 7000,
    ITEM_BAPTIZE_CAN_NOT = 7001,
    ITEM_BAPTIZE_NO_ENOUGH_STIVE = 7002,
    ITEM_BAPTIZE_NO_ENOUGH_CRYSTAL = 7003,
    ITEM_BAPTIZE_SYSTEM_ERROR = 7004,
    ITEM_BAPTIZE_LOCK_NUM_BEYOND = 7005,
    ITEM_BAPTIZE_ITEM_NOT_EXIST = 7006,
    ITEM_BAPTIZE_NO_ENOUGH_GOLD = 7007,
};

/// <summary>
/// Only the first two values are explicit; the rest count up from 11001, so
/// ITEM_CAST_NO_ENOUGH_ITEM1 is 11002 and ITEM_CAST_NOT_GOLDEN_HALL_OWNER is 11013.
/// </summary>
public enum ItemCastRst
{
    ITEM_CAST_SUCCEED = 11000,
    ITEM_CAST_CANNOT = 11001,
    ITEM_CAST_NO_ENOUGH_ITEM1,//not enough quality item
    ITEM_CAST_NO_ENOUGH_ITEM2,//not enough quality item
    ITEM_CAST_NO_ENOUGH_ITEM3,//not enough quality item
    ITEM_CAST_NO_ENOUGH_ITEM4,//not enough quality item
    ITEM_CAST_NO_ENOUGH_ITEM5,//not enough quality item
    ITEM_CAST_NOT_PURPLE_ITEM,//not purple item
    ITEM_CAST_SYSTEM_ERROR,
    ITEM_CAST_ITEM_NOT_EXIST,
    ITEM_CAST_NO_ENOUGH_GOLD,
    ITEM_CAST_NO_ENOUGH_ITEM_LEVEL,
    ITEM_CAST_STONE_BAG_NO_ENOUGH_SPACE,
    ITEM_CAST_NOT_GOLDEN_HALL_OWNER,
};

/// <summary>
/// Counts up from 8000, so ITEM_DECOMPOSE_ITEM_NOT_EXIST is 8004.
/// </summary>
public enum ItemDecomposeRst
{
	ITEM_DECOMPOSE_SUCCEED=8000,
	ITEM_DECOMPOSE_CAN_NOT,
	ITEM_DECOMPOSE_SYSTEM_ERROR,
	ITEM_DECOMPOSE_BAG_NO_ENOUGH_SPACE,
    ITEM_DECOMPOSE_ITEM_NOT_EXIST,
};


/// <summary>
/// Explicit codes 10000 to 10004.
/// </summary>
public enum ItemInheritRst
{
	ITEM_INHERIT_SUCCEED=10000,
	ITEM_INHERIT_CANNOT=10001,
	ITEM_INHERIT_NO_ENOUGH_HOLE=10002,
	ITEM_INHERIT_SYSTEM_ERROR=10003,
    ITEM_INHERIT_ITEM_NOT_EXIST = 10004,
};

/// <summary>
/// Explicit codes 6000 to 6006.
/// </summary>
public enum ItemRefineRst
{
	ITEM_REFINE_SUCCEED = 6000,
	ITEM_REFINE_CAN_NOT = 6001,
	ITEM_REFINE_NO_ENOUGH_STIVE = 6002,
	ITEM_REFINE_NO_ENOUGH_GOLD = 6003,
	ITEM_REFINE_NO_ENOUGH_CRYSTAL = 6004,
	ITEM_REFINE_SYSTEM_ERROR = 6005,
    ITEM_REFINE_ITEM_NOT_EXIST = 6006,
};

/// <summary>
/// Explicit codes 12000 to 12006.
/// </summary>
public enum ItemStoneCompositeRst
{
	ITEM_STONE_COMPOSITE_SUCCEED=12000,
	ITEM_STONE_COMPOSITE_CANNOT=12001,
	ITEM_STONE_COMPOSITE_NO_FREE_SLOT=12002,
	ITEM_STONE_COMPOSITE_NO_ENOUGH_LOW_STONE=12003,
	ITEM_STONE_COMPOSITE_SYSTEM_ERROR=12004,
	ITEM_STONE_COMPOSITE_NO_ENOUGH_GOLD=12005,
    ITEM_STONE_COMPOSITE_ITEM_NOT_EXIST = 12006,
};

/// <summary>
/// Counts up from 9000, so ITEM_STONE_OPERATE_SYSTEM_ERROR is 9013 and
/// ITEM_STONE_OPERATE_DETACHED_STONE_TO_BAG_ERROR, the last member, is 9016.
/// </summary>
public enum ItemStoneOperateRst
{
	ITEM_STONE_OPERATE_SUCCEED=9000,
	ITEM_STONE_OPERATE_CANNOT,
	ITEM_STONE_OPERATE_NO_ENOUGH_GOLD, 
	ITEM_STONE_OPERATE_NO_ENOUGH_HOLE_ITEM,
	ITEM_STONE_OPERATE_NO_ENOUGH_STONE,
	ITEM_STONE_OPERATE_NO_HOLE,
	ITEM_STONE_OPERATE_HAVE_HOLE,
	ITEM_STONE_OPERATE_NO_INLAY,
	ITEM_STONE_OPERATE_HAVE_INLAY,
	ITEM_STONE_OPERATE_NO_DETACH,
	ITEM_STONE_OPERATE_HAVE_DEATCH,
	ITEM_STONE_OPERATE_HOLE_INDEX_INVALID,
	ITEM_STONE_OPERATE_INLAY_SAME_STONE,
	ITEM_STONE_OPERATE_SYSTEM_ERROR,
	ITEM_STONE_OPERATE_INLAY_STONE_UNMATCH,
    ITEM_STONE_OPERATE_ITEM_NOT_EXIST,
    ITEM_STONE_OPERATE_DETACHED_STONE_TO_BAG_ERROR,
};

/// <summary>
/// Zero-based: HOLE is 0, INLAY 1, DETACH 2, and HOLE is also the default.
/// </summary>
public enum ItemStoneOperateType
{
	ITEM_STONE_OPERATE_HOLE=0,
	ITEM_STONE_OPERATE_INLAY,
	ITEM_STONE_OPERATE_DETACH,
};

/// <summary>
/// Explicit codes 5000 to 5012; ITEM_UP_FAIL (5001) and ITEM_UP_CAN_NOT (5002) are separate codes.
/// </summary>
public enum ItemUpRst
{
	ITEM_UP_SUCCEED = 5000,
	ITEM_UP_FAIL = 5001,
	ITEM_UP_CAN_NOT = 5002,
	ITEM_UP_MAX_LEV = 5003,
	ITEM_UP_NO_ENOUGH_SOUL = 5004,
	ITEM_UP_NO_ENOUGH_BLESS = 5005,
	ITEM_UP_NO_ENOUGH_GOLD = 5006,
	ITEM_UP_NO_ENOUGH_CRYSTAL = 5007,
	ITEM_UP_SYSTEM_ERROR = 5008,
	ITEM_UP_CLIENT_ARG_INCORRECT = 5009,
	ITEM_UP_NO_ENOUGH_LEVEL_PROTECT_ITEM = 5010,
    ITEM_UP_ITEM_NOT_EXIST = 5011,
    ITEM_UP_NO_ENOUGH_SPACE = 5012,
};

/// <summary>
/// 0x82dd is 33501 in decimal; the members after KickGMKickAll follow it by one, so
/// KickErrorProtoVersion is 33502 and KickAbandonRolesError is 33507.
/// </summary>
public enum KickErrorCode
{
    KickInvalidErrorCode = 0x0,
    KickGMKickAll = 0x82dd, //所有玩家被踢出服务器
    KickErrorProtoVersion, //客户端协议版本号错误
    KickNeedQueue, //需要开始排队
    KickLockLogin, //账号被锁定登陆
    KickTimeCheckError, //时间校验错误
    KickUnknownError, //错误
    KickAbandonRolesError, //角色被废弃
};

/// <summary>
/// The three Korea enums reuse names at different positions: Facebook is 2 here but 3 in KoreaPay,
/// and One_Store is 2 in both KoreaPay and KoreaPlatform, so map between them by name, not by
/// casting the integer.
/// </summary>
public enum KoreaLogin
{
    Google,
    N_Store,
    Facebook,
    Kakao,
    Guest,
    IOS
}

public enum KoreaPay
{
    Google,
    N_Store,
    One_Store,
    Facebook
}

public enum KoreaPlatform
{
    Google,
    N_Store,
    One_Store,
    Kakao,
    Kakao_OneStore
}

/// <summary>
/// LOGIN is 0 and thus the default state; the others follow as 1 to 3.
/// </summary>
public enum LOGINUISTATE
{
	LOGIN,
	REGISTER,
	GUEST,
	GUESTLogin,
};

/// <summary>
/// LOOP is 0 here but 1 in TextAnimLoopType, which puts NONE first, so a direct integer cast
/// between the two enums changes the meaning.
/// </summary>
public enum LOOP_TYPE
{
    LOOP,
    LOOP_REVERSE
}

/// <summary>
/// No member is 0, so default(LoadingForceID) is an unnamed value.
/// </summary>
public enum LoadingForceID
{
    ToweForce = 1,                  //打开战斗界面加载的联机模式 爬塔
	WorldMapForce = 2,				//强制整场loading
};

/// <summary>
/// As a struct, each assignment or argument pass copies all six fields, so changing a copy leaves
/// the original as it was.
/// </summary>
public struct LocalPvpRankDataST
{
    public string name;
    public int force;
    public int winTimes;
    public int actorID;
    public ulong roleUID;
    public int job;
};

/// <summary>
/// Values 1 to 4; 0 has no name.
/// </summary>
public enum MOLTYPE
{
    AIS_12Call= 1,
    TrueMoney= 2,
    PointsCard= 3,
    DtacHappy= 4
}

/** For the onMSDKMsg Cmd param. */
public enum MSDKMsgCmd
{
	GetQQFriend_Detail = 1,
	GetWeiXinFriend_Detail = 2,
    GetQQVIP_Detail = 3
};

/// <summary>
/// Team is 0 and the default; Room, Group and Private follow as 1 to 3.
/// </summary>
public enum MUGotyeSendTarget{
	Team=0,
	Room,
	Group,
	Private
}

/// <summary>
/// Counts up from LeftHand = 1 to RightLeg = 6; default(MayaLimbDetail) is 0, which has no name.
/// </summary>
public enum MayaLimbDetail
{
	LeftHand = 1,
	RightHand,
	Head,
	Body,
	LeftLeg,
	RightLeg
};

/// <summary>
/// Maya_Quality_NULL is 0 and so the default; the qualities then run Green 1 to Orange 4.
/// </summary>
public enum MayaQuality
{
	Maya_Quality_NULL = 0,
	Maya_Quality_Green,
	Maya_Quality_Blue,
	Maya_Quality_Purple,
	Maya_Quality_Orange
}

/// <summary>
/// Counts up from 40000 to 40004.
/// </summary>
public enum MayaReturnCode
{
	Maya_TYPE_SUCCESS = 40000,
	Maya_TYPE_SYSTEM_ERROR,
	Maya_TYPE_MAYASTONE_NOTENOUGH,
	Maya_TYPE_SEEING_NOTENOUGH,
	Maya_TYPE_PLAYERLEVEL_NOTENOUGH
};

/// <summary>
/// Counts up from 14000, so MAIL_DELETE_SYSTEM_ERROR is 14003.
/// </summary>
public enum MobileDeleteMailRst
{
	MAIL_DELETE_SUCCEED=14000,
	MAIL_DELETE_NO_MAIL,
	MAIL_DELETE_ATTACTMENT_NO_PICK,
	MAIL_DELETE_SYSTEM_ERROR,
};

/// <summary>
/// Counts up from 13000 across the blank lines, so MAIL_ATTACHMENT_IS_EMPTY is 13011 and
/// MAIL_ATTACHMENT_CONSTELLATION_FRAGMENT_OVERFLOW is 13016.
/// </summary>
public enum MobileMailAttachmentPickRst
{
	MAIL_ATTACHMENT_PICK_SUCCEED = 13000,
	MAIL_ATTACHMENT_PICK_SYSTEM_ERROR,
	MAIL_ATTACHMENT_NO_MAIL,
	MAIL_ATTACHMENT_HAVE_PICKED,
	MAIL_ATTACHMENT_NO_ENOUGH_SPACE,
	MAIL_ATTACHMENT_GOLD_OVERFLOW,
	MAIL_ATTACHMENT_RED_CRYSTAL_OVERFLOW,
	MAIL_ATTACHMENT_SEEN_OVERFLOW,
	MAIL_ATTACHMENT_PICK_HONOUR_OVERFLOW,
	MAIL_ATTACHMENT_PICK_EXP_OVERFLOW,
    MAIL_ATTACHMENT_PICK_EXPIREED,

	MAIL_ATTACHMENT_IS_EMPTY,

	MAIL_ATTACHMENT_PET_SOUL_OVERFLOW, //---宠物精魄溢出
	MAIL_ATTACHMENT_BLUE_CRYSTAL_OVERFLOW, //---蓝钻溢出
	MAIL_ATTACHMENT_MEDAL_OVERFLOW, //---勋章溢出
	MAIL_ATTACHMENT_UNION_CONTRIBUTION_OVERFLOW,//---帮贡溢出
	MAIL_ATTACHMENT_CONSTELLATION_FRAGMENT_OVERFLOW,//---星座石碎片溢出
};

/// <summary>
/// Requests take odd values and each response the next even value, so a Res code is its Req code
/// plus one, as SendShareReq 9 and SendShareRes 10.
/// </summary>
public enum MsgCmd
{
	GetTokenReq = 1,
	GetTokenRes = 2,
	GetAllFriendInfoReq = 3,
	GetAllFriendInfoRes = 4,
	SendPlayerStarReq = 5,
	SendPlayerStarRes = 6,
	RevSelfStarReq = 7,
	RevSelfStarRes = 8,
	SendShareReq = 9,
	SendShareRes = 10
};

/// <summary>
/// Real ranking types run 0 to 6 and NewRankListType_Max is 7, their count, which fits as an array
/// length or loop bound.
/// </summary>
public enum NewRankListType
{
	NewRankListType_RoleLevel,
	NewRankListType_RoleFighting,
	NewRankListType_Union,
	NewRankListType_Wing,
	NewRankListType_PetFight,
	NewRankListType_Artifact,
	NewRankListType_Gold,
	NewRankListType_Max,
};

/// <summary>
/// Explicit codes 33000 to 33008, with OnlineSuc as the base.
/// </summary>
public enum OnlineRst
{
    OnlineSuc = 33000,
    AccountNotExist = 33001,
    PasswordError = 33002,
    DupOnlineSelf = 33003,
    DupOnlineOther = 33004,
    AccountNotActived = 33005, //账户不可以操作
    ExceedMaxPlayerNum = 33006,
    OtherError = 33007,
    PlatfromCheckError = 33008,
};

/// <summary>
/// Counts from 1, Executing, to 5, NULL; 0 has no name.
/// </summary>
public enum OperateActionTaskStatusType
{
	OperateActionTaskStatus_Executing = 1,
	OperateActionTaskStatus_Finish,
	OperateActionTaskStatus_AlreadyRev,
	OperateActionTaskStatus_AlreadyInvalid,
	OperateActionTaskStatus_NULL,
};

/// <summary>
/// Counts from 1 to 23, so OperateActionTask_RechargePoint is 23.
/// </summary>
public enum OperateActionTaskType
{
	OperateActionTask_FightNum = 1,
	OperateActionTask_Tower,
	OperateActionTask_Crystal_Consume,
	OperateActionTask_Level_Fund_A,
	OperateActionTask_Level_Fund_B,
	OperateActionTask_Level_Fund_C,
	OperateActionTask_Wing_Level,
	OperateActionTask_Stone_Level,
	OperateActionTask_Blue_Crystal_Consume,
	OperateActionTask_Pay_Money_Daily,
	OperateActionTask_Pay_Money_DuringAction,
	OperateActionTask_Purchase_Gift_Daily,
	OperateActionTask_Reach_Level,
	OperateActionTask_FristRecharge,
	OperateActionTask_SingleRecharge,
	OperateActionTask_MonthCardRecharge,
	OperateActionTask_FIGHTING_RANK,
	OperateActionTask_Purchase_Gift_Daily_NewVersion,
	OperateActionTask_Lucky_Money,
	OperateActionTask_ExchangeItem,
	OperateActionTask_ShakeMoneyTree,
	OperateActionTask_BuyStone,
	OperateActionTask_RechargePoint,
};

/// <summary>
/// Counts up from 66000 to 66008.
/// </summary>
public enum OperationActionSysRst
{
	E_OperationActionSys_OK = 66000,
	E_OperationActionSys_Failed,
	E_OperationActionSys_Not_Level,
	E_OperationActionSys_FailTo_RemoveItem,
	E_OperationActionSys_NotEnough_Item,
	E_OperationActionSys_NotEnough_BlueCrystal,
	E_OperationActionSys_OutOfTime,
	E_OperationActionSys_RevEnd,
	E_OperationActionSys_RevLimited,
};

/// <summary>
/// Counts up from 69100, so OperationActionTask_REV_COUNT_LIMIT is 69111.
/// </summary>
public enum OperationActionTaskResCode
{
    OperationActionTask_FINISH = 69100,
    OperationActionTask_NO_ENOUGH_GOLD,
    OperationActionTask_IS_SYS_ERRPR,
    OperationActionTask_No_Task,
    OperationActionTask_Action_Already_Refreashed,
    OperationActionTask_SUCCEED_Out_Of_Time,
    OperationActionTask_Failed_Out_Of_Time,
    OperationActionTask_No_FINISH,
    OperationActionTask_NO_ENOUGH_Blue_Crystal,
    OperationActionTask_NO_REV_GIFT_WHEN_FINISH,
	OperationActionTask_DepositFund_ERROR,
    OperationActionTask_REV_COUNT_LIMIT,
};

public struct PLAYERAPPEARINFO
{
    public RemotePlayerInfo info;
    public PetData petData;
    public uint uiPetInstID;
};

/// <summary>
/// Attributes run 1 to 7 and PET_ATTR_MAX follows as 8, so an array indexed directly by these
/// values needs 8 slots with index 0 unused, while seven members are real attributes.
/// </summary>
public enum PetAttributeType
{
    PET_HP = 1, //气血
    PET_ATK_VAL = 2, //攻击力
    PET_DEF_DAMPER = 3, //减伤
    PET_HIT = 4, //命中
    PET_DODGE = 5, //闪避
    PET_CRI = 6, //暴击
    PET_CRI_ADD = 7, //暴击伤害增加
    PET_ATTR_MAX, //属性个数
}

/// <summary>
/// Counts up from 69200 to 69202.
/// </summary>
public enum PickFristRechargeRewardRst
{
	PickFristRechargeRewardRst_SUCCEED = 69200,
	PickFristRechargeRewardRst_PICKED,
	PickFristRechargeRewardRst_FAILED,
};

public enum PickMonthCardRewardRst
{
	PickMonthCardRewardRst_SUCCEED = 69300, //领取成功
	PickMonthCardRewardRst_PICKED, //已经领取
	PickMonthCardRewardRst_FAILED, //领取奖励失败
};

/// <summary>
/// Counts up from HIT = 1 to E_PET_DEF_DAMPER = 31, so an array sized PLAYER_ATTR_MAX (32) covers
/// every member with index 0 unused.
/// </summary>
public enum PlayerAttributeType
{
	HIT=1,                  //命中
    DODGE,                  //闪避
    HP,                     //HP
    MP,                     //Mp
    BLOCK,                  //格挡
    CRI,                    //暴击比
    CRI_ADD,                //暴击伤害增加
    DROP_RATE,              //掉落率
    GOLD_ADD,               //游戏币增加比
    ATK_ADD,                //攻击力增加比
    DEF_ADD,                //减伤比
    EXP_ADD,                //经验增益比
    MP_RECOVER,             //非攻击状态下MP自动回复比率
    ATK_MP_RECOVER,         //攻击状态下mp自动回复比率
	POISONING_VAL,			//施加中毒值
	FIRE_VAL,				//施加灼烧值
	ICE_VAL,				//施加冰冻值
	SILENCE_VAL,			//施加沉默值
	DIZZINESS_VAL,			//施加晕眩值
	SLOWDOWN_VAL,			//施加减速值
	RESIST_DIZZ_VAL,		//抵抗晕眩值
	RESIST_ICE_VAL,			//抵抗冰冻值
	RESIST_SD_VAL,			//抵抗减速值
	RESIST_SIL_VAL,			//抵抗沉默值
	RESIST_POI_VAL,			//抵抗中毒值
	RESIST_FIRE_VAL,		//抵抗灼烧值
	TOUGH_VAL,				//韧性值
	E_PET_ATK_VAL,//宠物提供的攻击力
	E_PET_HP_VAL,//宠物提供的气血
	E_PET_CRI,//暴击
	E_PET_DEF_DAMPER,//伤害减免

	/// <summary>
	/// Set explicitly to 32, one past the last member; a new member added after E_PET_DEF_DAMPER
	/// without its own value would also take 32.
	/// </summary>
	PLAYER_ATTR_MAX = 32,
};

/// <summary>
/// Explicit codes 34001 to 34010; no member is 34000, so success is 34001.
/// </summary>
public enum PlayerSkillControlResult
{
    PLAYER_SKILL_CONTROL_SUCCESS =34001,
    PLAYER_SKILL_CONTROL_FAIL =34002,
    PLAYER_SKILL_UpgradeLevel_SUCCESS = 34003,
    PLAYER_CRYSTAL_NOTENOUGH = 34004,
    PLAYER_SWAP_SAMEID = 34005,
    PLAYER_MISC_SKILL_CLEAR_POINT_BOOK_NOTENOUGH = 34006,
    PLAYER_VIP_Level_NOTENOUGH = 34007,
    PLAYER_SKILL_PAGE_NO_ACTIVE = 34008,
    PLAYER_SKILL_PAGE_ALREADY_ACTIVE = 34009,
    PLAYER_SKILL_PAGE_ACTIVE_NOTENOUGH_MONEY = 34010,
};

//技能类型
public enum PlayerSkillStype
{
    /// <summary>
    /// PLAYER_INITIATIVE_SKILL is 0 and the default; passive is 1.
    /// </summary>
    PLAYER_INITIATIVE_SKILL=0,
    PLAYER_PASSIVE_SKILL,   
};

/// <summary>
/// MemberInfo is the common base of FieldInfo and PropertyInfo, so Info can hold either and must be
/// cast before a value is read or written through it.
/// </summary>
internal struct PropertyMetadata
{
    public MemberInfo Info;
    public bool IsField;
    public Type Type;
};

/// <summary>
/// RechargeCardType_Normal is 0 and so the default.
/// </summary>
public enum RechargeCardType
{
	RechargeCardType_Normal = 0,
	RechargeCardType_MonthCard = 1,
	RechargeCardType_PurchaseLimit = 2,
};

public enum RedEnvelopeStatusType
{
	RedEnvelopeStatus_NULL = 0,
	RedEnvelopeStatus_Red,
	RedEnvelopeStatus_Gold,
};

/// <summary>
/// 69600 is success and 69601 failure.
/// </summary>
public enum RefreshBalanceRstCode
{
	RefreshBalanceRstCode_SUCCEED = 69600,
	RefreshBalanceRstCode_FAILED,
};

/// <summary>
/// Counts up from 69400 to 69403.
/// </summary>
public enum ResetSweepNumResCode
{
	ResetSweepNum_SUCCEED = 69400, //重置奖励次数成功
	ResetSweepNum_Reset_Limit, //本关次数不能重置
	ResetSweepNum_SYS_ERROR, //系统出错
	ResetSweepNum_Not_ENOUGH_Crystal, //红钻不足
};

/// <summary>
/// PVP is 0 and the default; ONLINE 1, Escort 2.
/// </summary>
public enum RewarType
{
	PVP=0,
	ONLINE,
	Escort,
}

/// <summary>
/// Counts up from 37000 across the blank line, so TYPE_BAG_LACK_GRID is 37013, Clean_SUCCESS 37016
/// and ITEM_USE_ADDEXPCARD_GOLD_NEED_MORE 37028.
/// </summary>
public enum RunItemErrorCode_CSharp
{
	TYPE_SUCCESS = 37000,
	TYPE_SYSTEM_ERROR,
	TYPE_BAD_REQ_PARAM,
	TYPE_STORAGE_EXCEED_SLOT,
	TYPE_BAG_EXCEED_SLOT,
	TYPE_BAG_GRID_LOCKED,
    TYPE_BAG_GRID_EMPTY,
	TYPE_BAG_FULL,
    TYPE_OVER_MAX_SUPERPOSITION,
	TYPE_LACK_ITEM_NUM,//not enough quality item
	TYPE_BAD_ITEM_TYPE,
	TYPE_BAG_NO_KEY_ITEM,
    TYPE_BAG_DEL_ITEM_FAILED,
	TYPE_BAG_LACK_GRID,//not enough slot
	TYPE_BAG_ADD_ITEM_FAIL,
	TYPE_Receive_Bag_ITEM_FAIL,
	Clean_SUCCESS,
	Clean_Fail,

	TYPE_BAG_IS_NOT_EQUIP,
	TYPE_BAG_LEVEL_LESS_GATHER_LIMIT,
	TYPE_BAG_LEVEL_LESS_PLAYER_LIMIT,
	TYPE_BAG_LEVEL_LESS_EQUIP_LIMIT,
    BAG_FRAGMENT_NOT_ENOUGH, //碎片不足给出提示
    BAG_CRYSTAL_NOT_ENOUGH, //	钻石不足给出提示
    MAKE_ITEM_ERROR, //合成物品出错
    TYPE_CANNOT_DETATCH_STONE,//没有空位不能卸下符石
    TYPE_CANNOT_DESTROY,//---道具不能被丢弃
    ITEM_USE_ADDEXPCARD_EXP_NEED_MORE,
    ITEM_USE_ADDEXPCARD_GOLD_NEED_MORE,
};

public struct SuperWingData
{
    public int index;
    public uint wingID;
    public uint itemID;
    public ulong EndLifeTime;
    public bool isUsed;
    public bool isStarttimeing;
    public ItemInMsg_CSharp itemMsgRef;
};

//任务完成状态ID
public enum TaskStatusForDailyTask
{
    /// <summary>
    /// Numbers follow explicit initializers, not the order a task moves through, so compare
    /// statuses by value, not by range.
    /// </summary>
    No_Status_DailyTask = 0,
    Abandon_DailyTask = 1,
    AlreadyRevAward_DailyTask = 2,
    CompleteTask_DailyTask = 3,
    // a task not started yet: no status
    None_DailyTask = No_Status_DailyTask,
    /// <summary>
    /// The explicit 4 matters: without it this member would follow the alias and take 0 + 1 = 1,
    /// the same value as Abandon_DailyTask.
    /// </summary>
    BeingTask_DailyTask = 4,
};

//任务类型ID
public enum TaskTypeForDailyTask
{
    /// <summary>
    /// Every task type is explicit, from 1 to 25; 0 has no name.
    /// </summary>
    PassLevel_DailyTask = 1,//PVE--通关n次普通副本
    KillMonster_DailyTask = 2,//--杀怪
    ChallengeTower_DailyTask = 3,//--爬塔
    ChallengeRanklist_DailyTask = 4,//--排行榜
    ChallengeAbyss_DailyTask = 5,//--异空战场挑战
    IncreasePetSkill_DailyTask = 6,//--宠物提升技能 ---宠物培养
    PetGrow_DailyTask = 7,//--穿宠物装备
    EquipmentBaptize_DailyTask = 8,//--装备洗练
    UnionDonate_DailyTask = 9,//--工会捐贡
    UnionBoss_DailyTask = 10,//---军团副本Boss
    Astrology_DailyTask = 11,//--星占
    Mall_DailyTask = 12,//--商场
    HonourMall_DailyTask = 13,//--荣誉商场
    GlodHand_DailyTask = 14,//---点金手
    BuyAddActionPoint_DailyTask = 15,//--购买体力
    UpgradeWing_DailyTask = 16,//--强化羽翼/进阶羽翼
    PassChapterLevel_DailyTask = 17,//--通关n次章节副本
    ChallengePVP_DailyTask = 18,//--PVP
    ChallengeAnyCopy_DailyTask = 19,//--挑战n次任意副本
    SetEquipLevel_DailyTask = 20,//--强化/升星装备
    RefreshMayaAtt_DailyTask = 21,//--随机(洗练)幻兽/使用幻兽
    StoneComposite_DailyTask = 22,//--合成n颗符石
    DefilSquare_DailyTask = 23,//--加工矿场
	ScoopMine_DailyTask = 24,//夺宝(---矿工挑战)
    MedalMall_DailyTask = 25,	//勋章商场
};

/// <summary>
/// NONE is 0 and the default, so LOOP here is 1.
/// </summary>
public enum TextAnimLoopType
{
    NONE,
    LOOP,
    LOOP_REVERSE
}

public enum TextDisplayAxis
{
    HORIZONTAL,
    VERTICAL
}

/// <summary>
/// Counts up from 38000 across the blank lines, so Tower_TYPE_NOTENOUGH_CRYSTAL is 38007 and
/// Tower_FIGHT_FAILED is 38016.
/// </summary>
public enum TowerReturnCode
{
    Tower_TYPE_SUCCESS = 38000,
    Tower_TYPE_SYSTEM_ERROR,
    Tower_TYPE_TOWERWASLOCKED,
    Tower_TYPE_INVALID_UNLOCK,
    Tower_TYPE_INVALID_GET_ONEBUTTON_REWARD,
    Tower_TYPE_Add_ITEM_FAIL,
    Tower_TYPE_PVP_PROTECTION,

    Tower_TYPE_NOTENOUGH_CRYSTAL,
    Tower_TYPE_GET_AWARD_SUCCESS,
    Tower_TYPE_EENERGY_ALREADY_FULL,
    Tower_TYPE_NEXT_CHALLENGE_TIME_LIMIT,
    Tower_TYPE_FIRST_GET_OCCUPY_AWARD,
    Tower_TYPE_PLAYERLEVEL_NOTENOUGH,
    Tower_TYPE_RESET_BLOOD_PRICE_FAIL,

    Tower_FIGHT_TIME_OVER,
    Tower_FIGHT_WIN,
    Tower_FIGHT_FAILED,
}
/// <summary>
/// With no access modifier this enum is internal, visible only inside its assembly; members run 0
/// to 6.
/// </summary>
enum URLType
{
    PC,
    Android,
    IOS,
    AndroidLike,
    IOSLike,
    ThailandSendData,
    AndroidShareInfoURL,
}
/// <summary>
/// Constant is 0 and therefore the default.
/// </summary>
public enum ValueProgression
{
	Constant,
    Random,
    Eased
}

/// <summary>
/// Values 1 to 7; 0 has no name.
/// </summary>
public enum WA_ChangePlayerResType
{
	WA_WEB_RED_CRYSTAL = 1,
	WA_WEB_BLUE_CRYSTAL = 2,
	WA_WEB_COIN = 3,
	WA_WEB_ACTIONPOINT = 4,
	WA_WEB_EXP = 5,
	WA_WEB_LEVEL = 6,
	WA_WEB_VIP_EXP = 7,
};

/// <summary>
/// Both strings are null in a default instance.
/// </summary>
public struct stFlowLightVFX
{
    public string VFX; 
    public string Bone;  
};

/// <summary>
/// Base stats are ints and per-level gains floats; m_iMainProp takes 1 to 4 per its comment, and
/// other values have no listed meaning.
/// </summary>
public struct stJobConfigCpp
{
    public int m_iID;				//职业ID
    public int m_iBaseStr;			//基础力量
    public int m_iBaseInt;			//基础智力
    public int m_iBaseAgi;			//基础敏捷
    public int m_iBaseCon;			//基础体力

    public float m_fLevelStr;		//每级力量
    public float m_fLeveInt;		//每级智力
    public float m_fLevelAgi;		//每级敏捷
    public float m_fLevelCon;		//每级体力

    public int m_iBaseHPFactor;		//血量系数
    public int m_iBaseMPFactor;		//蓝系数

    public float m_fBaseHit;		//基础命中值
    public float m_fBaseDodge;		//基础闪避值
    public float m_fBaseHitFactor;   //命中系数
    public float m_fBaseDodgeFactor; //闪避系数
    public float m_fBaseAtkFactor;	//攻击力系数
    public float m_fBaseDefFactor;	//防御力系数
    public int m_iBaseDmgDecreFactor;	//伤害减免系数
    public float m_fBaseCriAdd;	//基础爆击伤害增益值
    public int m_iBaseCriAddFactor;  //爆伤系数
    public int m_iBaseCriFactor;		//暴击系数
    public int m_iBaseBlockFactor;	//格挡系数

    public float m_fBaseSpeed;		//移动速度 at0607机器上米每帧
    public int m_iMainProp;			//主属性 1 str 2 int 3 agi 4 con
};

/// <summary>
/// With no access modifier this struct is internal; its DateTime fields default to
/// DateTime.MinValue.
/// </summary>
struct stPVPAward
{
    public DateTime m_SectionStart;
    public DateTime m_SectionEnd;
    public int m_iSection;
    public uint m_uiScore;
    public int m_iRank;
};

/// <summary>
/// All five floats default to 0 and m_uiID to 0 in a default instance.
/// </summary>
public struct stSkillConfigCpp
{
    public uint m_uiID;
    public float m_fBaseDamage;
    public float m_fDamageFactor;
    public float m_fAccuracy;
    public float m_CritRate;
    public float m_CritMultiply;
};

/// <summary>
/// Factory delegate taking no arguments and returning an IJsonWrapper.
/// </summary>
public delegate IJsonWrapper WrapperFactory();
