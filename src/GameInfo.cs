using System;

/// <summary>
/// The state of the running game that is not the player's own: the level being played, the
/// server it came from, the clock, and the marks screens leave for each other when one jumps
/// to another.
/// </summary>
public class GameInfo
{
    // Absolute times are kept as seconds since the Unix epoch, read in local time.
    public static readonly DateTime TIME_START = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

    public static bool ENABLE_BIND_ACCOUNT = false;
    public static bool IS_ACCOUNT_BINDED = false;
    public static bool IS_INTEL_CPU = false;
    public static int CHANNEL_ID = 0;

    public static GameInfo Instance()
    {
        return Singleton<GameInfo>.Instance;
    }

    public static int GetNowTimeSpan()
    {
        return (int)(DateTime.Now - TIME_START).TotalSeconds;
    }

    // server and client
    public int ServerIndex;
    public int SERVER_GROUP_ID;
    public ServerListItemConfig[] ServerList;
    public uint ServerVersion;
    public uint ProtoVersion;
    public EPlatformType PlatformType;
    public int ScreenWidth;
    public int ScreenHeight;
    public bool LowMemoryMode;
    public bool VFXEnable = true;
    public bool Queuing;
    public bool Kicked;
    public bool EnteredGame;
    public bool GameInited;

    // The server's epoch in its own time zone; ConvertClientTime_GMT adds server seconds to it.
    public DateTime CurTimeZone = TIME_START;

    // timeZone: the server's hours east of GMT.
    public void UpdateTimeZone(int timeZone)
    {
        CurTimeZone = new DateTime(1970, 1, 1, 0, 0, 0).AddHours(timeZone);
    }

    public DateTime CurrentTime
    {
        get { return MComm.CommIns != null ? MComm.CommIns.GetSrvTime() : DateTime.Now; }
    }

    public DayOfWeek CurrentWeek
    {
        get { return CurrentTime.DayOfWeek; }
    }

    // level being played
    public int LevelID;
    public ELevelType LevelType;
    public EMobileCopyDiffcult m_eLevelDiffcult;
    public bool IsSolo;
    public bool IsServerControl;
    public bool AIController;
    public uint AIControllerID;
    public bool IsSyncLocalDamage;
    public float LevelTimeLimit;
    public float LevelLeftTime;
    public E_AutoBattle_Type AutoFightType;
    public EMobileSoloReportOption ReportOption;
    public bool bPetInitiativeBattle;
    public bool InBulletTime;
    public float BulletTimeScale = 1f;
    public string FootstepSFX;
    public float OverLevelFactorAttack;
    public float AdaptPowerFactor;
    public AbyssLevelConfig AbyssLevelCfg;
    public int WorldBossID;
    public bool IsWorldBossFirstSpawn;
    public int UnionBossID;
    public int DungeonBossID;
    public uint PVPOpponentID;
    public RoleInGroupPvpInfo localPvpInfo = new RoleInGroupPvpInfo();
    public GCGoldenHallInfoRst GoldenHallInfo;
    public bool IsGoldenGuarder;
    public uint CurrentGoldenGuarderID;
    public DateTime GetGoldenBoxTimeEndTime;
    public uint m_MineStartTime;
    public bool m_isEscortOrPlunder;
    public int m_CurrentEscortRolelevel;

    // The job of the role being created, played in the newbie level.
    public E_JOB_TYPE InCreatingJob;

    // The city: its config is the level of type City.
    public int DefaultCityID
    {
        get
        {
            LevelConfig cfg = LevelConfigManager.Instance().GetLevelConfigByLevelType(ELevelType.City);
            return cfg != null ? cfg.ID : 0;
        }
    }

    public int CityLevelID
    {
        get { return DefaultCityID; }
    }

    // marks screens leave for each other
    public GUIMenuConfig.E_UINameType BeforeBattlePage;
    public bool DailyTaskJumpMark;
    public bool DailyTaskJumpStore;
    public bool DailyTaskJumpGoldenHander;
    public bool OpenRoutineTasksUIMark;
    public bool OpenGemSynthesisUIMark;
    public bool OpenActivityJumpMark;
    public int OpenActivityLastJumpType;
    public bool ActivityNoticed;
    public bool BuyLimitNoticed;

    public uint GetGoldenBoxRemainTime()
    {
        double left = (GetGoldenBoxTimeEndTime - MComm.CommIns.GetSrvTime()).TotalSeconds;
        return left > 0 ? (uint)left : 0;
    }

    // Called when another role is selected: what the last role's play left behind goes.
    public void Reset()
    {
        LevelID = 0;
        LevelType = default(ELevelType);
        IsSolo = false;
        IsServerControl = false;
        AIController = false;
        AIControllerID = 0;
        IsSyncLocalDamage = false;
        LevelTimeLimit = 0;
        LevelLeftTime = 0;
        AutoFightType = default(E_AutoBattle_Type);
        InBulletTime = false;
        WorldBossID = 0;
        UnionBossID = 0;
        DungeonBossID = 0;
        PVPOpponentID = 0;
        localPvpInfo = new RoleInGroupPvpInfo();
        GoldenHallInfo = null;
        IsGoldenGuarder = false;
        CurrentGoldenGuarderID = 0;
        m_MineStartTime = 0;
        m_isEscortOrPlunder = false;
        m_CurrentEscortRolelevel = 0;
        DailyTaskJumpMark = false;
        DailyTaskJumpStore = false;
        DailyTaskJumpGoldenHander = false;
        OpenRoutineTasksUIMark = false;
        OpenGemSynthesisUIMark = false;
        OpenActivityJumpMark = false;
        ActivityNoticed = false;
        BuyLimitNoticed = false;
    }
}
