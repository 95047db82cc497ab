using System;
using UnityEngine;

/// <summary>
/// The city state's core: the state itself (GameDirector enters it from Loading with the city's
/// LevelConfig), its game policy, and the handlers it hooks on entering and unhooks in OnExit.
/// </summary>
public partial class GameStateCity
{
    private static GameStateCity ms_Instance = null;

    private LevelConfig m_LevelConfig = null;
    private GamePolicyBase m_GamePolicy = null;

    // Union names still being fetched for the city's players; true once all have come back.
    private int m_unionIdReqCount = 0;
    private bool m_unionNameFetched = false;

    private bool m_spawnedLocal = false;
    private bool m_bLevelStarted = false;
    private bool m_bIsGoldenCastleCity = false;

    // Set on entering: the first time the local player is up, a pending jump back to the daily
    // task (or routine task) screen is made.
    private bool markReturenDailyTaks = false;

    // Online reward: the stage reached and when its countdown ends.
    private int m_OnlineRewardStage = 0;
    private DateTime m_endtime = DateTime.MinValue;

    // Called once when the next abyss reply comes (a jump into the abyss screen).
    public Action OnHandleOnAbyssLevelRes = null;

    /// <summary>The city state while it is the current state, else null.</summary>
    public static GameStateCity Instance()
    {
        return ms_Instance;
    }

    public override EGameState GetGameState()
    {
        return EGameState.City;
    }

    public override void OnEnter(object param = null)
    {
        ms_Instance = this;
        m_LevelConfig = param as LevelConfig;
        m_spawnedLocal = false;
        m_bLevelStarted = false;
        m_unionIdReqCount = 0;
        m_unionNameFetched = false;
        markReturenDailyTaks = true;

        GlobalEvent.Instance().OnSwitchLevel += HandleOnSwitchLevel;
        GlobalEvent.Instance().OnGetOtherPlayerInfoMC += HandleOnGetOtherPlayerInfoMC;
        GlobalEvent.Instance().OnGetOtherPlayerInfoMCEnd += HandleOnGetOtherPlayerInfoMCEnd;
        GlobalEvent.Instance().OnEquipReady += HandleOnEquipReady;
        GlobalEvent.Instance().OnUpdatePlayerFightNum += HandleOnUpdatePlayerFightNum;
        GamePlayEvent.Instance().OnChangedEquip += HandleOnChangedEquip;
        GamePlayEvent.Instance().OnPlayerCreated += HandleOnPlayerCreated;
        GamePlayEvent.Instance().OnAddMoney += HandleOnAddMoney;
        GamePlayEvent.Instance().OnAddKnowledge += HandleOnAddKnowledge;
        GamePlayEvent.Instance().OnPlayerInited += HandleOnPlayerInited;
        GlobalEvent.Instance().OnUnionBossInfoRst += HandleOnUnionBossInfoMainUI;
        GlobalEvent.Instance().OnUnionFightQuickEntryRst += HandleOnUnionFightQuickEntryRst;
        GlobalEvent.Instance().OnMobileGetSupplication += MobileSupplicationInfo;
        GlobalEvent.Instance().OnRefreshOnlineTime += RefreshOnlineTime;
        GlobalEvent.Instance().OnGetOnlineRewardsRst += GetOnliineRewardsRst;
        GUIGlobalEventHandler.Instance().OnRequestupDateOnlieneState += upDateOnlieneState;
        GlobalEvent.Instance().OnAddActionPointByCrystal += HandleOnAddActionPointByCrystal;
        // OnExit keeps this one hooked (the reply may come after leaving), so it is hooked once.
        GlobalEvent.Instance().OnFindUnionNameByUnionIDRes -= HandleOnFindUnionNameByUnionIDRes;
        GlobalEvent.Instance().OnFindUnionNameByUnionIDRes += HandleOnFindUnionNameByUnionIDRes;
        GamePlayEvent.Instance().OnPickItem += HandleOnPickItem;
        GamePlayEvent.Instance().OnAddExp += HandleOnAddExp;
        GamePlayEvent.Instance().OnLevelUp += HandleOnLevelUp;
        GUIGlobalEventHandler.Instance().OnOpenCommonSystemMenu += HandleOnOpenCommonAndBagMenu;
        GUIGlobalEventHandler.Instance().OnOpenMapLevelMenu += HandleOnOpenMapLevelMenu;
        GUIGlobalEventHandler.Instance().OnOpenMailMenu += HandleOnOpenMailMenu;
        GUIGlobalEventHandler.Instance().OnCloseMailMenu += HandleOnCloseMailMenu;
        GUIGlobalEventHandler.Instance().OnOpenQualifyingMenu += HandleOnOpenQualifyingMenu;
        GUIGlobalEventHandler.Instance().OnOnOpenMainUIBC += HandleOnOpenMainMenu;
        GUIGlobalEventHandler.Instance().OnOpenStoreMenu += HandleOnOpenStoreMenu;
        GUIGlobalEventHandler.Instance().OnAddActionPoint += HandleOnAddActionPoint;
        GUIGlobalEventHandler.Instance().OnActionPointConfirmDelegate += OnActionPointConfirm;
        GUIGlobalEventHandler.Instance().OnActionPointCancelDelegate += OnActionPointCancel;

        OnEnter_TeamMatch();
        OnEnter_Abyss();
        OnEnter_DungeonBoss();
        OnEnter_PVP();
        OnEnter_LocalPvp();
        OnEnter_Qualifying();
        OnEnter_DevilSquare();
        OnEnter_Mine();
        OnEnter_GoldenCastle();
        OnEnter_RoutineTasks();
        OnEnter_LotteryBox();
        OnEnter_SacredRuins();
        OnEnter_Tower();
        OnEnter_UnionBoss();
        OnEnter_WorldBoss();
        OnEnter_DailyTasks();
        OnEnter_BloodCastle();
        OnEnter_UnionFight();
        OnEnter_Escort();
        OnEnter_CrystalLand();
        // The tips' enter half; OnExit calls NotificationManager's Destroy.
        NotificationManager.Instance().Init();

        m_GamePolicy = _CreateGamePolicy(m_LevelConfig);
        m_GamePolicy.OnEnter();
        // The city's policy shows no battle screen: the city opens on the main screen, which the
        // level's script uncovers when it closes the loading screen.
        GUIHelper.OpenAndRefreshMainUI();

        // Back from a level the equipment is already in: the local player is spawned now
        // instead of on the equip-ready event.
        if (BagManager.Instance().equipReady)
        {
            HandleOnEquipReady();
        }
    }
}
