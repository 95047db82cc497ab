/*
 * Holds the local player's own state as a singleton that is created eagerly. It extends PlayerInfo
 * with account data, the account's list of roles, an artifact for each role and client settings.
 * UpdateInfo and the lookup helpers scan BasicRoleList one entry at a time by role id, so it must
 * be assigned before any of them is called. The current artifact is stored under RoleID, so RoleID
 * must be set before m_CurArtifact is read or written. The UI animation switch is kept in
 * PlayerPrefs and mirrored into UIGrid.globalEnableUIAnim. A free wing activation countdown is
 * tracked against real time since startup.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyPlayerInfo : PlayerInfo
{
    private MyPlayerInfo () {
        // Runs once, from the static field initializer, so the saved animation preference reaches
        // UIGrid as soon as MyPlayerInfo is first touched.
        UIGrid.globalEnableUIAnim = GetUIAnimationIsOpen ();
    }

    private static MyPlayerInfo m_instance = new MyPlayerInfo ();

    private string _account = string.Empty;

    public uint addApTimes;
    public int m_Rage;

    public string Account {
        get {
            return _account;
        }
        set {
            // Null or empty assignments are ignored, so this setter cannot clear the account, and
            // Reset does not touch it either.
            if (!string.IsNullOrEmpty (value)) {
                _account = value;
            }
        }
    }

    public string Password {
        get;
        set;
    }

    public bool isGuest {
        get;
        set;
    }

    public int Exp { get; set; }
    
    public bool IsInCity { get; set; }

    public float Power { get; set; }

    public int ServerPower { get; set; }
    
    public int LeftPVPTimes { get; set; }

    public uint m_CurrSale { get; set; }

    public string XiGuaUid { get; set; }

    public string QihooUid { get; set; }

    /// <summary>
    /// Artifacts keyed by role id. Only m_CurArtifact reads or writes this map, and always under
    /// the current RoleID.
    /// </summary>
    private Dictionary<ulong, RoleArtifactStruct> m_Artifactlist = new Dictionary<ulong, RoleArtifactStruct> { };

    public Dictionary<ulong, ItemInMsg_CSharp[]> m_dictRoleEquips;

    public Dictionary<ulong, uint> m_dictRoleWingType;

    // 是否评价
    public bool IsEvaluation {
        get;
        set;
    }

    // 是否完成了本地排位
    public bool IsCompletedLocalPvp {
        get;
        set;
    }

    // 角色列表
    public List<BasicRoleInfo_CSharp> BasicRoleList {
        get;
        set;
    }

    // 资产
    public AssetProperty MyAssetProperty {
        get;
        set;
    }

    public RoleArtifactStruct m_CurArtifact {
        get {
            // Returns null when the current role has no stored artifact.
            if (m_Artifactlist.ContainsKey (RoleID)) {
                return m_Artifactlist [RoleID];
            } else {
                return null;
            }
        }
        set {
            // Both branches store the value under RoleID, copy its id and rank into the inherited
            // RoleArtifactId and RoleArtifactRank, and push them to the local player actor. The
            // branch only chooses between the indexer and Add. In a City level the artifact system
            // is refreshed afterwards.
            if (m_Artifactlist.ContainsKey (RoleID) == true) {
                m_Artifactlist [RoleID] = value;
                RoleArtifactId = m_Artifactlist [RoleID].artifactID;
                RoleArtifactRank = m_Artifactlist [RoleID].artifactRank;
                BattleHelper.addArtifacttoActor (ActorManager.Instance ().LocalPlayer, (uint)RoleArtifactId, value.artifactRank);
            } 
            else {
                m_Artifactlist.Add (RoleID, value);
                RoleArtifactId = m_Artifactlist [RoleID].artifactID;
                RoleArtifactRank = m_Artifactlist [RoleID].artifactRank;
                BattleHelper.addArtifacttoActor (ActorManager.Instance ().LocalPlayer, (uint)RoleArtifactId, value.artifactRank);
            }
            if (GameInfo.Instance ().LevelType == ELevelType.City) {
                ArtifactSystemManager.Instance ().updateArtifactUpdate ();
            }
        }
    }



    public static MyPlayerInfo Instance()
    {
        return m_instance;
    }

    public void Reset()
    {
        // Clears the role and combat fields. It leaves ID, Account, Password, BasicRoleList, the
        // artifact map and the wing countdown as they are.
        this.guardianData = null;
        this.wingData = null;
        this.PetData = null;
        this.Equips = null;
        this.Skills = null;
        this.Name = null;
        this.RoleID = 0;
        this.Level = 0;
        this.JobID = 0;
        this.JobType = 0;
        this.UnionID = 0;
        this.TeamID = 0;

        Skills = null;
        Equips = null;
        Buffs = null;
        Property = null;

        Energy = 0;

        MaxHP = 0;
        MaxMP = 0;

        // uint.MaxValue matches the PlayerInfo constructor's starting value. The MaxHP and MaxMP
        // of 0 set above make UpdateActorProperty skip the server HP/MP step.
        CurrHP = uint.MaxValue; // 不接收服务器的值 服务器下发属性靠MaxHP和MaxMP
        CurrMP = uint.MaxValue;

        Entry = 0;
        Fighting = 0;
    }

    /// <summary>
    /// 根据角色id更新角色信息
    /// </summary>
    public void UpdateInfo()
    {
        // Copies the first BasicRoleList entry whose roleID equals RoleID into the inherited
        // fields; if none matches, nothing changes. RoleArtifactRank is forced to 1 rather than
        // read from the list.
        for (int i = 0; i < BasicRoleList.Count; ++i)
        {
            if (BasicRoleList[i].roleID == RoleID)
            {
                Level = BasicRoleList[i].roleLevel;
                Name = BasicRoleList[i].roleName;

                // Turns a null roleName into an empty string before it is passed to ActorManager.
                if (Name == null)
                {
                    Name = string.Empty;
                }

                JobID = JobConfigManager.Instance().GetJobIDByJobType((E_JOB_TYPE)BasicRoleList[i].roleClass);

                JobType = BasicRoleList[i].roleClass;

                SuperWingID = BasicRoleList[i].wingDressID;

                RoleArtifactId = BasicRoleList[i].artifactID;

                RoleArtifactRank = 1;

                //需要更新一次角色名
                ActorManager.Instance().AddPlayerRoleName(RoleID,Name);

                break;
            }
        }
    }


    /// <summary>
    /// 根据角色ID获取职业ID
    /// </summary>
    public int getRoleClass(ulong roleId)
    {
        // This and the two getters below scan the list in order. They return 0 when no role
        // matches, which cannot be told apart from a stored class or id of 0.
        for (int i = 0; i < BasicRoleList.Count; ++i)
        {
            if (BasicRoleList[i].roleID == roleId)
            {
                return BasicRoleList[i].roleClass;
            }
        }

        return 0;
    }

    /// <summary>
    /// 根据角色ID获取神器ID
    /// </summary>
    public int getArtifactid(ulong roleId)
    {
        for (int i = 0; i < BasicRoleList.Count; ++i)
        {
            if (BasicRoleList[i].roleID == roleId)
            {
                return BasicRoleList[i].artifactID;
            }
        }

        return 0;
    }

    /// <summary>
    /// 根据角色ID获取翅膀ID
    /// </summary>
    public uint getWingDressID(ulong roleId)
    {
        for (int i = 0; i < BasicRoleList.Count; ++i)
        {
            if (BasicRoleList[i].roleID == roleId)
            {
                return BasicRoleList[i].wingDressID;
            }
        }

        return 0;
    }

    public bool hasRoleID(uint roleId)
    {
        // The uint argument widens to ulong for the comparison, so only role ids up to
        // uint.MaxValue can be matched.
        for (int i = 0; i < BasicRoleList.Count; ++i)
        {
            if (BasicRoleList[i].roleID == roleId)
            {
                return true;
            }
        }

        return false;
    }

    public bool hasRoleName(string roleName)
    {
        for (int i = 0; i < BasicRoleList.Count; ++i)
        {
            // Exact string equality, so a null argument matches a role whose name is null.
            if (BasicRoleList[i].roleName == roleName)
            {
                return true;
            }
        }

        return false;
    }

    // 用来读取 UIAnimation 状态
    public bool GetUIAnimationIsOpen ()
    {
        int k = PlayerPrefs.GetInt ("UIAnimationState", -1);

        // -1 means no value has been saved: on is written back as the default and returned. A
        // stored 0 means off, while 1 and any other stored value mean on.
        if (k == -1) {
            PlayerPrefs.SetInt ("UIAnimationState", 1);
            return true;
        } else if (k == 0) {
            return false;
        } else if (k == 1) {
            return true;
        } else {
            return true;
        }
    }

    // 用来设置 UIAnimation 状态
    public void SetUIAnimationIsOpen (bool rst)
    {
        // Updates UIGrid immediately and saves 1 or 0, the two values GetUIAnimationIsOpen reads
        // back.
        UIGrid.globalEnableUIAnim = rst;
        if (rst) {
            PlayerPrefs.SetInt ("UIAnimationState", 1);
        } else {
            PlayerPrefs.SetInt ("UIAnimationState", 0);
        }
    }

    /// <summary>
    /// 翅膀召唤，开启免费翅膀激活倒计时
    /// </summary>
    /// <param name="wingData">翅膀数据</param>
    /// <param name="wingCountdown">倒计时</param>
    public void SetWingLeftTime(WingData wingData, int wingCountdown)
    {
        // Records the server countdown together with the real-time moment it arrived.
        // GetWingLeftTime later subtracts the time elapsed since then.
        WingDataForActive = wingData;
        _serverWingCountdown = wingCountdown;
        _rmbWingTime         = UnityEngine.Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 翅膀召唤，获取剩余的免费翅膀激活倒计时
    /// </summary>
    /// <param name="valid"></param>
    /// <returns></returns>
    public double GetWingLeftTime(ref bool valid)
    {
        valid = false;
        // valid becomes true only after SetWingLeftTime has stored a countdown of 0 or more and a
        // positive start time. Example: a countdown of 300 set at 100 s and read at 160 s gives
        // 300 - 60 = 240. The result is not clamped and goes negative once the countdown has
        // passed.
        if (_rmbWingTime > 0 && _serverWingCountdown >= 0)
        {
            valid             = true;
            float oldSeconds  = Time.realtimeSinceStartup - _rmbWingTime;
            float leftSeconds = _serverWingCountdown - oldSeconds;
            return leftSeconds;
        }

        return 0;
    }

    /// <summary>
    /// 翅膀召唤，翅膀信息
    /// </summary>
    public WingData WingDataForActive{get;private set;}

    /// <summary>
    /// 翅膀召唤，服务器翅膀CD自然倒计时
    /// </summary>
    private int   _serverWingCountdown;

    /// <summary>
    /// 翅膀召唤，时间点
    /// </summary>
    private float _rmbWingTime;
}
