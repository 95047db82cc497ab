/*
 * Tracks red-dot and badge state for many game features and pushes it to the UI through
 * GUIGlobalEvent and GUIGlobalEventHandler calls. A lazily created singleton subscribes to server
 * and UI events in its constructor and in Init. It caches each feature's flags in fields and
 * recomputes them when a server reply, level-up, bag change or UI-open event arrives. Init sends
 * the first batch of requests whose replies fill those flags, and Update runs a periodic check at
 * most every ten seconds. Per-role acknowledgement state lives in PlayerPrefs, SetTotalTip folds
 * feature flags into one aggregate badge, and SetSwitchRole tears the instance down so the next
 * Instance call starts fresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using GCOperator;
using System.Linq;

public class NotificationManager
{
    /// <summary>
    /// Feature keys used two ways: their ToString names become PlayerPrefs key suffixes in SetData
    /// and GetData, and they key the _totalTipVisible dictionary; renaming a member changes the
    /// stored key, so saved acknowledgement state for it is no longer found.
    /// </summary>
    public enum EType
    {
        QualifyRank,
        QualifyReward,
        GuildShop,
        WorldBoss,
        Tower,
        EquipTemple,
        PrivateChat,
        DailyReward,
        DiamondInlay,
        SkillPoint,
        Pet,
        Abyss,
        Achievement,
        Maya,
        UnionApply,
        PetActiveOrEvol,
        EquipCopyCount,
        BloodCastleCount,
        DevilSquare,
        Astrology,
    }

    /// <summary>
    /// Seconds between DoSomeThing runs; it is also what each run adds to _totalTime, so it is the
    /// unit of the hourly counter.
    /// </summary>
    private const float _intervalUpdateTime = 10.0f;

    /// <summary>
    /// Realtime of the last periodic run; starting at 0, the first run happens as soon as more than
    /// ten seconds have passed since application start.
    /// </summary>
    float _nowTime;
    /// <summary>
    /// Set in the constructor to whether server time is before 21:00; DoSomeThing clears it once
    /// the clock passes 21:00 and nothing sets it true again for this instance.
    /// </summary>
    private bool isFrontRefreshTime = false;
    static NotificationManager m_instance;
    /// <summary>
    /// Seconds accumulated by periodic runs, reset to 0 whenever it reaches 3600.
    /// </summary>
    int _totalTime = 0;

    bool _rankTipVisible = false;
    bool _rewardTipVisible = false;
    /// <summary>
    /// RefreshRank stores the role creation time here and the realtime of that reply in
    /// _rmbRewardTime; DoSomeThing compares realtime elapsed since the reply against this value.
    /// </summary>
    uint _pickRewardLeftTime = 0;
    float _rmbRewardTime = 0.0f;
    /// <summary>
    /// Rank from the latest qualifying reply; CompleteRankTip saves it, so the rank tip reappears
    /// only when a later reply carries a different rank.
    /// </summary>
    uint _currentRank = 0;

    bool _unionStoreTipVisible = false;
    bool _unionQrySucceed = false;
    bool bUnionApply = false;
    /// <summary>
    /// Item type IDs of the guild shop concatenated in order, compared with the saved copy to
    /// detect changed stock.
    /// </summary>
    string _unionShopValue = string.Empty;

    bool _towerTipVisible = false;

    /// <summary>
    /// Temple room data supplied by the init-temple event; while null, RefreshEquipTempleTip does
    /// nothing.
    /// </summary>
    EquipTempleData[] m_equipTempleDatas;
    /// <summary>
    /// Index of the first temple room a bag item can improve, written through the out parameter in
    /// RefreshEquipTempleTip; 0 when no room qualifies.
    /// </summary>
    public int RoomIndexCanEquip;
    bool _equipTempleTipVisible = true;

    bool _chatUIVisible = false;
    bool _chatTipVisible = false;

    bool _dailyMissionReachLevelTip = false;
    bool _dailyMissionRankTip = false;
    /// <summary>
    /// Global event IDs announced but not yet picked; a non-empty list lights the daily-mission
    /// rank flag. Created on the first notification, so it is null until then.
    /// </summary>
    List<uint> _dailyMissionData;

    bool _gemMosaicTip = false;
    bool _signSysTip = false;
    /// <summary>
    /// Server timestamp of the next sign-in reset from the last sign reply; 0 turns off the
    /// periodic re-request in DoSomeThing.
    /// </summary>
    ulong _resetSignSysDataTime;
    /// <summary>
    /// _petPieceTipVisible is the raw result of the last rob data; _petPieceTempTipVisible is that
    /// result after the level and inlay gates in OnPetRobDataPlus, and is what the UI receives.
    /// </summary>
    bool _petPieceTipVisible = false;
    bool _petPieceTempTipVisible = false;

    bool _dailyMissionApTip = false;
    /// <summary>
    /// Time of the next action point grant; before any reply it is DateTime.MinValue, which
    /// GetActionPointEnable treats as already past, so any window containing the current time
    /// counts as open.
    /// </summary>
    DateTime _nextGetPointTime;

    bool _strengthTipVisible = false;
    /// <summary>
    /// Number of strengthen rewards reachable but unclaimed, sent to the daily-mission UI with the
    /// flag.
    /// </summary>
    int _strengthCountTip = 0;
    /// <summary>
    /// Claim bitmask for strengthen rewards: bit i set means configList[i] of the job's forging
    /// config is already received.
    /// </summary>
    uint _strengthInfo = 0;
    // the lowest level of the five weapon and armour slots, 0 while one is empty: the
    // strengthen rewards' condition, which DailyMissionUI reads
    public int strengthLevel = 0;

    bool _dailyMissionFightTip = false;
    bool _dailyMissionTowerTip = false;
    /// <summary>
    /// Last fight/tower reply, kept so SetTowerCompleteFloor can recompute the tower flag without a
    /// new request; null until the first reply.
    /// </summary>
    OperateOtherActionStruct _OperateOtherActionStruct = null;

    bool _abyssTipVisible = false;

    /// <summary>
    /// Per-feature flags folded into the aggregate badge; created on the first SetTotalTip call.
    /// </summary>
    Dictionary<EType, bool> _totalTipVisible;

    bool _achievementTipVisible = false;

    bool _TotalLoginTipVisible = false;
    int _TotalLoginTipNum = 0;

    bool m_bloodCastleVisible = false;
    bool m_devilSquareVisible = false;
    bool m_equipCopyCountVisible = false;
    bool _InviteFriendTipVisble = false;
    bool _EnoughTimeToGetApVisible = false;
    bool _SomebodySendMeApVisible = false;
    /// <summary>
    /// Gate for OnUnionManorInfo: while false, incoming manor replies are dropped until one arrives
    /// with isEnd set.
    /// </summary>
    public bool isManorRstEnd = true;

    bool m_unionManorFightCanPickAward = false;
    bool _VipTipVisible = false;

    /// <summary>
    /// Realtime at which the equip-cast reply arrived; EquipCastLeftTimeByProp subtracts the time
    /// elapsed since then.
    /// </summary>
    float _equipcastRemmberTime = 0;
    /// <summary>
    /// Value from goldCastSpecialEndTime, used as a count of seconds remaining at the moment of the
    /// reply.
    /// </summary>
    uint _equipcastEndTime = 0;
    bool _EquipCastVisible = false;
    float _equipCastLeftTimeByProp = 0;

    /// <summary>
    /// Slot order matters: IsBagItemBetterEquipTemple uses index j both to pick the slot here and
    /// to read data.arrEquip[j], so a room's arrEquip must follow this Head, Clothes, Weapon,
    /// Gloves, Shoes order.
    /// </summary>
    E_UI_ITEMS_EQUIP[] m_eEquipSlot = new E_UI_ITEMS_EQUIP[] { 
				E_UI_ITEMS_EQUIP.Head, 
				E_UI_ITEMS_EQUIP.Clothes, 
				E_UI_ITEMS_EQUIP.Weapon,
                E_UI_ITEMS_EQUIP.Gloves,
                E_UI_ITEMS_EQUIP.Shoes};

    bool _GoldTreeEntranceVisible = false;
    bool _GoldTreeTipVisible = false;


    /// <summary>
    /// Subscribes the handlers that live until SetSwitchRole removes them, records the shop-refresh
    /// state and starts the activity config download; the handlers registered in Init are separate
    /// and are removed by Destroy.
    /// </summary>
    public NotificationManager()
    {
        // Captured once here so DoSomeThing can notice the moment server time crosses 21:00.
        isFrontRefreshTime = CheckShopUpdate();

        GUIGlobalEvent.Instance().OnInitEquipTempleNotification += new GUIGlobalEvent.InitEquipTempleNotificationDelegate(HandleInitEquipTempleNotification);
        GlobalEvent.Instance().OnNotifyChangeInBag += new GlobalEvent.NotifyChangeInBagHandler(HandlerChangeInBag);
        GUIGlobalEvent.Instance().OnRefreshEquipTepmpleNotification += new GUIGlobalEvent.RefreshEquipTempleNotificationDelegate(RefreshEquipTempleTip); 

        // 抢红包消息回调
        GlobalEvent.Instance().OnPickGlobalRewardRst += new GlobalEvent.PickGlobalRewardRstHandler(OnPickGlobalRewardRst);

        // 全局事件通知
        GlobalEvent.Instance().OnGlobalEventNtf += new GlobalEvent.GlobalEventNtfHandler(OnGlobalEventNtf);

        // 装备嵌孔红点提示
        GUIGlobalEvent.Instance().OnBetterGemToEmbed += new GUIGlobalEvent.BetterGemToEmbedHandler(SetGemMosaicTip);

        // 强化奖励
        GlobalEvent.Instance().OnStrengthRewardBasicInfoDelegate += OnStrengthRewardBasicInfo;
        GlobalEvent.Instance().OnNotifyEquipLevelUp += OnNotifyEquipLevelUp;
        GlobalEvent.Instance().OnStrengthRewardDelegate += OnStrengthRewardRst;

        GlobalEvent.Instance().OnNotifyHasAchievementReward += OnNotifyHasAchievementReward;

        GlobalEvent.Instance().OnGetActionPointUpdateTimePlus += OnActionPointUpdateTime;

        GlobalEvent.Instance().OnGetDailyTaskListRes += GetDailyTaskList;

        GUIGlobalEventHandler.Instance().OnRequestReturnRoleUIDelegate += SetSwitchRole;

        //可以挑战的关卡数量;
        GlobalEvent.Instance().OnOperateOtherActionResDelegate += OnFightAndTowerInfo;
        GlobalEvent.Instance().OnTowerCompleteFloorDelegate += SetTowerCompleteFloor;

        // 累计登陆礼包
        GlobalEvent.Instance().OnTotalLoginGiftInfoDelegate += OnTotalLoginInfo;

        GlobalEvent.Instance().OnBloodCastleInfoRst += BloodCastleInfoRst;
        GlobalEvent.Instance().OnDevilSquareInfoRst += DevilSquareInfoRst;
        GlobalEvent.Instance().OnUnionManorInfo += OnUnionManorInfo;

        GlobalEvent.Instance().OnMobileVipInfoDelegate += OnMobileVipInfo;

        //装备进阶时间
        GlobalEvent.Instance().OnGoldHallLeftTimesDelegate += EquipCastManager_OnGoldHallEquipCastEndTimeDelegate;

        GlobalEvent.Instance().OnGoldTreeBasicInfoDelegate += OnSetGoldTreeOpen;

        // Starts the download coroutine; returns at once when no address is configured.
        DownloadActivityCfg();
    }

    /// <summary>
    /// Creates the manager on first call and reuses it after; SetSwitchRole sets m_instance back to
    /// null, so the next call builds a new instance with fresh state and new subscriptions.
    /// </summary>
    public static NotificationManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new NotificationManager();
        }

        return m_instance;
    }

    /// <summary>
    /// Key is the role ID followed by the EType name, e.g. role 1001 with GuildShop gives
    /// "1001GuildShop", so each role on the device keeps its own values; Save writes the value to
    /// disk at once.
    /// </summary>
    void SetData(EType type,string value)
    {
        string hero = MyPlayerInfo.Instance().RoleID.ToString();
        string key = hero + type.ToString();

        if (PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.DeleteKey(key);
        }

        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }
    
    /// <summary>
    /// Returns string.Empty when the key is absent; callers treat empty as "nothing acknowledged
    /// yet".
    /// </summary>
    string GetData(EType type)
    {
        string hero = MyPlayerInfo.Instance().RoleID.ToString();
        string key = hero + type.ToString();

        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key);
        }

        return string.Empty;
    }
    
    /// <summary>
    /// Subscribes the handlers that Destroy later removes, then sends the initial requests; the
    /// subscriptions come first so the replies to SendMsg are caught. C# events accept duplicate
    /// handlers, so each extra call adds another subscription.
    /// </summary>
    public void Init()
    {
        GlobalEvent.Instance().OnQualifyingBaseInfoRst += RefreshRank;
        GlobalEvent.Instance().OnUnionApplyListRst += HandleOnUnionApplyListRst;
        GlobalEvent.Instance().OnSelfUnionInfoHandler += HandleOnSelfUnionInfoHandler;
        GlobalEvent.Instance().OnUnionShopInfo += HandleOnUnionShopInfo;
        GUIGlobalEventHandler.Instance().OnOnOpenMainUIBC += MainUIOpen;
        GUIGlobalEventHandler.Instance().OnEnterMainCityNotice += EnterMainCityNotice;
        GUIGlobalEventHandler.Instance().OnOpenActivityUI += ActivityUIOpen;
        GUIGlobalEventHandler.Instance().OpenStrengthUI += StrengthUIOpen;

        GUIGlobalEventHandler.Instance().OnOpenCommonUI += CommonUIUIOpen;
        GUIGlobalEventHandler.Instance().OpenPetUI += PetUIOpen;

        GUIGlobalEventHandler.Instance().OnChatViewVisible += OnChatViewVisible;
        GUIGlobalEventHandler.Instance().OnChatUIOpen += OnChatUIOpen;
        GUIGlobalEventHandler.Instance().OpenDailyMissionUI += OnDailyMissionUIOpen;

        GlobalEvent.Instance().OnLocalTowerInfoRes += OnLocalTowerInfoRes;
        GamePlayEvent.Instance().OnLevelUp += OnLevelUp;
        GlobalEvent.Instance().OnReceiveChatData += OnReceiveChatData;
        GlobalEvent.Instance().OnSignDailySysInfoDelegate += OnSignDailySysInfo;
        GlobalEvent.Instance().OnRewardToReachLevelDelegate += OnRewardToReachLevelDelegate;
        GUIGlobalEvent.Instance().OnSkillPointTip += OnSkillPointTip;
        // Assigned with = rather than +=, so this replaces whatever rob callback PetManager held;
        // Destroy sets it back to null.
        PetManager.Instance().OnPetRobDataForTipDelegate = OnPetRobData;

        GlobalEvent.Instance().OnNoticeCliDailyTaskCompleteRst += NotificationManager_OnNoticeCliDailyTaskCompleteRst;
        GUIGlobalEvent.Instance().OnGameInviteReqDelegate += OnGameInviteReqList;
        GlobalEvent.Instance().OnGetFriendRecvAPInfoDelegate += TencentFriendManager_OnGetFriendRecvAPInfoDelegate;
        GlobalEvent.Instance().OnGCGetFriendListRstDelegate += TencentFriendManager_OnGCGetFriendListRstDelegate;

        // Fires the initial requests whose replies feed the handlers subscribed above and in the
        // constructor.
        SendMsg();
    }

    /// <summary>
    /// Removes the Init subscriptions and clears the three PetManager tip callbacks; SetSwitchRole
    /// calls it as part of the role-switch teardown.
    /// </summary>
    public void Destroy()
    {
        GlobalEvent.Instance().OnQualifyingBaseInfoRst -= RefreshRank;
        GlobalEvent.Instance().OnSelfUnionInfoHandler -= HandleOnSelfUnionInfoHandler;
        GlobalEvent.Instance().OnUnionShopInfo -= HandleOnUnionShopInfo;
        GUIGlobalEventHandler.Instance().OnOnOpenMainUIBC -= MainUIOpen;
        GUIGlobalEventHandler.Instance().OnEnterMainCityNotice -= EnterMainCityNotice;
        GUIGlobalEventHandler.Instance().OnOpenActivityUI -= ActivityUIOpen;
        GUIGlobalEventHandler.Instance().OpenStrengthUI -= StrengthUIOpen;
        GUIGlobalEventHandler.Instance().OnOpenCommonUI -= CommonUIUIOpen;
        GUIGlobalEventHandler.Instance().OpenPetUI -= PetUIOpen;
        GUIGlobalEventHandler.Instance().OnChatViewVisible -= OnChatViewVisible;
        GUIGlobalEventHandler.Instance().OnChatUIOpen -= OnChatUIOpen;
        GUIGlobalEventHandler.Instance().OpenDailyMissionUI -= OnDailyMissionUIOpen;

        GlobalEvent.Instance().OnLocalTowerInfoRes -= OnLocalTowerInfoRes;
        GamePlayEvent.Instance().OnLevelUp -= OnLevelUp;
        GlobalEvent.Instance().OnReceiveChatData -= OnReceiveChatData;
        GlobalEvent.Instance().OnSignDailySysInfoDelegate -= OnSignDailySysInfo;
        GlobalEvent.Instance().OnRewardToReachLevelDelegate -= OnRewardToReachLevelDelegate;
        GUIGlobalEvent.Instance().OnSkillPointTip -= OnSkillPointTip;
        PetManager.Instance().OnPetRobDataForTipDelegate = null;
        PetManager.Instance().OnPetSoulDataForTipDelegate = null;
        PetManager.Instance().OnPetBattleForTipDelegate = null;
        GlobalEvent.Instance().OnNoticeCliDailyTaskCompleteRst -= NotificationManager_OnNoticeCliDailyTaskCompleteRst;
        GUIGlobalEvent.Instance().OnGameInviteReqDelegate -= OnGameInviteReqList;
        GlobalEvent.Instance().OnGetFriendRecvAPInfoDelegate -= TencentFriendManager_OnGetFriendRecvAPInfoDelegate;
        GlobalEvent.Instance().OnGCGetFriendListRstDelegate -= TencentFriendManager_OnGCGetFriendListRstDelegate;
    }

    /// <summary>
    /// Called when the player views a feature, to clear its tip and persist the acknowledgement
    /// where the feature keeps one; types without a case, such as WorldBoss or Tower, are ignored.
    /// </summary>
    public void CompleteTip(EType type)
    {
        switch (type)
        {
            case EType.QualifyRank:
                CompleteRankTip();
                break;
            case EType.QualifyReward:
                CompleteRewardTip();
                break;
            case EType.GuildShop:
                CompleteUnionTip();
                break;
            case EType.EquipTemple:
                CompleteTempleTip();
                break;
            case EType.PrivateChat:
                CompleteChatTip();
                break;
            case EType.Abyss:
                CompleteAbyssTip();
                break;
        }
    }

    // 发送一些需要连接的信息获取消息
    void SendMsg()
    {
        // Requests behind a feature gate go out only when the hero's level reaches the open level
        // read from WorldParConfigManager; the rest are sent regardless of level.
        MyPlayerInfo hero = MyPlayerInfo.Instance();

        // 请求竞技场信息
        uint qualifyingOpenLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_QUALIFY_OPEN_LEVEL).parValue;
        if(hero.Level >= qualifyingOpenLevel)
        {
            CGMobileQualifyingBaseInfoReq req = new CGMobileQualifyingBaseInfoReq();
            // Sent non-blocking, unlike the other SendMsg calls here, which use the default.
            NetworkProxy.SendMsg(req, isNonBlock: true);
        }

        uint unionOpenLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_UNION_OPEN_LEVEL).parValue;
        if (hero.Level >= unionOpenLevel)
        {
        }

        // 请求世界boss信息
        uint worldBossShowLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_WORLDBOSS_OPEN_LEVEL).parValue;
        if (hero.Level >= worldBossShowLevel)
        {
            NetworkProxy.SendWorldBossListReq();
        }

        // 请求通天塔
        uint towerOpenLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_TOWER_OPEN_LEVEL).parValue;
        if (hero.Level >= towerOpenLevel)
        {
            NetworkProxy.SendGetTowerInfoReq();
        }

        // 请求全局事件
        NetworkProxy.SendQueryGlobalEventReq();

        // 请求签到
        NetworkProxy.SendSignDailySysInfoReq();

        // 请求到达等级
        NetworkProxy.SendGetRewardToReachLevelInfo();

        // 请求宠物信息
        CGMobilePetInfoReq petReq = new CGMobilePetInfoReq();
        NetworkProxy.SendMsg(petReq);

        // 获取下一次领取AP的时间信息
        CGGetAddSixtyActionPointTime req4 = new CGGetAddSixtyActionPointTime();
        NetworkProxy.SendMsg(req4);

        NetworkProxy.SendCGOperateOtherActionReq();

        NetworkProxy.SendCGGetLoginSevenGiftStatusReq();

        TencentFriendManager.Instance();

        NetworkProxy.SendCGGetFriendListReq();

        //发送装备鉴定高级箱子请求
        uint equipCastOpenLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_EQUIPCAST_OPEN_LEVEL).parValue;
        if (hero.Level >= equipCastOpenLevel)
        {
            NetworkProxy.SendCGMobileGoldenHallBoxBaseInfoReq();
        }

        NetworkProxy.SendCGMobileGetGoldTreeInfoReq();

        if (KoreaSdkManager.Instance != null)
            KoreaSdkManager.Instance.FetchUnConsumeData();

        RoleTitleManager.Instance().CheckNotice();

        NetworkProxy.SendCGMobileRoleTitleListReq();
    }

    // 周期更新
    public void Update()
    {
        // Uses realtimeSinceStartup, which keeps advancing when Time.timeScale is 0, so the
        // ten-second cadence holds even while the game is paused.
        if (Time.realtimeSinceStartup - _nowTime > _intervalUpdateTime)
        {
            _nowTime = Time.realtimeSinceStartup;
            DoSomeThing();
        }
    }

    // 一些间隔周期内要做的事情,10秒每次
    void DoSomeThing()
    {
        // True only on the first run after server time passes 21:00, since the flag is then
        // cleared; the body then does nothing further for this instance.
        if (isFrontRefreshTime && !CheckShopUpdate()) // 解除了封印
        {
			MyPlayerInfo hero  = MyPlayerInfo.Instance();
			
			uint unionOpenLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_UNION_OPEN_LEVEL).parValue;
			if(hero.Level >= unionOpenLevel)
			{
			}
			
            isFrontRefreshTime = false;
        }

        if (Time.realtimeSinceStartup - _rmbRewardTime > _pickRewardLeftTime)
        {
			MyPlayerInfo hero  = MyPlayerInfo.Instance();
			
			uint qualifyingOpenLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_QUALIFY_OPEN_LEVEL).parValue;
			if(hero.Level >= qualifyingOpenLevel)
			{
			}	
        }

        // Once server time reaches the reset time, the request is sent on every ten-second run
        // until the reply moves _resetSignSysDataTime to the next reset.
        if (_resetSignSysDataTime > 0)
        {
            DateTime now    = MComm.CommIns.GetSrvTime();
            DateTime reset  = GUIHelper.ConvertClientTime_GMT(_resetSignSysDataTime);
            if (now >= reset)
            {
                NetworkProxy.SendSignDailySysInfoReq();
            }
        }
        
        // 刷新体力的倒计时
        RefreshDailyMissionActionPoint();

        // Example: after 360 runs of 10 seconds the total reaches 3600, so the rank request goes
        // out roughly once per hour of periodic runs.
        _totalTime += (int)_intervalUpdateTime;
        if (_totalTime >= 3600)
        {
            _totalTime = 0;

            // 请求竞技场排名
            NetworkProxy.SendFightingSelfRankReq();
        }
    }

    /// <summary>
    /// Compares only the time of day of server time with 75600 seconds, i.e. 21:00:00: 20:30 gives
    /// true and 21:10 gives false, and the value turns true again after midnight.
    /// </summary>
    bool CheckShopUpdate()
    {
        // 商店21点刷新
        DateTime time = MComm.CommIns.GetSrvTime();
        TimeSpan nowTime = new TimeSpan(time.Hour, time.Minute, time.Second);
        TimeSpan shopTime = TimeSpan.FromSeconds(75600);
        if (nowTime < shopTime)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Re-pushes every cached flag to the newly shown main UI and asks other managers to refresh
    /// theirs, so the display reflects state gathered while the UI was closed.
    /// </summary>
    void MainUIOpen()
    {
        SetEquipCopyCount(); 

        RefreshRankUI();
        RefreshTowerUI();
        RefreshDailyMissionUI();
        RefreshSignSysTip();
        RefreshSkillPointTip();
        RefreshStrengthRewardTip();
        RefreshAchievementTip();
        RefreshPetActiveOrEvolutionTipReq();

        RefreshTotalLoginTip();

        RefresInviteFriendsTip();
        RefreshEquipTempleTip();
        RefreshVipTip();
        RefreshGoldTreeVisibel();
        GameStateCity.Instance().RefreshDailyTasksTips();
        RefreshActivityUIRedTip();

        RefreshCarnivalBtn();

        OpenActivityManager.Instance().RefreshActivityMainUIRedPoint();
        GUIGlobalEventHandler.Instance().RequestupDateOnlieneState();

        BuyLimitManager.Instance().CheckAndDelayOpenButLimitUI();
    }

    /// <summary>
    /// Shows or hides each of the two carnival buttons and their red points from CarnivalManager
    /// state.
    /// </summary>
    void RefreshCarnivalBtn()
    {
        GUIGlobalEvent.Instance().ShowCarnivalBtnInMainUI(CarnivalManager.Instance().activeMainUIBtn, CarnivalSetType.CarnivalSetType_1);
        GUIGlobalEvent.Instance().CarnivalRedPoint(CarnivalManager.Instance().hasRedPoint(CarnivalSetType.CarnivalSetType_1), CarnivalSetType.CarnivalSetType_1);
        GUIGlobalEvent.Instance().ShowCarnivalBtnInMainUI(CarnivalManager.Instance().activeMainUIBtn2, CarnivalSetType.CarnivalSetType_2);
        GUIGlobalEvent.Instance().CarnivalRedPoint(CarnivalManager.Instance().hasRedPoint(CarnivalSetType.CarnivalSetType_2), CarnivalSetType.CarnivalSetType_2);
    }

    /// <summary>
    /// Refreshes only the tips shown on the activity screen: equip copy count, rank, tower, and the
    /// cached blood castle and devil square flags.
    /// </summary>
    void ActivityUIOpen()
    {
        SetEquipCopyCount();
        RefreshRankUI();
        RefreshTowerUI();
        RefreshActivityUIRedTip();
    }

    void OnChatUIOpen()
    {
        RefreshChatUI();
    }

    /// <summary>
    /// Refreshes the tips shown on the common UI: temple, gem inlay, pet, Maya, achievement and
    /// astrology, plus a dragon soul chip refresh request.
    /// </summary>
    void CommonUIUIOpen()
    {
        GUIGlobalEventHandler.Instance().RequestRefreshDragonSoulChip();
        RefreshEquipTempleTip();
        RefreshGemMosaicUI();
        RefreshPetTip();

        // 发送玛雅币红点消息
        SetMayaRedTip();

        // 请求成就红点信息
        RefreshAchievementTip();
        RefreshAstrolgyRedTip();
    }

    void StrengthUIOpen()
    {
        RefreshGemMosaicUI();
    }

    void PetUIOpen()
    {
        RefreshPetTip();
    }

    void OnDailyMissionUIOpen()
    {
        RefreshDailyMissionActionPoint();
        RefreshStrengthRewardTip();
    }

    /// <summary>
    /// Clears the hero's rage value whenever the main city is entered.
    /// </summary>
    public void EnterMainCityNotice()
    {
        MyPlayerInfo.Instance().m_Rage = 0;
    }

    /// <summary>
    /// The rank tip shows when the stored acknowledged rank differs from the new one; with nothing
    /// stored it stays hidden. The reward tip needs nextPickTime over 86400 and a passed new-player
    /// check: now 1000000, 3600 seconds to 21:00 and last pick 900000 give 103600, which qualifies.
    /// </summary>
    void RefreshRank(int rst, QualifyingData QualifyingInfo, uint createRoleTime)
    {
        _currentRank = QualifyingInfo.currentRank;
        string data = Instance().GetData(EType.QualifyRank);
        if (data == string.Empty)
        {
            _rankTipVisible = false;
        }
        else
        {
            // uint.Parse throws if the stored text is not a plain unsigned number.
            _rankTipVisible = _currentRank != uint.Parse(data);
        }

        uint uiNowTime = (uint)(DateTime.Now - GameInfo.TIME_START).TotalSeconds;
        // Unsigned arithmetic: now plus seconds to the next 21:00 deadline, minus the last pick
        // time.
        uint nextPickTime = uiNowTime + getPickRewardLeftTime() - QualifyingInfo.lastDailyRewardPickTime;
        bool canPickReward = checkNewPlayerCanPickReward((int)createRoleTime);
        _rewardTipVisible = nextPickTime > 86400 && canPickReward;
        _pickRewardLeftTime = createRoleTime;
        _rmbRewardTime = Time.realtimeSinceStartup;
        RefreshRankUI();
    }

    /// <summary>
    /// Seconds from local now to today's 21:00, wrapping to tomorrow's when already past: at 22:00
    /// leftSeconds is -3600, which becomes 82800.
    /// </summary>
    public uint getPickRewardLeftTime()
    {
        DateTime localTime = System.TimeZone.CurrentTimeZone.ToLocalTime(System.DateTime.Now);
        DateTime deadTime = new System.DateTime(localTime.Year, localTime.Month, localTime.Day, 21, 0, 0);
        int leftSeconds = (int)(deadTime - localTime).TotalSeconds;
        // A negative difference means 21:00 has passed today, so one day is added to target
        // tomorrow's deadline.
        if (leftSeconds < 0)
        {
            leftSeconds = 86400 + leftSeconds;
        }
        return (uint)leftSeconds;
    }

    /// <summary>
    /// Returns true only once a 21:00 boundary lies between role creation and now. Created at 20:00
    /// today: false at 20:30, true at 21:05. Created at 21:30 today: false until after tomorrow's
    /// 21:00. Created before yesterday's 21:00: true.
    /// </summary>
    public bool checkNewPlayerCanPickReward(int createTime)
    {
        DateTime localTime = System.TimeZone.CurrentTimeZone.ToLocalTime(System.DateTime.Now);
        DateTime deadTime = new System.DateTime(localTime.Year, localTime.Month, localTime.Day, 21, 0, 0);
        int createDeadTime = (int)(deadTime - GameInfo.TIME_START).TotalSeconds;
        int useTime = createDeadTime - createTime;

        // Role created before today's 21:00; the checks below split creation before yesterday's
        // 21:00 from creation inside the last deadline window.
        if (useTime > 0)
        {
            int createBeforeDead = createDeadTime - 86400;
            useTime = createBeforeDead - createTime;
            if (useTime >= 0)
            {
                return true;
            }
            else
            {
                int beDeadTime = (int)(deadTime - localTime).TotalSeconds;

                if (beDeadTime >= 0)
                    return false;
                else
                    return true;
            }
        }
        else
        {
            // Role created at or after today's 21:00: allowed only once now is past tomorrow's
            // 21:00.
            int createAfterDead = createDeadTime + 86400;
            int useDeadTime = (int)(localTime - GameInfo.TIME_START).TotalSeconds;
            if (createAfterDead - useDeadTime >= 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    void RefreshRankUI()
    {
        GUIGlobalEvent.Instance().SetRankTip(EType.QualifyRank, _rankTipVisible, _rewardTipVisible);
    }

    /// <summary>
    /// Hides the rank tip and saves the current rank, so the next qualifying reply with the same
    /// rank keeps it hidden.
    /// </summary>
    void CompleteRankTip()
    {
        _rankTipVisible = false;
        GUIGlobalEvent.Instance().SetRankTip(EType.QualifyRank, _rankTipVisible, _rewardTipVisible);
        SetData(EType.QualifyRank, _currentRank.ToString());
    }

    /// <summary>
    /// Hides the reward tip for now only; nothing is saved, so the next RefreshRank recomputes it
    /// from the reply.
    /// </summary>
    void CompleteRewardTip()
    {
        _rewardTipVisible = false;
        GUIGlobalEvent.Instance().SetRankTip(EType.QualifyRank, _rankTipVisible, _rewardTipVisible);
    }

    /// <summary>
    /// On a successful self-union query, requests the shop of that union, whose reply goes to
    /// HandleOnUnionShopInfo; not being in a union and error results send nothing.
    /// </summary>
    void HandleOnSelfUnionInfoHandler(Int32 selfUnionQryRst, MobileUnionDetailInfo selfUnionInfo, MobileUnionMemberDetailInfo selfMemberInfo,uint uiBidManorID)
    {
        EMobileUnionRst unionRst = (EMobileUnionRst)selfUnionQryRst;
        switch (unionRst)
        {
            case EMobileUnionRst.EMobileUnionQrySucceed:
                {
                    CGMobileUnionShopInfoReq req = new CGMobileUnionShopInfoReq();
                    req.unionID = selfUnionInfo.simpleInfo.unionID;
                    NetworkProxy.SendMsg(req);
                }
                break;
            case EMobileUnionRst.EMobileUnionQryNotInUnion:
                {
                    // 不做处理
                }
                break;
            default:
                {
                    // 错误情况，不做处理
                }
                break;
        }
    }

    /// <summary>
    /// Builds the stock string from item type IDs, e.g. 101 and 205 give "101205". The tip shows
    /// when no value is saved, when the shop is empty, or when the string differs from the saved
    /// one; failed queries leave all state unchanged.
    /// </summary>
    void HandleOnUnionShopInfo(Int32 shopQryRst, uint unionID, MobileUnionShopInfo shopInfo)
    {
        EMobileUnionRst unionRst = (EMobileUnionRst)shopQryRst;
        switch (unionRst)
        {
            case EMobileUnionRst.EMobileUnionShopQrySucceed:
                _unionQrySucceed = true;
                _unionShopValue = String.Empty;
                // The string is rebuilt from empty on each successful reply, so it reflects only
                // the latest stock.
                for (int i = 0; i < shopInfo.unionShopItems.Length; ++i)
                {
                    _unionShopValue += shopInfo.unionShopItems[i].itemTypeID.ToString();
                }
                // Saved by CompleteUnionTip; empty until the player has viewed the shop once for
                // this role.
                string data = GetData(EType.GuildShop);
                if (data == string.Empty)
                {
                    _unionStoreTipVisible = true;
                }
                else
                {
                    if (_unionShopValue == string.Empty)
                    {
                        _unionStoreTipVisible = true;
                    }
                    else
                    {
                        _unionStoreTipVisible = _unionShopValue != data;
                    }
                }
                // 如果是领取过了，那么还需要刷新那个标记
                RefreshUnionTip();
                SetTotalTip(NotificationManager.EType.GuildShop, _unionStoreTipVisible);
                break;
            default:
                {
                }
                break;
        }
    }

    /// <summary>
    /// Pushes the shop tip only after at least one successful shop query, so the UI is never fed
    /// the default before data arrives.
    /// </summary>
    public void RefreshUnionTip()
    {
        if (_unionQrySucceed)
        {
            SetUnionTip();
        }
    }

    /// <summary>
    /// Ignored before a successful query; otherwise hides the tip and saves the current stock
    /// string, so the same stock will not reshow it.
    /// </summary>
    void CompleteUnionTip()
    {
        if (!_unionQrySucceed)
        {
            return;
        }

        _unionStoreTipVisible = false;
        SetData(EType.GuildShop, _unionShopValue);
        SetUnionTip();
    }

    public bool HasUnionApply
    {
        get { return bUnionApply; }
        set { bUnionApply = value; }
    }

    /// <summary>
    /// Only a union commander or vice commander asks for the apply list; other members never
    /// trigger the request.
    /// </summary>
    void UnionApplyList()
    {
        if (UnionManager.Instance().isUnionCDR() || UnionManager.Instance().isUnionVICE())
        {
            GUIGlobalEventHandler.Instance().RequestUnionApplyList();
        }
        else
            return;
    }

    /// <summary>
    /// After a successful fetch, the flag is true when any entry is non-null with a non-zero
    /// applyRequestID; a null list counts as true and any failure as false.
    /// </summary>
    void HandleOnUnionApplyListRst(Int32 applyListGetRst, uint startIndex, MobileUnionApplyInfo[] applyList, uint validEleNum)
    {
        EMobileUnionRst unionRst = (EMobileUnionRst)applyListGetRst;
        switch (unionRst)
        {
            case EMobileUnionRst.EMobileUnionGetApplyListSucceed:
                {
                    // A list that is present but empty or has only blank entries leaves the flag
                    // false.
                    if (applyList != null)
                    {
                        bUnionApply = false;
                        for (int i = 0; i < applyList.Length; ++i)
                        {
                            if (applyList[i] != null && applyList[i].applyRequestID != 0)
                            {
                                bUnionApply = true;
                                break;
                            }
                        }
                    }
                    else
                        bUnionApply = true;
                }
                break;
            default:
                {
                    // 错误情况，不做处理
                    bUnionApply = false;
                }
                break;
        }

        SetUnionTip();
        // Stored in the aggregate dictionary, but RefreshTotalTip skips UnionApply, so it does not
        // light the aggregate badge.
        Instance().SetTotalTip(EType.UnionApply, bUnionApply);
    }

    void SetUnionTip()
    {
        GUIGlobalEvent.Instance().SetUnionShopTip(_unionStoreTipVisible);
    }

    /// <summary>
    /// Stores the tower info for other readers, then decides the tower reward tip. Floors 1 to 100
    /// show the tip only when the last floor's daily coin base is above 0 and diffTime is negative;
    /// floor 0 hides it; above 100 the flag is left as it was.
    /// </summary>
    void OnLocalTowerInfoRes(ref LocalTowerInfo info)
    {
        TowerInfo.Instance().LocalTowerInfo = info;

        // Floors outside 1 to 100 skip the reward computation entirely.
        if (info.uiPVEFloor != 0 && info.uiPVEFloor <= 100)
        {
            int value = 0;
            if (info.uiLastPVEFloor != 0)
            {
                TowerFloorConfig config = TowerConfig.Instance().GetFloorConfig((int)info.uiLastPVEFloor);
                value = (int)config.DailyRewardCoinBase;
            }

            // A result of 0 or more zeroes the value, so the tip needs a negative diffTime from
            // the reward update time.
            int diffTime = (int)Helper.EndTimeToTimeSpanSeconds(info.uiPVERewardUpdateTime);
            if (diffTime >= 0)
            {
                value = 0;
            }

            _towerTipVisible = value > 0;
        }
        else if (info.uiPVEFloor == 0)
        {
            // No tower progress at all, so there is nothing to collect.
            _towerTipVisible = false;
        }

        RefreshTowerUI();
    }

    void RefreshTowerUI()
    {
        GUIGlobalEvent.Instance().SetTowerRewardTip(EType.Tower, _towerTipVisible);
    }

    /// <summary>
    /// Refreshes level-gated tips after a level-up; everything after the Maya open-level check runs
    /// only from that level on.
    /// </summary>
    void OnLevelUp(uint uiActorID, uint uiLevel)
    {
        RefreshGemMosaicUI();
        RefreshSkillPointTip();
        RefreshAbyssTip();
        OnPetRobDataPlus();
        NetworkProxy.SendCGGetLoginSevenGiftStatusReq();

        MyPlayerInfo hero = MyPlayerInfo.Instance();
        uint openLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_MAYA_MONSTER_OPEN_LEVEL).parValue;
        // Below the Maya open level the remaining requests and refreshes are skipped, including
        // the reach-level and equip-cast requests.
        if (hero.Level < openLevel)
        {
            return;
        }

        SetMayaRedTip();

        NetworkProxy.SendGetRewardToReachLevelInfo();
        AstrologyManager.Instance().checkEquipLimit();
        RefreshAstrolgyRedTip();

        //发送装备鉴定高级箱子请求
        uint equipCastOpenLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_EQUIPCAST_OPEN_LEVEL).parValue;
        if (hero.Level >= equipCastOpenLevel)
        {
            NetworkProxy.SendCGMobileGoldenHallBoxBaseInfoReq();
        }

        OpenActivityManager.Instance().SendGetOperationActionTaskInfoReq(null);

    }

    void CompleteTempleTip()
    {
    }

    /// <summary>
    /// Keeps one flag per ten-level bucket as "bucket;true|false", where the bucket is level
    /// rounded down to ten: level 47 gives "40;true". The same bucket returns the saved flag; a new
    /// bucket resets it to true; a stored value without exactly two parts returns false.
    /// </summary>
    bool JudgeTempleTip(int level)
    {
        string data = Instance().GetData(EType.EquipTemple);
        if (data == string.Empty)
        {
            // 首先第一次玩，根本不会有任何数据，所以第一次返回true
            level = level - (level % 10);
            data = level.ToString() + ";true";
            SetData(EType.EquipTemple, data);
            return true;
        }
        else
        {
            string[] temple = data.Split(';');
            // int.Parse throws if the stored bucket part is not a number.
            if (temple.Length == 2)
            {
                int l = int.Parse(temple[0]);
                level = level - (level % 10);
                // The level was already rounded down above, so 41 and 49 both compare as 40.
                if (level == l)
                {
                    // 如果是同样的等级，返回原来的数据
                    if (temple[1] == "true")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // 如果是新的数据，那么返回true
                    data = level.ToString() + ";true";
                    SetData(EType.EquipTemple, data);
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
    }

    void HandleInitEquipTempleNotification(EquipTempleData[] datas)
    {
        m_equipTempleDatas = datas;
    }

    //监听背包物品消息
    private void HandlerChangeInBag(UIItem uItem)
    {
        // Any bag change can make a temple room improvable or change pet activation/evolution, so
        // both are rechecked.
        RefreshEquipTempleTip();
        RefreshPetActiveOrEvolutionTipReq();
    }

    /// <summary>
    /// Scans rooms in order and, inside each, slots in m_eEquipSlot order, stopping at the first
    /// hit and reporting that room's index. A filled slot needs a matching bag item of higher level
    /// than the placed one; an empty slot, or a room without arrEquip, needs any matching item.
    /// Returns false with roomIndex 0 when nothing qualifies.
    /// </summary>
    public bool IsBagItemBetterEquipTemple(EquipTempleData[] datas, out int roomIndex)
    {
        roomIndex = 0;
        for (int i = 0; i < datas.Length; i++)
        {
            EquipTempleData data = datas[i];
            for (int j = 0; j < m_eEquipSlot.Length; j++)
            {
                // Null when the hero is below the room's open level or the bag is missing;
                // otherwise a possibly empty array.
                UIItem[] uiItem = MatchEquip(m_eEquipSlot[j], data);

                // arrEquip[j] must line up with m_eEquipSlot[j], since both use the same index.
                if (data.arrEquip != null && data.arrEquip[j] != null)
                {
                    if (uiItem != null)
                    {
                        bool better = uiItem.ToList().Exists(x => x.Level > data.arrEquip[j].Level);
                        if (better)
                        {
                            roomIndex = i;
                            return better;
                        }
                    }

                }
                else
                {
                    // Length is checked here because an empty array means no candidate for the
                    // empty slot.
                    if (uiItem != null && uiItem.Length > 0)
                    {
                        roomIndex = i;
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Filters bag cells to items for the hero's class whose config level limit equals the room's
    /// equip limit level, in the given slot, at level 5 or more, and with quality 3 or 4.
    /// </summary>
    UIItem[] MatchEquip(E_UI_ITEMS_EQUIP equipSlot, EquipTempleData data)
    {
        if (MyPlayerInfo.Instance().Level < data.open_level)
            return null;

        UIItem[] asUIItem = BagManager.Instance().bagCells;
        if (asUIItem == null)
        {
            return null;
        }

        // Null cells and cells without a config are excluded before any of their fields are read.
        IEnumerable<UIItem> result = asUIItem.Where(uiItem => uiItem != null && uiItem.Cfg != null && uiItem.IsMyClass() && uiItem.Cfg.level_limit == data.equip_limit_level && uiItem.EquipSlot == equipSlot && uiItem.Level >= 5 &&  (uiItem.Cfg.quality == 3 || uiItem.Cfg.quality == 4));
        return result.ToArray();
    }

    /// <summary>
    /// Does nothing until temple data has arrived or while in a newbie level, leaving both the tip
    /// and RoomIndexCanEquip unchanged.
    /// </summary>
    void RefreshEquipTempleTip()
    {
        if (m_equipTempleDatas == null)
        {
            return;
        }

        if (GameInfo.Instance().LevelType == ELevelType.Newbie)
        {
            return;
        }

        // Writes RoomIndexCanEquip through the out parameter, so the public field always matches
        // the latest result.
        bool visible = IsBagItemBetterEquipTemple(m_equipTempleDatas, out RoomIndexCanEquip);
        SetTotalTip(EType.EquipTemple, visible);
        GUIGlobalEvent.Instance().SetRedPointTip(visible, CommonUI.EButtonType.Temple);
    }

    public bool chatTipVisible
    {
        get { return _chatTipVisible; }
    }

    /// <summary>
    /// Only private messages addressed to this role set the tip; nothing here clears it, only
    /// CompleteChatTip does.
    /// </summary>
    void OnReceiveChatData(GCChat chat)
    {
        E_ChatType eType = GUIHelper.CovertToCType((EChatTypeMobile)chat.chatType);
        // The mobile chat type is converted to the client enum before comparing.
        if (eType == E_ChatType.Private && chat.targetPlayerID == MyPlayerInfo.Instance().RoleID)
        {
            _chatTipVisible = true;
            GUIGlobalEvent.Instance().SetPrivateChatTip(_chatTipVisible);
        }
    }

    void OnChatViewVisible(bool visible)
    {
        _chatUIVisible = visible;
    }

    void CompleteChatTip()
    {
        _chatTipVisible = false;
        GUIGlobalEvent.Instance().SetPrivateChatTip(_chatTipVisible);
    }

    void RefreshChatUI()
    {
        GUIGlobalEvent.Instance().SetPrivateChatTip(_chatTipVisible);
    }

    /// <summary>
    /// Removes a global event ID once its reward is picked successfully, which can turn the
    /// daily-mission rank flag off; picks of unknown IDs or failed picks change nothing.
    /// </summary>
    void OnPickGlobalRewardRst(int rst, uint globalEventId)
    {
        if (_dailyMissionData == null || _dailyMissionData.Count == 0)
        {
            return;
        }

        EMobilePickGlobalRewardRst pickRst = (EMobilePickGlobalRewardRst)rst;
        if (pickRst == EMobilePickGlobalRewardRst.MPGRR_OK &&
            _dailyMissionData.Contains(globalEventId))
        {
            _dailyMissionData.Remove(globalEventId);
            RefreshDailyMissionUI();
        }
    }

    /// <summary>
    /// Adds each newly announced global event ID once; a repeated notification for the same ID is
    /// ignored and does not refresh the UI.
    /// </summary>
    void OnGlobalEventNtf(int eventType, uint globalEventId)
    {
        if (_dailyMissionData == null)
        {
            _dailyMissionData = new List<uint>();
        }

        // Contains guards against duplicates, so each ID appears at most once and one successful
        // pick removes it fully.
        if (!_dailyMissionData.Contains(globalEventId))
        {
            _dailyMissionData.Add(globalEventId);
            RefreshDailyMissionUI();
        }
    }

    void RefreshDailyMissionUI()
    {
        // The rank flag means at least one global event reward is waiting.
        bool rewardConditionVisible = (_dailyMissionData != null && _dailyMissionData.Count > 0);
        _dailyMissionRankTip = rewardConditionVisible ? true : false;

        // 红点提示合
        bool visible = _dailyMissionRankTip |
            _dailyMissionReachLevelTip |
            _dailyMissionApTip |
            _strengthTipVisible |
            _dailyMissionFightTip |
            _dailyMissionTowerTip;
        // The same six-flag OR is repeated in OnRewardToReachLevelDelegate,
        // RefreshDailyMissionActionPoint, OnNotifyEquipLevelUp and OnFightAndTowerInfo; a new
        // daily-mission flag has to be added to each copy to affect the badge.
        GUIGlobalEvent.Instance().SetDailyMissionTip(visible);
    }

    /// <summary>
    /// Marks config entries the server lists as received, then counts entries not received whose
    /// needLevel the hero has reached. Example: at level 30 with needLevels 10, 20, 40 and only 10
    /// received, the count is 1 and the flag turns on.
    /// </summary>
    void OnRewardToReachLevelDelegate(RewardToReachLevel info)
    {
        E_JOB_TYPE jobType = (E_JOB_TYPE)MyPlayerInfo.Instance().JobType;
        List<ReachLevelConfig> configList = ReachLevelConfigManager.Instance().GetData(jobType);

        int reachLevelNum = 0;
        int level = MyPlayerInfo.Instance().Level;
        for (int i = 0; i < configList.Count; i++)
        {
            ReachLevelConfig config = configList[i];
            for (int j = 0; j < info.hasReceiveGift.Length; j++)
            {
                int receive = info.hasReceiveGift[j];
                // IDs are matched against the int values in hasReceiveGift; the inner loop stops
                // at the first match.
                if (config.ID == receive)
                {
                    // Sets HasReceive on the shared config objects, and this loop never resets it
                    // to false.
                    config.HasReceive = true;
                    break;
                }
            }

            // Entries above the hero's level never count, even when unclaimed.
            if (!config.HasReceive && level >= config.needLevel)
            {
                reachLevelNum++;
            }
        }

        _dailyMissionReachLevelTip = reachLevelNum > 0 ? true : false;
        // 红点提示合
        bool visible = _dailyMissionRankTip |
            _dailyMissionReachLevelTip |
            _dailyMissionApTip |
            _strengthTipVisible |
            _dailyMissionFightTip |
            _dailyMissionTowerTip;
        GUIGlobalEvent.Instance().SetDailyMissionTip(visible);
    }

    /// <summary>
    /// (-1, -1) clears the inlay tip; any other pair sets it and records the equipped item at
    /// equipIdx in Helper.EquipItemCanInlay for the inlay screen.
    /// </summary>
    void SetGemMosaicTip(int equipIdx, int gemIndex)
    {
        // Only the exact pair of -1 values clears the tip; gemIndex is not used otherwise.
        if (equipIdx == -1 && gemIndex == -1)
        {
            _gemMosaicTip = false;
        }
        else
        {
            _gemMosaicTip = true;

            UIItem[] equips = BagManager.Instance().equipCells;
            if (equips != null)
            {
                // equipIdx indexes the equipped cells directly, so it must be a valid slot index.
                Helper.EquipItemCanInlay = equips[equipIdx];
            }
        }

        RefreshGemMosaicUI();
    }

    /// <summary>
    /// Below the gem open level or while the inlay button is not open, the tip is forced off, and
    /// _gemMosaicTip is overwritten so later refreshes keep it off.
    /// </summary>
    void RefreshGemMosaicUI()
    {
        MyPlayerInfo hero = MyPlayerInfo.Instance();
        uint openLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_GEM_OPEN_LEVEL).parValue;
        if (hero.Level >= openLevel && IsGemMosaicOpen())
        {
            GUIGlobalEvent.Instance().SetGemMosaicTip(_gemMosaicTip);
            SetTotalTip(EType.DiamondInlay, _gemMosaicTip);
        }
        else
        {
            _gemMosaicTip = false;
            GUIGlobalEvent.Instance().SetGemMosaicTip(_gemMosaicTip);
            SetTotalTip(EType.DiamondInlay, _gemMosaicTip);
        }
    }

    /// <summary>
    /// Tip when the base gift of the current day is unclaimed; if the base gift is claimed but the
    /// VIP gift is not, tip only when the hero's VIP level meets that day's non-zero vipLevel; when
    /// both are claimed, no tip.
    /// </summary>
    void OnSignDailySysInfo(SignDailySys data)
    {
        if (!data.alreadyReceiveBaseGift)
        {
            _signSysTip = true;
        }
        else if (!data.alreadyReceiveVipGift)
        {
            // In this branch alreadyReceiveBaseGift is true, so the ternary always takes
            // alreadyReceiveNum - 1: with 3 receipts index is 2. With 0 receipts the unsigned
            // subtraction wraps to uint.MaxValue, fails the range check and leaves the tip off.
            uint index = (data.alreadyReceiveBaseGift | data.alreadyReceiveVipGift) ? data.alreadyReceiveNum - 1 : data.alreadyReceiveNum;
            List<SignSysConfig> configList = SignSysConfigManager.Instance().Data;
            // Indexes outside the config list leave the tip off.
            if (index < configList.Count && configList[(int)index] != null)
            {
                if (VipManager.Instance().VipLevel >= configList[(int)index].vipLevel && configList[(int)index].vipLevel > 0)
                {
                    _signSysTip = true;
                }
                else
                {
                    _signSysTip = false;
                }
            }
            else
            {
                _signSysTip = false;
            }
        }
        else
        {
            _signSysTip = false;
        }

        // Saved for DoSomeThing, which re-requests sign-in info once server time reaches it.
        _resetSignSysDataTime = data.nextResetSignTime;
        RefreshSignSysTip();
    }

    void RefreshSignSysTip()
    {
        GUIGlobalEvent.Instance().SetSignTip(_signSysTip);
    }

    /// <summary>
    /// The point value is not used; the tip is recomputed from SkillManager's remaining points.
    /// </summary>
    void OnSkillPointTip(int point)
    {
        RefreshSkillPointTip();
    }

    void RefreshSkillPointTip()
    {
        MyPlayerInfo hero = MyPlayerInfo.Instance();
        uint openLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_OPEN_SKILLPOINT5).parValue;
        if (hero.Level >= openLevel)
        {
            bool remain = SkillManager.Instance().RemainPoint > 0;
            SetTotalTip(EType.SkillPoint, remain);
        }
        else
        {
            SetTotalTip(EType.SkillPoint, false);
        }
    }

    /// <summary>
    /// Sets the pet piece flag when some index i has arg2[i] true and either arg3[i] above 0 or
    /// arg1 above 0; with arg1 above 0, any true entry in arg2 is enough.
    /// </summary>
    void OnPetRobData(int arg1, bool[] arg2, int[] arg3)
    {
        _petPieceTipVisible = false;
        for (int i = 0; i < arg2.Length; ++i)
        {
            // 遍历所有的assist的可抢夺性
            if (arg2[i])
            {
                // The length check lets arg3 be shorter than arg2; missing entries count as 0.
                if ((i < arg3.Length && arg3[i] > 0)
                      || arg1 > 0)
                {
                    _petPieceTipVisible = true;
                    break;
                }
            }
        }

        OnPetRobDataPlus();
    }

    /// <summary>
    /// Shows the pet piece flag only from the pet open level and while IsGemMosaicOpen is true;
    /// otherwise forces it off without changing the raw flag.
    /// </summary>
    void OnPetRobDataPlus()
    {
        MyPlayerInfo hero = MyPlayerInfo.Instance();
        uint openLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_PET_OPEN_LEVEL).parValue;
        if (hero.Level >= openLevel && IsGemMosaicOpen())
        {
            _petPieceTempTipVisible = _petPieceTipVisible;
        }
        else
        {
            _petPieceTempTipVisible = false;
        }

        RefreshPetTip();
    }

    /// <summary>
    /// Pushes the gated pet piece flag to both the aggregate dictionary and the pet UI, then
    /// recomputes the combined pet tip.
    /// </summary>
    void RefreshPetTip()
    {
        bool visible = _petPieceTempTipVisible;
        SetTotalTip(EType.Pet, visible);
        GUIGlobalEvent.Instance().SetPetPieceTip(_petPieceTempTipVisible);
        SetPetTotalTipCommon();
    }

    public void RefreshPetActiveOrEvolTip(bool visible)
    {
        SetTotalTip(EType.PetActiveOrEvol, visible);
        SetPetTotalTipCommon();
    }

    /// <summary>
    /// Combined pet tip is Pet OR PetActiveOrEvol as stored in the aggregate dictionary; both
    /// callers run SetTotalTip first, so the dictionary exists by the time it is read here.
    /// </summary>
    void SetPetTotalTipCommon()
    {
        bool hadPetPiece = false;
        if (_totalTipVisible.ContainsKey(EType.Pet))
        {
            hadPetPiece = _totalTipVisible[EType.Pet];
        }

        bool hadPetActiveOrEvol = false;
        if (_totalTipVisible.ContainsKey(EType.PetActiveOrEvol))
        {
            hadPetActiveOrEvol = _totalTipVisible[EType.PetActiveOrEvol];
        }

        GUIGlobalEvent.Instance().SetPetTotalTip(hadPetPiece || hadPetActiveOrEvol);
    }

    void SetMayaRedTip()
    {
        GUIGlobalEvent.Instance().SetMayaRedPointTipReq();
    }

    void RefreshPetActiveOrEvolutionTipReq()
    {
        GUIGlobalEventHandler.Instance().RefreshPetActiveOrEvolutionTip();
    }

    /// <summary>
    /// Stores the next grant time converted from the server timestamp and recounts the action point
    /// windows.
    /// </summary>
    void OnActionPointUpdateTime(ulong nextAddSixtyPointTime)
    {
        DateTime now = MComm.CommIns.GetSrvTime();
        _nextGetPointTime = GUIHelper.ConvertClientTime_GMT(nextAddSixtyPointTime);

        RefreshDailyMissionActionPoint();
    }

    /// <summary>
    /// True when now lies inside [start, end] and either the next grant time has passed or it is
    /// closer than the window length. Window 12:00-13:00 at 12:20: nextGet 12:50 is 1800 seconds
    /// away, under 3600, so true; nextGet 14:00 is 6000 seconds away, so false.
    /// </summary>
    bool GetActionPointEnable(DateTime now, DateTime nextGet, DateTime start, DateTime end)
    {
        bool ret = false;
        // When the next grant lies ahead, the window counts only if that grant falls within one
        // window length.
        if (nextGet >= now)
        {
            if (((nextGet - now).TotalSeconds < (end - start).TotalSeconds) &&
                (start <= now && now <= end))
            {
                ret = true;
            }
        }
        else
        {
            // A past or unset next grant time leaves only the window check.
            if (start <= now && now <= end)
            {
                ret = true;
            }
        }

        return ret;
    }

    /// <summary>
    /// Checks four fixed one-hour windows on server time: 9-10, 12-13, 18-19 and 21-22. Each window
    /// with configured action points becomes a daily-mission list entry, open windows raise the
    /// action point flag, and the list, open count and combined badge are pushed to the UI.
    /// </summary>
    void RefreshDailyMissionActionPoint()
    {
        // 魔物来袭暂时写死的时间
        DateTime serverTime = MComm.CommIns.GetSrvTime();

        // 早上9点钟到10点钟
        DateTime morningStart = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, 9, 0, 0);
        DateTime morningEnd = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, 10, 0, 0);
        DateTime midStart = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, 12, 0, 0);
        DateTime midEnd = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, 13, 0, 0);
        DateTime eveStart = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, 18, 0, 0);
        DateTime eveEnd = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, 19, 0, 0);
        DateTime dawnStart = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, 21, 0, 0);
        DateTime dawnEnd = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, 22, 0, 0);

        // All four windows share the same next grant time, so one pending grant affects every
        // window.
        bool morningEnable = GetActionPointEnable(serverTime, _nextGetPointTime, morningStart, morningEnd);
        bool midEnable = GetActionPointEnable(serverTime, _nextGetPointTime, midStart, midEnd);
        bool eveEnable = GetActionPointEnable(serverTime, _nextGetPointTime, eveStart, eveEnd);
        bool dawnEnable = GetActionPointEnable(serverTime, _nextGetPointTime, dawnStart, dawnEnd);

        List<DailyMissionActionPoint> apList = new List<DailyMissionActionPoint>();

        _dailyMissionApTip = false;

        int openApNum = 0;
        // Entry indexes count up from 10000 and only configured windows consume one, so they stay
        // consecutive.
        int index = 10000;

        uint ap = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_MAYA_DAILY_OPEN_TIME1).parValue;
        // A window configured with 0 action points is left out of the list and cannot raise the
        // flag.
        if (ap > 0)
        {
            if (morningEnable)
            {
                openApNum++;
            }

            DailyMissionActionPoint apItem = new DailyMissionActionPoint();
            apItem.ap = ap;
            apItem.index = index++;
            apItem.des = string.Format(GUIHelper.ParseStringTable(1050138), ap);
            // IsGetState is the inverse of the window being open: true outside the window or when
            // the next grant is too far off.
            apItem.IsGetState = !morningEnable ? true : false;
            _dailyMissionApTip |= morningEnable;
            apList.Add(apItem);
        }

        ap = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_MAYA_DAILY_OPEN_TIME2).parValue;
        if (ap > 0)
        {
            if (midEnable)
            {
                openApNum++;
            }

            DailyMissionActionPoint apItem = new DailyMissionActionPoint();
            apItem.ap = ap;
            apItem.index = index++;
            apItem.des = string.Format(GUIHelper.ParseStringTable(1050139), ap);
            apItem.IsGetState = !midEnable ? true : false;
            _dailyMissionApTip |= midEnable;
            apList.Add(apItem);
        }

        ap = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_MAYA_DAILY_OPEN_TIME3).parValue;
        if (ap > 0)
        {
            if (eveEnable)
            {
                openApNum++;
            }

            DailyMissionActionPoint apItem = new DailyMissionActionPoint();
            apItem.ap = ap;
            apItem.index = index++;
            apItem.des = string.Format(GUIHelper.ParseStringTable(1050140), ap);
            apItem.IsGetState = !eveEnable ? true : false;
            _dailyMissionApTip |= eveEnable;
            apList.Add(apItem);
        }

        ap = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_MAYA_DAILY_OPEN_TIME4).parValue;
        if (ap > 0)
        {
            if (dawnEnable)
            {
                openApNum++;
            }
            DailyMissionActionPoint apItem = new DailyMissionActionPoint();
            apItem.ap = ap;
            apItem.index = index++;
            apItem.des = string.Format(GUIHelper.ParseStringTable(1050141), ap);
            apItem.IsGetState = !dawnEnable ? true : false;
            _dailyMissionApTip |= dawnEnable;
            apList.Add(apItem);
        }

        GUIGlobalEventHandler.Instance().SetActionPointDailyMission(apList);
        GUIGlobalEventHandler.Instance().SetDailyMissionApTip(_dailyMissionApTip, openApNum);

        // 红点提示合
        bool visible = _dailyMissionRankTip |
            _dailyMissionReachLevelTip |
            _dailyMissionApTip |
            _strengthTipVisible |
            _dailyMissionFightTip |
            _dailyMissionTowerTip;
        GUIGlobalEvent.Instance().SetDailyMissionTip(visible);
    }

    /// <summary>
    /// Stores the claim bitmask from the server, then recomputes the strengthen tip with it.
    /// </summary>
    void OnStrengthRewardBasicInfo(uint value)
    {
        _strengthInfo = value;
        OnNotifyEquipLevelUp(null);
    }

    // 想要显示红点，需要那个装备格子的装备达到情况
    void OnNotifyEquipLevelUp(UIItem changedItem)
    {
        // Recomputed from scratch from the equipped cells; the changed item argument is not read.
        _strengthTipVisible = false;
        _strengthCountTip = 0;
        // Stays Int32.MaxValue unless all five armour and weapon slots are counted, which
        // suppresses every reward below.
        int minLevel = Int32.MaxValue;
        UIItem[] items = BagManager.Instance().equipCells;
        if (items != null)
        {
            int validCount = 0;
            for (int i = 0; i < items.Length; ++i)
            {
                UIItem item = items[i];
                if (item == null)
                {
                    continue;
                }

                // Only the five slots in m_eEquipSlot count; other equipped items do not lower the
                // minimum.
                if (item.EquipSlot == E_UI_ITEMS_EQUIP.Weapon ||
                    item.EquipSlot == E_UI_ITEMS_EQUIP.Clothes ||
                    item.EquipSlot == E_UI_ITEMS_EQUIP.Head ||
                    item.EquipSlot == E_UI_ITEMS_EQUIP.Shoes ||
                    item.EquipSlot == E_UI_ITEMS_EQUIP.Gloves)
                {
                    if (item.Level < minLevel)
                    {
                        minLevel = item.Level;
                    }
                    ++validCount;
                }
            }
            // Fewer than five counted items means an empty slot, so no strengthen reward is
            // reachable.
            if (validCount < 5)
            {
                minLevel = Int32.MaxValue;
            }
        }
        // Example: levels 10, 12, 8, 15 and 9 give minLevel 8 and strengthLevel 8; with a slot
        // empty strengthLevel is 0.
        strengthLevel = minLevel == Int32.MaxValue ? 0 : minLevel;

        if (minLevel != Int32.MaxValue)
        {
            E_JOB_TYPE jobType = (E_JOB_TYPE)MyPlayerInfo.Instance().JobType;
            List<ForgingEquipConfig> configList = ForgingEquipConfigManager.Instance().GetData(jobType);
            if (configList != null)
            {
                for (int i = 0; i < configList.Count; ++i)
                {
                    // Bit i is the claim state of configList[i]: with mask 1 entry 0 is claimed;
                    // with mask 0 and an entry 0 grade of 5, minLevel 8 reaches it, so the tip
                    // shows with count 1.
                    uint state = (_strengthInfo >> i) & 0x00000001;
                    // Writes IsReceive back into the shared config objects, so other readers of
                    // this config see the same claim state.
                    configList[i].IsReceive = state == 1;
                    if (!configList[i].IsReceive && minLevel >= (int)configList[i].ForgingGrade)
                    {
                        _strengthTipVisible = true;
                        ++_strengthCountTip;
                    }
                }
            }
        }

        GUIGlobalEventHandler.Instance().SetDailyMissionStrengthRewardTip(_strengthTipVisible, _strengthCountTip);

        // 红点提示合
        bool visible = _dailyMissionRankTip |
            _dailyMissionReachLevelTip |
            _dailyMissionApTip |
            _strengthTipVisible |
            _dailyMissionFightTip |
            _dailyMissionTowerTip;
        GUIGlobalEvent.Instance().SetDailyMissionTip(visible);
    }

    /// <summary>
    /// On a successful claim, sets the bit for the config entry whose ID matches, then recomputes;
    /// on failure only the recomputation runs.
    /// </summary>
    void OnStrengthRewardRst(uint id, Int32 rst)
    {
        E_JOB_TYPE jobType = (E_JOB_TYPE)MyPlayerInfo.Instance().JobType;
        List<ForgingEquipConfig> configList = ForgingEquipConfigManager.Instance().GetData(jobType);
        if (configList != null && rst == (Int32)EMobileMallInStock.Success)
        {
            for (int i = 0; i < configList.Count; ++i)
            {
                if (configList[i].ID == id)
                {
                    // The bit position is the entry's index in the job's config list, matching how
                    // OnNotifyEquipLevelUp reads the mask.
                    _strengthInfo |= (uint)1 << i;
                    break;
                }
            }
        }
        // Runs even when the claim failed, so the UI always receives fresh strengthen state after
        // a reply.
        OnNotifyEquipLevelUp(null);
    }

    void RefreshStrengthRewardTip()
    {
        OnNotifyEquipLevelUp(null);
    }

    /// <summary>
    /// Replays the last fight/tower reply so the tower count uses the newly completed floor; does
    /// nothing before the first reply arrives.
    /// </summary>
    void SetTowerCompleteFloor()
    {
        uint uiPveLoop = 0;
        if (TowerInfo.Instance().LocalTowerInfo != null)
        {
            uiPveLoop = TowerInfo.Instance().LocalTowerInfo.uiPVEFloor;
        }

        if (_OperateOtherActionStruct != null)
        {
            OnFightAndTowerInfo(_OperateOtherActionStruct);
        }
    }

    /// <summary>
    /// Keeps the reply for later replays, then counts unclaimed fight entries with a non-zero ID
    /// and tower configs whose floor count has been reached but whose ID is not in the claimed
    /// list; either count above 0 raises its daily-mission flag.
    /// </summary>
    void OnFightAndTowerInfo(OperateOtherActionStruct info)
    {
        _OperateOtherActionStruct = info;
        _dailyMissionFightTip = false;
        _dailyMissionTowerTip = false;
        E_JOB_TYPE jobType = (E_JOB_TYPE)MyPlayerInfo.Instance().JobType;
        int fightCount = 0;
        int towerCount = 0;
        // Entries already received, or with ID 0, are not counted.
        for (int i = 0; i < info.Action_ReachFightNum_ID.Length; ++i)
        {
            if (!info.Action_ReachFightNum_ID[i].isRev)
            {
                if (info.Action_ReachFightNum_ID[i].Action_ReachFightNum_ID != 0)
                {
                    fightCount++;
                }
            }
        }

        uint uiPveLoop = 0;
        uint towerOpenLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_TOWER_OPEN_LEVEL).parValue;

        // Below the tower open level the floor stays 0, so only configs with TowerNum 0 can count.
        if (MyPlayerInfo.Instance().Level >= towerOpenLevel)//等级过滤
        {
            if (TowerInfo.Instance().LocalTowerInfo != null)
            {
                uiPveLoop = TowerInfo.Instance().LocalTowerInfo.uiPVEFloor;
            }
        }

        // A null config list leaves the tower count at 0.
        List<ReachTowerConfig> configList = ReachTowerConfigManager.Instance().GetData(jobType);
        if (configList != null)
        {
            for (int i = 0; i < configList.Count; ++i)
            {
                bool exits = false;
                for (int j = 0; j < info.Action_ReachTowerNum_ID.Length; ++j)
                {
                    if (configList[i].ID == info.Action_ReachTowerNum_ID[j])
                    {
                        exits = true;
                        break;
                    }
                }
                // Example: reached floor 30 with TowerNum values 10, 20, 40 and ID of the 10 entry
                // claimed gives a tower count of 1.
                if (uiPveLoop >= configList[i].TowerNum && exits == false)
                {
                    towerCount++;
                }
            }
        }

        _dailyMissionFightTip = fightCount > 0;
        _dailyMissionTowerTip = towerCount > 0;

        // 红点提示合
        bool visible = _dailyMissionRankTip |
            _dailyMissionReachLevelTip |
            _dailyMissionApTip |
            _strengthTipVisible |
            _dailyMissionFightTip |
            _dailyMissionTowerTip;
        GUIGlobalEvent.Instance().SetDailyMissionTip(visible);
    }

    /// <summary>
    /// Stores "dayOfYear:true|false" per role and resets to true on a new day: "45:false" on day 45
    /// keeps the tip hidden, and on day 46 it is rewritten as "46:true". The tip is pushed only
    /// from the abyss open level; below it false is sent.
    /// </summary>
    void RefreshAbyssTip()
    {
        DateTime time = MComm.CommIns.GetSrvTime();
        string data = GetData(EType.Abyss);
        // Nothing stored yet: the first check shows the tip and records today as unseen.
        if (data == string.Empty)
        {
            _abyssTipVisible = true;
            SetData(EType.Abyss, time.DayOfYear.ToString() + ":true");
        }
        else
        {
            string[] t = data.Split(':');
            // Same day of the year: the stored flag decides.
            if (time.DayOfYear == int.Parse(t[0]))
            {
                _abyssTipVisible = t[1] == "true";
            }
            else
            {
                // A different day rewrites the record and shows the tip again.
                SetData(EType.Abyss, time.DayOfYear.ToString() + ":true");
                _abyssTipVisible = true;
            }
        }

        MyPlayerInfo hero = MyPlayerInfo.Instance();
        uint unionOpenLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_ABYSS_OPEN_LEVEL).parValue;
        if (hero.Level >= unionOpenLevel)
        {
            GUIGlobalEvent.Instance().SetAbyssTip(EType.Abyss, _abyssTipVisible);
        }
        else 
        {
            GUIGlobalEvent.Instance().SetAbyssTip(EType.Abyss, false);
        }
    }

    /// <summary>
    /// Records today as seen, then refreshes so the tip disappears until the day of the year
    /// changes.
    /// </summary>
    void CompleteAbyssTip()
    {
        DateTime time = MComm.CommIns.GetSrvTime();
        SetData(EType.Abyss, time.DayOfYear.ToString() + ":false");
        RefreshAbyssTip();
    }

    /// <summary>
    /// Updates one feature's flag and recomputes the aggregate badge straight away.
    /// </summary>
    public void SetTotalTip(EType type, bool visible)
    {
        if (_totalTipVisible == null)
        {
            _totalTipVisible = new Dictionary<EType, bool>();
        }

        _totalTipVisible[type] = visible;
        RefreshTotalTip();
    }

    /// <summary>
    /// Returns false for features never set and before the dictionary exists.
    /// </summary>
    public bool GetEtypeTip(EType type)
    {
        if (_totalTipVisible == null)
        {
            return false;
        }

        if (_totalTipVisible.ContainsKey(type))
            return _totalTipVisible[type];

        return false;
    }

    /// <summary>
    /// The aggregate is the OR of every stored flag except UnionApply: {Pet: false, Astrology:
    /// true, UnionApply: true} gives true, while {UnionApply: true} alone gives false.
    /// </summary>
    void RefreshTotalTip()
    {
        bool totalVisible = false;
        if (_totalTipVisible != null)
        {
            foreach (var item in _totalTipVisible)
            {
                // UnionApply is stored but never lights the aggregate badge.
                if (item.Key == NotificationManager.EType.UnionApply)
                {
                    continue;
                }
                totalVisible |= item.Value;
            }
        }

        GUIGlobalEvent.Instance().SetTotalTip(totalVisible);
    }

    /// <summary>
    /// Role-switch teardown: removes the constructor's subscriptions, calls Destroy for the Init
    /// ones and drops the singleton, so the next Instance call starts with fresh state.
    /// </summary>
    void SetSwitchRole()
    {
        // Removing with a new delegate instance works because delegates compare equal when target
        // and method match.
        GlobalEvent.Instance().OnNotifyChangeInBag -= new GlobalEvent.NotifyChangeInBagHandler(HandlerChangeInBag);
        GlobalEvent.Instance().OnPickGlobalRewardRst -= new GlobalEvent.PickGlobalRewardRstHandler(OnPickGlobalRewardRst);

        // 全局事件通知
        GlobalEvent.Instance().OnGlobalEventNtf -= new GlobalEvent.GlobalEventNtfHandler(OnGlobalEventNtf);

        // 装备嵌孔红点提示
        GUIGlobalEvent.Instance().OnBetterGemToEmbed -= new GUIGlobalEvent.BetterGemToEmbedHandler(SetGemMosaicTip);

        // 强化奖励
        GlobalEvent.Instance().OnStrengthRewardBasicInfoDelegate -= OnStrengthRewardBasicInfo;
        GlobalEvent.Instance().OnNotifyEquipLevelUp -= OnNotifyEquipLevelUp;
        GlobalEvent.Instance().OnStrengthRewardDelegate -= OnStrengthRewardRst;
        GlobalEvent.Instance().OnNotifyHasAchievementReward -= OnNotifyHasAchievementReward;

        GlobalEvent.Instance().OnGetActionPointUpdateTimePlus -= OnActionPointUpdateTime;

        GlobalEvent.Instance().OnGetDailyTaskListRes -= GetDailyTaskList;

        //可以挑战的关卡数量;
        GlobalEvent.Instance().OnOperateOtherActionResDelegate -= OnFightAndTowerInfo;
        GlobalEvent.Instance().OnTowerCompleteFloorDelegate -= SetTowerCompleteFloor;

        GUIGlobalEventHandler.Instance().OnRequestReturnRoleUIDelegate -= SetSwitchRole;
        GlobalEvent.Instance().OnTotalLoginGiftInfoDelegate -= OnTotalLoginInfo;

        GlobalEvent.Instance().OnBloodCastleInfoRst -= BloodCastleInfoRst;
        GlobalEvent.Instance().OnDevilSquareInfoRst -= DevilSquareInfoRst;
        GlobalEvent.Instance().OnUnionManorInfo -= OnUnionManorInfo;

        GUIGlobalEvent.Instance().OnInitEquipTempleNotification -= new GUIGlobalEvent.InitEquipTempleNotificationDelegate(HandleInitEquipTempleNotification);
        GUIGlobalEvent.Instance().OnRefreshEquipTepmpleNotification -= new GUIGlobalEvent.RefreshEquipTempleNotificationDelegate(RefreshEquipTempleTip);
        GlobalEvent.Instance().OnMobileVipInfoDelegate -= OnMobileVipInfo;
        GlobalEvent.Instance().OnGoldHallLeftTimesDelegate -= EquipCastManager_OnGoldHallEquipCastEndTimeDelegate;
        GlobalEvent.Instance().OnGoldTreeBasicInfoDelegate -= OnSetGoldTreeOpen;

        // Removes the Init subscriptions and pet callbacks as well.
        Destroy();

        // The old instance's cached flags are discarded with it.
        m_instance = null;
    }

    /// <summary>
    /// True when "Inlay" appears in the old-names list FuncOpeningHandler returns for the
    /// strengthen menu; also gates the pet piece tip in OnPetRobDataPlus.
    /// </summary>
    private bool IsGemMosaicOpen()
    {
        string[] oldNames, newNames;

        bool needSend = false;
        TSingleton<FuncOpeningHandler>.Instance().GetUIPageButtonOpenClose(GUIMenuConfig.E_UINameType.MenuStrengthen, out oldNames, out newNames);
        for (int i = 0; i < oldNames.Length; ++i)
        {
            string buttonOldName = oldNames[i];
            // The loop keeps scanning after a match; the result is simply whether any entry
            // matched.
            if (buttonOldName == "Inlay")
            {
                needSend = true;
            }
        }
        
        return needSend;
    }

    void OnNotifyHasAchievementReward(bool have)
    {
        RefreshAchievementTip();
    }

    /// <summary>
    /// Reads the reward flag from AchievementManager and shows it only from the achievement open
    /// level.
    /// </summary>
    void RefreshAchievementTip()
    {
        _achievementTipVisible = AchievementManager.Instance().hasReward;
        MyPlayerInfo hero = MyPlayerInfo.Instance();
        uint openLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_ACHIEVEMENT_OPEN_LEVEL).parValue;
        if (hero.Level >= openLevel)
        {
            GUIGlobalEvent.Instance().SetAchievementTip(_achievementTipVisible);
        }
        else
        {
            GUIGlobalEvent.Instance().SetAchievementTip(false);
        }
    }

    /// <summary>
    /// Tip when any round box can be received; otherwise DailyTaskInfo decides from the remaining
    /// dice and the accepted task. The maximum and remaining dice counts are forwarded along with
    /// it.
    /// </summary>
    void GetDailyTaskList(GCGetDailyTaskListRes res)
    {
        //最大可刷新次数;
        int UiMaxDice = DailyTaskInfo.CalucateMaxUseCount(res.dailyTaskList.addUseCountByVIP);

        //当前剩余可用次数;
        int leftDice = DailyTaskInfo.CalculateCanUseCount(UiMaxDice, res.dailyTaskList.changeUseCountByAward, res.dailyTaskList.alreadyUseCount);

        //宝箱是否可以领取
        bool boxCanReceive = false;

        // Stops at the first receivable box.
        for (int i = 0, length = res.dailyTaskList.roundValuableBox.Length; i < length; ++i)
        {
            if (res.dailyTaskList.roundValuableBox[i].canRev)
            {
                boxCanReceive = true;
                break;
            }
        }

        //没有可以领取的消息的话，要算算还有没有可以做的任务;
        if (!boxCanReceive)
        {
            // Only consulted when no box is receivable.
            boxCanReceive = DailyTaskInfo.Instance().CheckHasDiceCountAndComplete(leftDice, res.dailyTaskList.alreadyAcceptTask);
        }

        NotificateDailyTasksTip(boxCanReceive, leftDice, UiMaxDice);
    }

    /// <summary>
    /// Public so other code can push the daily task tip and dice count without a server reply.
    /// </summary>
    public void NotificateDailyTasksTip(bool visible, int leftDice, int maxDice)
    {
        //在主界面的小按钮的显示
        GUIGlobalEvent.Instance().DailyTasksTip(visible);
        /// 在主城托管任务界面的显示
        GUIGlobalEvent.Instance().DialyTasksDiceCountTip(leftDice, maxDice);
    }

    /// <summary>
    /// Stores the newly accepted task, then asks the city state to recompute the daily task tips
    /// from it.
    /// </summary>
    void NotificationManager_OnNoticeCliDailyTaskCompleteRst(GCNoticeCliDailyTaskCompleteRes rst)
    {
        DailyTaskInfo.Instance().alreadyAcceptTask = rst.curTask;

        //每日任务改变，要判断相关的显示内容;
        GameStateCity.Instance().RefreshDailyTasksTips();
    }

    /// <summary>
    /// Shows the seven-day login button while any gift is not fully received, and counts gifts that
    /// can be collected now for the badge number.
    /// </summary>
    void OnTotalLoginInfo(LoginSevenDaysGiftStruct info)
    {
        bool visible = false;
        int count = 0;
        // Runs from 1 to MAX inclusive, so index 0 is skipped and revStatus needs at least MAX + 1
        // entries.
        for (int i = 1; i <= (int)EGIftQuestType.EGIFTQUEST_TYPE_MAX; i++)
        {
            // Any status other than ALL keeps the button visible, whether collectable now or
            // later.
            if (info.revStatus[i] != (int)ELoginRevGiftStatus.ELOGIN_REV_GIFT_STATUS_ALL)
            {
                visible = true;
            }
            if (info.revStatus[i] == (int)ELoginRevGiftStatus.ELOGIN_REV_GIFT_STATUS_CAN)
            {
                ++count;
            }
        }

        _TotalLoginTipVisible = visible;
        _TotalLoginTipNum = count;

        RefreshTotalLoginTip();
    }

    void RefreshTotalLoginTip()
    {
        GUIGlobalEvent.Instance().SetTotalLoginButtonVsb(_TotalLoginTipVisible, _TotalLoginTipNum);
    }

    /// <summary>
    /// Flag is remaining attempts above 0, forced off below the open level; the remaining count is
    /// also copied to the city state when it exists.
    /// </summary>
    void BloodCastleInfoRst(GCGetBloodyCastleInfoRst msg)
    {
        m_bloodCastleVisible = msg.leftTimes != 0;
        MyPlayerInfo hero = MyPlayerInfo.Instance();
        uint openLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_BLOOD_CASTLE_OPEN_LEVEL).parValue;
        if (hero.Level >= openLevel)
        {
            GUIGlobalEvent.Instance().SetActivityRedTip(EType.BloodCastleCount, m_bloodCastleVisible);
        }
        else
        {
            m_bloodCastleVisible = false;
            GUIGlobalEvent.Instance().SetActivityRedTip(EType.BloodCastleCount, m_bloodCastleVisible);
        }


        // The count is stored even below the open level.
        if (GameStateCity.Instance() != null)
            GameStateCity.Instance().bloodCastleRemainCount = (int)msg.leftTimes;

    }
    /// <summary>
    /// Same as the blood castle handler for devil square attempts, without storing the count
    /// elsewhere.
    /// </summary>
    void DevilSquareInfoRst(GCMobileGetDevilSquareInfoRst msg)
    {
        m_devilSquareVisible = msg.leftTimes != 0;
        MyPlayerInfo hero = MyPlayerInfo.Instance();
        uint openLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_DEVIL_SQUARE_OPEN_LEVEL).parValue;
        if (hero.Level >= openLevel)
        {
            GUIGlobalEvent.Instance().SetActivityRedTip(EType.DevilSquare, m_devilSquareVisible);
        }
        else
        {
            m_devilSquareVisible = false;
            GUIGlobalEvent.Instance().SetActivityRedTip(EType.DevilSquare, m_devilSquareVisible);
        }
    }

    /// <summary>
    /// Asks for both attempt counts and closes the copy team match menu.
    /// </summary>
    void SendEquipBloodDevilCountMsg()
    {
        NetworkProxy.SendGetBloodyCastleInfoReq();
        NetworkProxy.SendDevilSquareInfoReq();
        WorldMapManager.Instance().OpenCopyTeamMatchMenu(false, null);
    }

    /// <summary>
    /// Flag is the current copy level's remaining fight count being non-zero, forced off below the
    /// equip copy open level or when there is no current copy level.
    /// </summary>
    public void SetEquipCopyCount()
    {
        LevelMap levelMap = WorldMapManager.Instance().GetCurCopyLevel();
        if (levelMap != null)
        {
            m_equipCopyCountVisible = levelMap.GetRemainFightCount() != 0;
            MyPlayerInfo hero = MyPlayerInfo.Instance();
            uint openLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_EQUIP_COPY_OPEN_LEVEL).parValue;
            if (hero.Level < openLevel)
            {
                m_equipCopyCountVisible = false;
            }
        }
        else
        {
            m_equipCopyCountVisible = false;
        }
        GUIGlobalEvent.Instance().SetActivityRedTip(EType.EquipCopyCount, m_equipCopyCountVisible );
    }

    /// <summary>
    /// Re-pushes the three cached activity flags without recomputing them.
    /// </summary>
    void RefreshActivityUIRedTip()
    {
        GUIGlobalEvent.Instance().SetActivityRedTip(EType.EquipCopyCount, m_equipCopyCountVisible);
        GUIGlobalEvent.Instance().SetActivityRedTip(EType.BloodCastleCount, m_bloodCastleVisible);
        GUIGlobalEvent.Instance().SetActivityRedTip(EType.DevilSquare, m_devilSquareVisible);
    }

    /// <summary>
    /// Invite tip is on when the invite list has at least one entry; a null list turns it off.
    /// </summary>
    void OnGameInviteReqList(List<FriendInviteListItem> obj)
    {
        if (obj != null && obj.Count > 0)
            _InviteFriendTipVisble = true;
        else
            _InviteFriendTipVisble = false;
        RefresInviteFriendsTip();
    }

    /// <summary>
    /// More action points can be received while curRecvTimes is below totalRecvTimes.
    /// </summary>
    void TencentFriendManager_OnGetFriendRecvAPInfoDelegate(FriendRecvAPInfo obj)
    {
        _EnoughTimeToGetApVisible = obj.curRecvTimes < obj.totalRecvTimes;
        RefresInviteFriendsTip();
    }

    /// <summary>
    /// Looks for any friend marked able to send action points; null entries are skipped.
    /// </summary>
    void TencentFriendManager_OnGCGetFriendListRstDelegate(GCGetFriendListRst obj)
    {
        _SomebodySendMeApVisible = false;
        for (int i = 0; i < obj.friendList.Length; i++)
        {
            if (obj.friendList[i] != null)
            {
                if (obj.friendList[i].isCanRecvAP)
                {
                    _SomebodySendMeApVisible = true;
                    break;
                }
            }
        }
        RefresInviteFriendsTip();
    }

    /// <summary>
    /// A pending invite alone shows the tip; otherwise both flags are needed. Receive room left
    /// with no friend sending gives false; both true gives true.
    /// </summary>
    void RefresInviteFriendsTip()
    {
        if (_InviteFriendTipVisble)
        {
            GUIGlobalEvent.Instance().SetInviteFriendTip(_InviteFriendTipVisble);
            return;
        }
        if (_EnoughTimeToGetApVisible && _SomebodySendMeApVisible)
        {
            GUIGlobalEvent.Instance().SetInviteFriendTip(true);
        }
        else
        {
            GUIGlobalEvent.Instance().SetInviteFriendTip(false);
        }
    }

    public bool UnionManorFightCanPickAward
    {
        get { return m_unionManorFightCanPickAward; }
        set { m_unionManorFightCanPickAward = value; }
    }

    /// <summary>
    /// Reopens the gate so the next manor reply is processed.
    /// </summary>
    void SendUnionGetManorInfoReq()
    {
        isManorRstEnd = true;
        NetworkProxy.SendUnionGetManorInfoReq();
    }
    /// <summary>
    /// The first reply read while the gate is open is processed and closes it; later replies are
    /// dropped until one has isEnd, which reopens it. The state of the first manor picks the
    /// branch: bidding countdown, fight countdown for the own union, or reward pickup for the
    /// occupying union.
    /// </summary>
    void OnUnionManorInfo(GCMobileUnionGetManorInfoRst msg)
    {
        if (!isManorRstEnd)
        {
            if (msg.isEnd)
            {
                isManorRstEnd = true;
            }
            return;
        }

        // These early returns leave the gate open, so the next reply is read again.
        if (!ComponentSingleton<MainUI>.Ins.IsShow)
            return;
        if (msg.manors == null)
            return;
        if (msg.manors.Length < 1 || msg.manors[0] == null)
            return;

        // Closed before processing, so the remaining pages of this reply are skipped until isEnd
        // arrives.
        isManorRstEnd = false;
        MobileUnionSingleManorInfo temp = msg.manors[0];
        if (1 == temp.manorState)//报名阶段
        {
            // Bidding countdown is shown only when none of the listed manors is the union's
            // current bid.
            bool isunionbid = false;
            for (int i = 0; i < msg.manors.Length; i++)
            {
                if (msg.manors[i].manorId == UnionManager.Instance().BidManorID)
                {
                    isunionbid = true;
                    break;
                }
            }
            if (!isunionbid)
            {
                if (Logger.ms_bEnabled) Logger.Log("可以竞标,报名时段");

                UnionManorConfig config = TSingleton<UnionFightConfigManager>.Instance().GetUnionManorConfig((int)temp.manorId);
                if (config != null)
                {
                    DateTime srvTime = MComm.CommIns.GetSrvTime();
                    // ToString("d") gives the numeric DayOfWeek value as text, e.g. "3" on
                    // Wednesday, which TryParse turns back into an int.
                    string sDayofWeek = srvTime.DayOfWeek.ToString("d");
                    if (Logger.ms_bEnabled) Logger.Log("cur week : " + sDayofWeek);
                    int iCurDayofWeek;
                    if (int.TryParse(sDayofWeek, out iCurDayofWeek))
                    {
                        if (iCurDayofWeek <= 0 || iCurDayofWeek > 7) return;

                        // Before the first sign-up day: counts down to Day1 at Time1 minutes past
                        // midnight. Monday (1) 10:00 with Day1 3 and Time1 1200 targets Wednesday
                        // 20:00, a countdown of 208800 seconds.
                        if (iCurDayofWeek < config.Day1)
                        {
                            DateTime dtNewDay = srvTime.AddDays(config.Day1 - iCurDayofWeek);
                            DateTime d = new DateTime(dtNewDay.Year, dtNewDay.Month, dtNewDay.Day, 0, 0, 0).AddMinutes(config.Time1);
                            TimeSpan leftTimeSpan1 = d - srvTime;
                            if (leftTimeSpan1.TotalSeconds > 0)
                            {
                                if (Logger.ms_bEnabled) Logger.Log("leftTime1 ：" + leftTimeSpan1.ToString());
                                GUIGlobalEvent.Instance().UnionManorFightCountDownTimer((uint)leftTimeSpan1.TotalSeconds, MainUI.E_QUICK_ENTER_TYPE.MANOR_BIDING);
                            }
                            else
                            {
                                if (Logger.ms_bEnabled) Logger.Log("已过报名时间");
                            }
                        }
                        else if (iCurDayofWeek == config.Day1)
                        {
                            // On Day1 itself the target is today at Time1; once that time has
                            // passed only a log line is written.
                            DateTime d = new DateTime(srvTime.Year, srvTime.Month, srvTime.Day, 0, 0, 0).AddMinutes(config.Time1);
                            TimeSpan leftTimeSpan2 = d - srvTime;
                            if (leftTimeSpan2.TotalSeconds > 0)
                            {
                                if (Logger.ms_bEnabled) Logger.Log("leftTime2 ：" + leftTimeSpan2.ToString());
                                GUIGlobalEvent.Instance().UnionManorFightCountDownTimer((uint)leftTimeSpan2.TotalSeconds, MainUI.E_QUICK_ENTER_TYPE.MANOR_BIDING);
                            }
                            else
                            {
                                if (Logger.ms_bEnabled) Logger.Log("已过报名时间");
                            }
                        }
                        else if (iCurDayofWeek > config.Day1 && iCurDayofWeek < config.Day2)
                        {
                            // Between the two days the countdown targets Day2 at Time2, counted
                            // the same way as Day1.
                            DateTime dtNewDay = srvTime.AddDays(config.Day2 - iCurDayofWeek);
                            DateTime d = new DateTime(dtNewDay.Year, dtNewDay.Month, dtNewDay.Day, 0, 0, 0).AddMinutes(config.Time2);
                            TimeSpan leftTimeSpan3 = d - srvTime;
                            if (leftTimeSpan3.TotalSeconds > 0)
                            {
                                if (Logger.ms_bEnabled) Logger.Log("leftTime3 ：" + leftTimeSpan3.ToString());
                                GUIGlobalEvent.Instance().UnionManorFightCountDownTimer((uint)leftTimeSpan3.TotalSeconds, MainUI.E_QUICK_ENTER_TYPE.MANOR_BIDING);
                            }
                            else
                            {
                                if (Logger.ms_bEnabled) Logger.Log("已过报名时间");
                            }
                        }
                        else if (iCurDayofWeek == config.Day2)
                        {
                            // On Day2 the target is today at Time2; days after Day2 fall through
                            // to the error log.
                            DateTime d = new DateTime(srvTime.Year, srvTime.Month, srvTime.Day, 0, 0, 0).AddMinutes(config.Time2);
                            TimeSpan leftTimeSpan4 = d - srvTime;
                            if (leftTimeSpan4.TotalSeconds > 0)
                            {
                                if (Logger.ms_bEnabled) Logger.Log("leftTime4 ：" + leftTimeSpan4.ToString());
                                GUIGlobalEvent.Instance().UnionManorFightCountDownTimer((uint)leftTimeSpan4.TotalSeconds, MainUI.E_QUICK_ENTER_TYPE.MANOR_BIDING);
                            }
                            else
                            {
                                if (Logger.ms_bEnabled) Logger.Log("已过报名时间");
                            }
                        }
                        else
                        {
                            Logger.LogError("开启时间不对 请确认前后端配置是否一致。");
                        }
                    }
                    else
                    {
                        Logger.LogError("week num is error.");
                    }
                }
            }
        }
        else if (3 == temp.manorState) //战斗阶段
        {
            if (Logger.ms_bEnabled) Logger.Log("战斗中");
            for (int i = 0; i < msg.manors.Length; i++)
            {
                // Shows the fight countdown of the first manor where the own union is either side.
                if (msg.manors[i].firstUnionID == UnionManager.Instance().GetUnionID() || msg.manors[i].secondUnionID == UnionManager.Instance().GetUnionID())
                {
                    GUIGlobalEvent.Instance().UnionManorFightCountDownTimer(msg.manors[i].fightStateCountdownTime, MainUI.E_QUICK_ENTER_TYPE.MANOR_FIGHT);
                    break;
                }
            }
        }
        else //奖励领取
        {
            if (Logger.ms_bEnabled) Logger.Log("领地战领奖");
            for (int i = 0; i < msg.manors.Length; i++)
            {
                // Records the pickup flag and notifies the UI for the first manor occupied by the
                // own union.
                if (msg.manors[i].occupyUnionID == UnionManager.Instance().GetUnionID())
                {
                    UnionManorFightCanPickAward = msg.selfCanPickReward;
                    GUIGlobalEvent.Instance().UnionManorFightCanPickAward(msg.selfCanPickReward, msg.manors[i].manorId);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sets the VIP tip when some index from 1 to 11 is claimable but not yet claimed, checking the
    /// daily reward first and then the one-time reward, and stops at the first hit.
    /// </summary>
    void OnMobileVipInfo(VipData data)
    {
        _VipTipVisible = false;
        // Indices 1 through 11 only; a value of 12 or higher is never checked.
        for (int i = 1; i < 12; ++i)
        {
            //逻辑是，当vip等级达到了，并且没有领取过，那么要提示
            //每天可以领取的;
            bool canGetThat = VipManager.Instance().CanbeGet(data.vipLevel, i, true, data.startVipLevelOfDailyRewards);
            bool isAlreadyGet = VipManager.Instance().IsGet(i, data.getDailyRewards);
            if (canGetThat && !isAlreadyGet)
            {
                _VipTipVisible = true;
                break;
            }

            canGetThat = VipManager.Instance().CanbeGet(data.vipLevel, i, false, data.startVipLevelOfDailyRewards);
            isAlreadyGet = VipManager.Instance().IsGet(i, data.getRewards);
            if (canGetThat && !isAlreadyGet)
            {
                _VipTipVisible = true;
                break;
            }
        }

        RefreshVipTip();
    }

    void RefreshVipTip()
    {
        GUIGlobalEvent.Instance().RefreshVipTip(_VipTipVisible);
    }

    /// <summary>
    /// Mirrors AstrologyManager's quick-icon flag into the aggregate dictionary and the common UI
    /// button.
    /// </summary>
    public void RefreshAstrolgyRedTip()
    {
        bool visible = AstrologyManager.Instance().IsShowAstrologyQuickIcon;
        SetTotalTip(EType.Astrology, visible);
        GUIGlobalEvent.Instance().SetRedPointTip(visible, CommonUI.EButtonType.Astrology);
    }

    /// <summary>
    /// Seconds left, recomputed on each read: 600 stored at realtime 100, read at realtime 250,
    /// gives 450. The value goes negative once the time runs out.
    /// </summary>
    public float EquipCastLeftTimeByProp
    {
        get
        {
            // Also caches the result in _equipCastLeftTimeByProp.
            _equipCastLeftTimeByProp = (float)_equipcastEndTime - (Time.realtimeSinceStartup - _equipcastRemmberTime);
            return _equipCastLeftTimeByProp;
        }
    }
    
    void SendEquipcastEndTimeMsg()
    {
        //发送装备鉴定高级箱子请求
        MyPlayerInfo hero = MyPlayerInfo.Instance();
        uint equipCastOpenLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_EQUIPCAST_OPEN_LEVEL).parValue;
        if (hero.Level >= equipCastOpenLevel)
        {
            NetworkProxy.SendCGMobileGoldenHallBoxBaseInfoReq();
        }
    }

    
    /// <summary>
    /// Records the realtime together with the value so the remaining time can be computed later
    /// without another request.
    /// </summary>
    void EquipCastManager_OnGoldHallEquipCastEndTimeDelegate(GCMobileGoldenHallBoxBaseInfoRst msg)
    {
        uint endTime = msg.goldCastSpecialEndTime;
        _equipcastRemmberTime = Time.realtimeSinceStartup;
        _equipcastEndTime = endTime;
        RefreshEquipCastVisible();
    }
    /// <summary>
    /// Visible while time remains; the property is read again for the count passed to the UI.
    /// </summary>
    void RefreshEquipCastVisible()
    {
        _EquipCastVisible = EquipCastLeftTimeByProp > 0;
        GUIGlobalEvent.Instance().RefreshEquipCastByPropVsb(_EquipCastVisible, EquipCastLeftTimeByProp);
    }

    public bool GoldTreeEntranceVisible
    {
        get { return _GoldTreeEntranceVisible; }
    }
    /// <summary>
    /// Tip is a non-zero tree ID; the entrance also needs the current time inside the activity
    /// window and the hero at the gold tree open level.
    /// </summary>
    void OnSetGoldTreeOpen(GCMobileGetGoldTreeInfoRst data)
    {
        bool lastTimeDailyFlag = true;
        if(data.goldTreeID == 0)
            _GoldTreeTipVisible = false;
        else
            _GoldTreeTipVisible = true;

        // Outside the start-end window the entrance stays hidden even with a tree present.
        if (!IsInActivityTime(data.startTime, data.endTime))
            _GoldTreeEntranceVisible = false;
        else
        {
            if (data.goldTreeID == 0)
                _GoldTreeEntranceVisible = false;
            else
                _GoldTreeEntranceVisible = true;
        }
        uint GoldTreeOpenLevel = WorldParConfigManager.Instance().getParConfig((uint)WorldParConfigManager.E_WorldParConfig.E_WORLD_GOLDTREE_OPEN_LEVEL).parValue;
        if (MyPlayerInfo.Instance().Level >= GoldTreeOpenLevel)
        {
            _GoldTreeEntranceVisible = _GoldTreeEntranceVisible && lastTimeDailyFlag;
        }
        else
        {
            _GoldTreeEntranceVisible = false;
        }
        // The second argument equals the tip flag computed above.
        GUIGlobalEvent.Instance().SetGoldTreeIsOpenDelegate(_GoldTreeEntranceVisible, data.goldTreeID == 0 ? false : true);

    }
    
    /// <summary>
    /// Both bounds are inclusive: a current time equal to the start or end counts as inside.
    /// </summary>
    bool IsInActivityTime(ulong ustartTime, ulong uendTime)
    {
        DateTime startTime = Helper.StandardTimeToDateTime((uint)ustartTime);
        DateTime endTime = Helper.StandardTimeToDateTime((uint)uendTime);
        DateTime curTime = GameInfo.Instance().CurrentTime;
        // Uses GameInfo's current time rather than the server time used elsewhere in this class.
        if (curTime < startTime || curTime > endTime)
            return false;
        else
            return true;
    }

    void RefreshGoldTreeVisibel()
    {
        GUIGlobalEvent.Instance().SetGoldTreeIsOpenDelegate(_GoldTreeEntranceVisible, _GoldTreeTipVisible);
    }

    /// <summary>
    /// Raw JSON from the last successful download; null until one completes.
    /// </summary>
    public string ActivityTxt { get; private set; }
    /// <summary>
    /// Starts the download on GameDirector's StartCoroutine because this plain class cannot run
    /// coroutines itself; an empty address skips it.
    /// </summary>
    public void DownloadActivityCfg()
    {
        string Rquest = ActivityAddressConfigManager.Instance().GetAddress();
        if (string.IsNullOrEmpty(Rquest))
            return;

        // Runs asynchronously, so ActivityTxt is still null when the constructor returns.
        GameDirector.Instance().StartCoroutine(EdownloadActivity(Rquest));
    }

    /// <summary>
    /// Waits for the WWW request to finish; on success stores the text, parses it into exchange
    /// configs and announces the raw text through GlobalEvent.
    /// </summary>
    IEnumerator EdownloadActivity(string content)
    {
        string url = content;
        WWW www = new WWW(url);
        yield return www;
        // On any error nothing is stored, parsed or announced.
        if (string.IsNullOrEmpty(www.error) == true && www.isDone == true)
        {
            ActivityTxt = www.text;
            AnalyzeActivityText(ActivityTxt);
            GlobalEvent.Instance().SetDownloadActivityCfgEnd(this.ActivityTxt);
        }
    }

    /// <summary>
    /// JsonMapper fills ActivityStructure by matching field names to JSON keys; each non-null row
    /// is converted to an ActivityExchangeConfig and added. start_time, end_time and subContent are
    /// not copied.
    /// </summary>
    void AnalyzeActivityText(string content)
    {
        // Returns without adding anything when the JSON has no datas list.
        ActivityStructure structure = JsonMapper.ToObject<ActivityStructure>(content);
        if (structure == null || structure.datas == null)
        {
            return;
        }

        for (int i = 0; i < structure.datas.Count; ++i)
        {
            ActivityData_Exchange data = structure.datas[i];
            if (data == null)
            {
                continue;
            }

            ActivityExchangeConfig config = new ActivityExchangeConfig();
            // The Parse calls throw on text that is not a number or exceeds the target type, e.g.
            // "70000" for a ushort; an exception here stops the loop, leaving earlier rows already
            // added.
            config.activityID = ushort.Parse(data.activityID);
            config.activityTagID = ushort.Parse(data.activityTagID);
            config.Tagname = data.Tagname;
            config.Label_the_priority = byte.Parse(data.Label_the_priority);
            config.activity_type = int.Parse(data.activity_type);
            config.Count = uint.Parse(data.Count);
            config.Condition_A = ushort.Parse(data.Condition_A);
            config.Condition_A_Num = uint.Parse(data.Condition_A_Num);
            config.Condition_B = ushort.Parse(data.Condition_B);
            config.Condition_B_Num = uint.Parse(data.Condition_B_Num);
            config.Condition_C = ushort.Parse(data.Condition_C);
            config.Condition_C_Num = uint.Parse(data.Condition_C_Num);
            config.Condition_D = ushort.Parse(data.Condition_D);
            config.Condition_D_Num = uint.Parse(data.Condition_D_Num);
            config.rewards_ID = ushort.Parse(data.rewards_ID);
            config.rewards_Num = uint.Parse(data.rewards_Num);
            ActivityExchangeConfigManager.Instance().Add(config);
        }
    }

    /// <summary>
    /// Top-level shape of the downloaded JSON; field names must match the JSON keys for JsonMapper
    /// to fill them.
    /// </summary>
    public class ActivityStructure
    {
        public string code;
        public string msg;
        public string version;
        public List<ActivityData_Exchange> datas;
    }
    /// <summary>
    /// One exchange row as delivered in the JSON, every field as text; AnalyzeActivityText converts
    /// the numeric ones.
    /// </summary>
    public class ActivityData_Exchange
    {
        public string activityID;
        public string activityTagID;
        public string Tagname;
        public string Label_the_priority;
        public string activity_type;
        public string start_time;
        public string end_time;
        public string Count;
        public string Condition_A;
        public string Condition_A_Num;
        public string Condition_B;
        public string Condition_B_Num;
        public string Condition_C;
        public string Condition_C_Num;
        public string Condition_D;
        public string Condition_D_Num;
        public string rewards_ID;
        public string rewards_Num;
        public string subContent;
    }
    /// <summary>
    /// Another string-only JSON row shape, with six groups of reward ID, count and level.
    /// </summary>
    public class ActivityData_Dhy
    {
        public string activityID;
        public string activityTagID;
        public string tagName;
        public string label_the_priority;
        public string activity_type;
        public string opening_time;
        public string end_time;
        public string Condition_A;
        public string Condition_B;
        public string neededLevel;
        public string canRev_num;
        public string consumption_item;
        public string consumption_item_num;
        public string rewards1_ID;
        public string rewards1_num;
        public string rewards1_level;
        public string rewards2_ID;
        public string rewards2_num;
        public string rewards2_level;
        public string rewards3_ID;
        public string rewards3_num;
        public string rewards3_level;
        public string rewards4_ID;
        public string rewards4_num;
        public string rewards4_level;
        public string rewards5_ID;
        public string rewards5_num;
        public string rewards5_level;
        public string rewards6_ID;
        public string rewards6_num;
        public string rewards6_level;
        public string job;//职业
        public string tagPic;
        public string isAdd;//是否在当前活动列表中增加图标
        public string subContent;
    }
}
