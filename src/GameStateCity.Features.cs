using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The city's menu openers and player-state handlers (hooked in OnEnter, unhooked in OnExit), and
/// the small feature parts whose open event the city serves: tower, union boss, world boss,
/// blood castle, union fight, escort and crystal land.
/// </summary>
public partial class GameStateCity
{
    // MOL point-card support flag from the server; non-zero: several cards may be charged.
    public ulong m_MOLChargeTag = 0;

    // A manor notice (fightId 0) that came while the union screen was closed; handed on once it
    // is open again.
    public static GCMobileUnionFightEndNtf ms_UnionFightEndNtfBackup = null;

    // Blood castle entries left today, from the server's castle info.
    public int bloodCastleRemainCount = 0;

    #region menus
    void HandleOnOpenMapLevelMenu()
    {
        ComponentSingleton<MainUI>.Ins.Hide();
        WorldMapManager.Instance().OnEnter();
    }

    void HandleOnOpenQualifyingMenu()
    {
        ComponentSingleton<MainUI>.Ins.Hide();
        ComponentSingleton<QualifyingUI>.Ins.Show();
        NetworkProxy.SendMsg(new CGMobileQualifyingBaseInfoReq());
    }

    #region Qualifying
    // The ranked challenge's duel is fought on the arena duel's level.
    const int QUALIFYING_LEVEL = 6016;
    // Crystals a prayer costs for each prayer made before (the first is free); no table holds it.
    // The server stand-in charges the same.
    public const int QUALIFYING_PRAY_COST = 10;

    // The role's qualifying data as the base info brought it, kept up by the later replies.
    QualifyingData m_qualifyingData = new QualifyingData();
    // When the role was made (seconds since GameInfo.TIME_START), as the base info brought it.
    uint m_createRoleTime;
    // The kind (0 a role, 1 a robot) of the rival last challenged.
    int m_qualifyTargetType;

    void OnEnter_Qualifying()
    {
        GUIGlobalEventHandler.Instance().OnQualifyChallengePlayer += HandleOnQualifyChallengePlayer;
        GUIGlobalEventHandler.Instance().OnQualifyRefreshChallengePlayers += HandleOnQualifyRefreshChallengePlayers;
        GUIGlobalEventHandler.Instance().OnQualifyActiveAddButton += HandleOnQualifyActiveAddButton;
        GUIGlobalEventHandler.Instance().OnQualifyRevertAgainTime += HandleOnQualifyRevertAgainTime;
        GUIGlobalEventHandler.Instance().OnQualifyRevertTodayCount += HandleOnQualifyRevertTodayCount;
        GUIGlobalEventHandler.Instance().OnRequestQualifyRecords += HandleOnRequestQualifyRecords;
        GUIGlobalEventHandler.Instance().OnRequestQualifyRankInfos += HandleOnRequestQualifyRankInfos;
        GUIGlobalEventHandler.Instance().OnRequestQualifyCheckPlayerEquipment += HandleOnRequestQualifyCheckPlayerEquipment;
        GUIGlobalEventHandler.Instance().OnBeginQualifyPray += HandleOnBeginQualifyPray;
        GUIGlobalEventHandler.Instance().OnCloseQualifyMenu += HandleOnCloseQualifyMenu;
        GUIGlobalEventHandler.Instance().OnQualifyGetAward += HandleOnQualifyGetAward;
        GUIGlobalEventHandler.Instance().OnRequestQualifyReward += HandleOnRequestQualifyReward;
        GUIGlobalEventHandler.Instance().OnMobileQualifyingWorshipReq = HandleOnMobileQualifyingWorshipReq;
        GlobalEvent.Instance().OnQualifyingBaseInfoRst += HandleOnQualifyingBaseInfoRst;
        GlobalEvent.Instance().OnQualifyingMatchChallengeTargetRst += HandleOnQualifyingMatchChallengeTargetRst;
        GlobalEvent.Instance().OnQualifyingChallengeRst += HandleOnQualifyingChallengeRst;
        GlobalEvent.Instance().OnQualifyingResetChallengeCDRst += HandleOnQualifyingResetChallengeCDRst;
        GlobalEvent.Instance().OnQualifyingResetLeftCountRst += HandleOnQualifyingResetLeftCountRst;
        GlobalEvent.Instance().OnQualifyingRankListRst += HandleOnQualifyingRankListRst;
        GlobalEvent.Instance().OnQualifyingChallengeRecordRst += HandleOnQualifyingChallengeRecordRst;
        GlobalEvent.Instance().OnQualifyingNewChallengeRecordNtf += HandleOnQualifyingNewChallengeRecordNtf;
        GlobalEvent.Instance().OnQualifyingRankListRoleInfoRst += HandleOnQualifyingRankListRoleInfoRst;
        GlobalEvent.Instance().OnQualifyingPrayRst += HandleOnQualifyingPrayRst;
        GlobalEvent.Instance().OnQualifyingPickRewardRst += HandleOnQualifyingPickRewardRst;
        GlobalEvent.Instance().OnQualifyingWorshipRst += HandleOnQualifyingWorshipRst;

        // Back from a qualifying duel, the qualifying screen opens again.
        if (GameInfo.Instance().BeforeBattlePage == GUIMenuConfig.E_UINameType.MenuQualifying)
        {
            HandleOnOpenQualifyingMenu();
        }
    }

    void OnExit_Qualifying()
    {
        GUIGlobalEventHandler.Instance().OnQualifyChallengePlayer -= HandleOnQualifyChallengePlayer;
        GUIGlobalEventHandler.Instance().OnQualifyRefreshChallengePlayers -= HandleOnQualifyRefreshChallengePlayers;
        GUIGlobalEventHandler.Instance().OnQualifyActiveAddButton -= HandleOnQualifyActiveAddButton;
        GUIGlobalEventHandler.Instance().OnQualifyRevertAgainTime -= HandleOnQualifyRevertAgainTime;
        GUIGlobalEventHandler.Instance().OnQualifyRevertTodayCount -= HandleOnQualifyRevertTodayCount;
        GUIGlobalEventHandler.Instance().OnRequestQualifyRecords -= HandleOnRequestQualifyRecords;
        GUIGlobalEventHandler.Instance().OnRequestQualifyRankInfos -= HandleOnRequestQualifyRankInfos;
        GUIGlobalEventHandler.Instance().OnRequestQualifyCheckPlayerEquipment -= HandleOnRequestQualifyCheckPlayerEquipment;
        GUIGlobalEventHandler.Instance().OnBeginQualifyPray -= HandleOnBeginQualifyPray;
        GUIGlobalEventHandler.Instance().OnCloseQualifyMenu -= HandleOnCloseQualifyMenu;
        GUIGlobalEventHandler.Instance().OnQualifyGetAward -= HandleOnQualifyGetAward;
        GUIGlobalEventHandler.Instance().OnRequestQualifyReward -= HandleOnRequestQualifyReward;
        GUIGlobalEventHandler.Instance().OnMobileQualifyingWorshipReq = null;
        GlobalEvent.Instance().OnQualifyingBaseInfoRst -= HandleOnQualifyingBaseInfoRst;
        GlobalEvent.Instance().OnQualifyingMatchChallengeTargetRst -= HandleOnQualifyingMatchChallengeTargetRst;
        GlobalEvent.Instance().OnQualifyingChallengeRst -= HandleOnQualifyingChallengeRst;
        GlobalEvent.Instance().OnQualifyingResetChallengeCDRst -= HandleOnQualifyingResetChallengeCDRst;
        GlobalEvent.Instance().OnQualifyingResetLeftCountRst -= HandleOnQualifyingResetLeftCountRst;
        GlobalEvent.Instance().OnQualifyingRankListRst -= HandleOnQualifyingRankListRst;
        GlobalEvent.Instance().OnQualifyingChallengeRecordRst -= HandleOnQualifyingChallengeRecordRst;
        GlobalEvent.Instance().OnQualifyingNewChallengeRecordNtf -= HandleOnQualifyingNewChallengeRecordNtf;
        GlobalEvent.Instance().OnQualifyingRankListRoleInfoRst -= HandleOnQualifyingRankListRoleInfoRst;
        GlobalEvent.Instance().OnQualifyingPrayRst -= HandleOnQualifyingPrayRst;
        GlobalEvent.Instance().OnQualifyingPickRewardRst -= HandleOnQualifyingPickRewardRst;
        GlobalEvent.Instance().OnQualifyingWorshipRst -= HandleOnQualifyingWorshipRst;
    }

    void HandleOnQualifyChallengePlayer(System.UInt64 uid, int type)
    {
        m_qualifyTargetType = type;
        GUIGlobalEvent.Instance().ActiveQualifyBtn(false);
        CGMobileQualifyingChallengeReq req = new CGMobileQualifyingChallengeReq();
        req.targetRoleId = uid;
        req.targtRoleType = type;
        NetworkProxy.SendMsg(req);
    }

    void HandleOnQualifyRefreshChallengePlayers()
    {
        NetworkProxy.SendMsg(new CGMobileQualifyingMatchChallengeTargetReq());
    }

    void HandleOnQualifyRevertAgainTime()
    {
        NetworkProxy.SendMsg(new CGMobileQualifyingResetChallengeCDReq());
    }

    void HandleOnQualifyRevertTodayCount()
    {
        NetworkProxy.SendMsg(new CGMobileQualifyingResetLeftCountReq());
    }

    void HandleOnRequestQualifyRecords()
    {
        NetworkProxy.SendMsg(new CGMobileQualifyingChallengeRecordReq());
    }

    void HandleOnRequestQualifyRankInfos()
    {
        NetworkProxy.SendMsg(new CGMobileQualifyingRankListReq());
    }

    void HandleOnRequestQualifyCheckPlayerEquipment(bool isranklistitem, int rank, System.UInt64 roleUId, uint robotdataid)
    {
        CGMobileQualifyingRankListRoleInfoReq req = new CGMobileQualifyingRankListRoleInfoReq();
        req.isRankListItem = isranklistitem;
        req.rank = (uint)rank;
        req.roleUID = roleUId;
        req.roleRobotDataId = robotdataid;
        NetworkProxy.SendMsg(req);
    }

    void HandleOnBeginQualifyPray()
    {
        NetworkProxy.SendMsg(new CGMobileQualifyingPrayReq());
    }

    void HandleOnCloseQualifyMenu()
    {
        GUIHelper.CheckDailyTaskBeforeOpenMainUI(() =>
        {
            ComponentSingleton<QualifyingUI>.Ins.Hide();
        });
    }

    void HandleOnQualifyGetAward()
    {
        NetworkProxy.SendMsg(new CGMobileQualifyingPickRewardReq());
    }

    void HandleOnMobileQualifyingWorshipReq(int rank, System.UInt64 uId)
    {
        CGMobileQualifyingWorshipReq req = new CGMobileQualifyingWorshipReq();
        req.rankIndex = (uint)rank;
        req.targetRoleUID = uId;
        NetworkProxy.SendMsg(req);
    }

    /// <summary>
    /// The daily reward of the role's rank, and that of the next better row of the table.
    /// </summary>
    void HandleOnRequestQualifyReward()
    {
        int coin, honor, nextCoin = 0, nextHonor = 0;
        string nextDes = null;
        int row = QualifyingRewardConfigManager.Instance().GetReward((int)m_qualifyingData.currentRank, out coin, out honor);
        int nextRank = QualifyingRewardConfigManager.Instance().GetRankMinOfRow(row - 1);
        if (nextRank > 0)
        {
            QualifyingRewardConfigManager.Instance().GetReward(nextRank, out nextCoin, out nextHonor);
            nextDes = GUIHelper.ParseStringTable(1016019, nextRank, nextCoin, nextHonor);
        }
        GUIGlobalEvent.Instance().RefreshQualifyDetail(coin, honor, nextCoin, nextHonor, nextDes);
    }

    void RefreshQualifyCounts()
    {
        GUIGlobalEvent.Instance().RefreshQualifyRemainCountAndAgainTime(m_qualifyingData.leftCount, MsgType.QUALIFYING_DEFAULT_CHALLENGE_NUM,
            m_qualifyingData.lastChallengeCdTime, MsgType.QUALIFYING_RESET_CHALLENGE_CD_COST_NUM, MsgType.QUALIFYING_RESET_CHALLENGE_LEFT_COUNT_COSY_NUM);
    }

    // The challenge wait is over: it is 0 now.
    void HandleOnQualifyActiveAddButton()
    {
        m_qualifyingData.lastChallengeCdTime = 0;
        RefreshQualifyCounts();
    }

    void RefreshQualifyPray()
    {
        QualifyPrayStatus status = m_qualifyingData.buffLeftTime > 0 ? QualifyPrayStatus.Praying : QualifyPrayStatus.CanPray;
        GUIGlobalEvent.Instance().RefreshQualifyPrayBuff(status, (uint)(m_qualifyingData.prayCount * QUALIFYING_PRAY_COST), m_qualifyingData.buffLeftTime, m_qualifyingData.buffId);
    }

    // The rank reward is taken once a reward day, which ends at 21:00, and a role made since the
    // last 21:00 waits for the next (NotificationManager's rule): the seconds until the next 21:00
    // while it may not be taken.
    void RefreshQualifyAward()
    {
        uint toNine = NotificationManager.Instance().getPickRewardLeftTime();
        uint now = (uint)(System.DateTime.Now - GameInfo.TIME_START).TotalSeconds;
        bool canPick = now + toNine - m_qualifyingData.lastDailyRewardPickTime > 86400 && NotificationManager.Instance().checkNewPlayerCanPickReward((int)m_createRoleTime);
        GUIGlobalEvent.Instance().RefreshQualifyAwardLeftTime(canPick ? 0 : toNine);
    }

    void HandleOnQualifyingBaseInfoRst(int rst, QualifyingData QualifyingInfo, uint createRoleTime)
    {
        m_qualifyingData = QualifyingInfo;
        m_createRoleTime = createRoleTime;
        if (!ComponentSingleton<QualifyingUI>.Ins.IsShow)
        {
            return;
        }
        GUIGlobalEvent.Instance().RefreshQualifyMyRank((int)QualifyingInfo.currentRank);
        GUIGlobalEvent.Instance().RefreshQualifyMyInfos((E_JOB_TYPE)MyPlayerInfo.Instance().JobType, MyPlayerInfo.Instance().ServerPower, MyPlayerInfo.Instance().Name, QualifyingInfo.worshipTimes);
        GUIGlobalEvent.Instance().RefreshQualifyHonor((int)MyPlayerInfo.Instance().MyAssetProperty.honor);
        RefreshQualifyCounts();
        RefreshQualifyPray();
        RefreshQualifyAward();
        HandleOnRequestQualifyReward();
        HandleOnQualifyRefreshChallengePlayers();
    }

    void HandleOnQualifyingMatchChallengeTargetRst(QualifyingChallengeTarget[] items)
    {
        List<QualifyChallengePlayer> players = new List<QualifyChallengePlayer>();
        foreach (QualifyingChallengeTarget t in items)
        {
            if (t.roleUID == 0)
            {
                continue;
            }
            players.Add(new QualifyChallengePlayer { uid = t.roleUID, type = 0, rank = (int)t.rank, name = t.roleName, job = (E_JOB_TYPE)t.roleJob, level = t.roleLevel, force = (int)t.fightNum });
        }
        GUIGlobalEvent.Instance().RefreshQualifyChallengePlayers(players.ToArray());
    }

    /// <summary>
    /// A challenge granted: the rival joins (a robot with its extra properties) and the duel's
    /// level loads; back in the city the qualifying screen opens again.
    /// </summary>
    void HandleOnQualifyingChallengeRst(int rst, uint newSystemRank, RemotePlayerInfo remotePlayerInfo, RobotRoleExtraAttr robotExtraAttr)
    {
        if (rst != 0)
        {
            GUIGlobalEvent.Instance().ActiveQualifyBtn(true);
            Helper.ShowOpFeedback(rst);
            return;
        }
        m_qualifyingData.currentRank = newSystemRank;
        PlayerInfoManager.Instance().Clear();
        if (m_qualifyTargetType == 1)
        {
            PlayerInfoManager.Instance().AddRemoteRobotInfo(remotePlayerInfo, robotExtraAttr.attrs);
        }
        else
        {
            PlayerInfoManager.Instance().AddRemotePlayerInfo(remotePlayerInfo);
        }
        GameInfo.Instance().PVPOpponentID = remotePlayerInfo.playerID;
        GameInfo.Instance().BeforeBattlePage = GUIMenuConfig.E_UINameType.MenuQualifying;
        GameDirector.Instance().ChangeGameState(EGameState.Loading, QUALIFYING_LEVEL);
    }

    void HandleOnQualifyingResetChallengeCDRst(int rst)
    {
        if (rst != 0)
        {
            Helper.ShowOpFeedback(rst);
            return;
        }
        m_qualifyingData.lastChallengeCdTime = 0;
        RefreshQualifyCounts();
    }

    void HandleOnQualifyingResetLeftCountRst(int rst, byte leftCount, byte resetChallengeLeftCountTimes)
    {
        if (rst != 0)
        {
            Helper.ShowOpFeedback(rst);
            return;
        }
        m_qualifyingData.leftCount = leftCount;
        RefreshQualifyCounts();
    }

    void HandleOnQualifyingRankListRst(byte pageIndex, QualifyingRankListItem[] items)
    {
        List<QualifyRankPlayer> players = new List<QualifyRankPlayer>();
        foreach (QualifyingRankListItem t in items)
        {
            if (t.rank == 0)
            {
                continue;
            }
            players.Add(new QualifyRankPlayer { rank = (int)t.rank, uid = t.roleUID, robotDataId = t.robotDataId, name = t.roleName, job = (E_JOB_TYPE)t.roleJob, level = t.roleLevel, force = (int)t.fightNum, worshipTimes = t.worshipTimes });
        }
        GUIGlobalEvent.Instance().RefreshQualifyRankPlayers(players.ToArray());
    }

    void HandleOnQualifyingChallengeRecordRst(ushort pageIndex, QualifyingChallengeRecord[] items)
    {
        List<QualifyRecord> records = new List<QualifyRecord>();
        foreach (QualifyingChallengeRecord t in items)
        {
            if (t.recordTime == 0)
            {
                continue;
            }
            records.Add(new QualifyRecord { time = System.DateTimeOffset.FromUnixTimeSeconds(t.recordTime).LocalDateTime, isChallenger = t.isChallenger, rivalName = t.targetRoleName, rivalJob = (E_JOB_TYPE)t.targetRoleJob, isWin = t.isWin, rank = (int)t.newRank });
        }
        GUIGlobalEvent.Instance().RefreshQualifyRecords(records.ToArray());
    }

    // A challenge made or taken: the role's rank follows it.
    void HandleOnQualifyingNewChallengeRecordNtf(QualifyingChallengeRecord newRecord)
    {
        m_qualifyingData.currentRank = newRecord.newRank;
        if (ComponentSingleton<QualifyingUI>.Ins.IsShow)
        {
            GUIGlobalEvent.Instance().RefreshQualifyMyRank((int)newRecord.newRank);
        }
    }

    void HandleOnQualifyingRankListRoleInfoRst(uint rank, RemotePlayerInfo remoteInfo, bool isranklistitem)
    {
        GUIGlobalEvent.Instance().RefreshQualifyPlayerEquipment(rank, remoteInfo, isranklistitem);
    }

    void HandleOnQualifyingPrayRst(int rst, uint buffId, uint buffLeftTime, uint prayCount)
    {
        if (rst != 0)
        {
            Helper.ShowOpFeedback(rst);
            return;
        }
        m_qualifyingData.buffId = buffId;
        m_qualifyingData.buffLeftTime = buffLeftTime;
        m_qualifyingData.prayCount = (ushort)prayCount;
        RefreshQualifyPray();
    }

    void HandleOnQualifyingPickRewardRst(int rst)
    {
        if (rst != 0)
        {
            Helper.ShowOpFeedback(rst);
            return;
        }
        m_qualifyingData.lastDailyRewardPickTime = (uint)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        RefreshQualifyAward();
    }

    // A worship made: the rank list again, with its worships.
    void HandleOnQualifyingWorshipRst(uint rank, ulong roleid)
    {
        HandleOnRequestQualifyRankInfos();
    }
    #endregion

    void HandleOnOpenTowerMenu()
    {
        ComponentSingleton<MainUI>.Ins.Hide();
        ComponentSingleton<TowerUI>.Ins.Show();
        NetworkProxy.SendGetTowerInfoReq();
    }

    void HandleOnOpenCommonAndBagMenu()
    {
        Helper.QuickOpenMenu(E_COMMON_UI.BAG);
    }

    void HandleOnOpenMailMenu()
    {
        ComponentSingleton<MailUI>.Ins.Show();
        MailManager.Instance().Init();
    }

    // MailUI's exit button.
    void HandleOnCloseMailMenu()
    {
        ComponentSingleton<MailUI>.Ins.Hide();
    }

    // The mall opens over the main screen (the routine and daily task links open it the same way),
    // so closing it leaves the main screen there.
    void HandleOnOpenStoreMenu()
    {
        ItemMallManager.Instance().SetStoreType(E_ItemMallType.RedCrystal, E_StoreSubType.All, 0);
    }

    // The main screen has opened: its hero, money, action points, experience and timers are filled
    // again (the role's details came at its selection, before the main screen heard them).
    void HandleOnOpenMainMenu()
    {
        MyPlayerInfo player = MyPlayerInfo.Instance();
        GUIGlobalEvent.Instance().RefreshHeroInfo((E_JOB_TYPE)player.JobType, player.Name, player.Level);
        GUIGlobalEvent.Instance().RefreshCoin(player.MyAssetProperty.gold);
        GUIGlobalEvent.Instance().RefreshActionPoint((int)player.MyAssetProperty.ap, AssetProperty.MAX_AP, 0);
        GUIGlobalEvent.Instance().RefreshExp(player.Exp, ActorHelper.CalcLevelExp(player.Level), false);
        upDateOnlieneState();
        ExamineRedTip();
    }
    #endregion

    #region action point
    // Buying action points: the server first says how many buys are used today, and the reply
    // (GlobalEventHandler) fills the buy box; its OK and Cancel come back here.
    void HandleOnAddActionPoint()
    {
        NetworkProxy.SendMsg(new CGGetAddActionPointStatusReq());
    }

    void OnActionPointConfirm()
    {
        // The buys left today are the server's to judge; its refusal comes back as the result.
        AddAPConfig apConfig = AddAPConfigManager.Instance().GetAPConfigFromCSV(MyPlayerInfo.Instance().addApTimes + 1);
        if (apConfig != null && apConfig.cost_crystal > (int)MyPlayerInfo.Instance().MyAssetProperty.totalCrystal)
        {
            AutoBuyManager.Instance().gotoCharge();
            return;
        }
        NetworkProxy.SendMsg(new CGAddActionPointByCrystal());
    }

    void OnActionPointCancel()
    {
        MenuPlatform.Ins.OpenAllCacheMenus();
    }

    // 0: bought; otherwise the buy failed. Either way the buy box is refreshed from the server.
    void HandleOnAddActionPointByCrystal(int res)
    {
        if (res == 0)
        {
            GUISFXHelper.PlaySFX(E_SfxType.jiangli_lingqu);
        }
        else
        {
            Helper.ShowOpFeedback(res);
        }
        HandleOnAddActionPoint();
    }
    #endregion

    #region player
    // An item picked up in the city goes into the bag slot the server names.
    void HandleOnPickItem(bool bSucceed, int iRgnSrc, int iRgnTgt, BagType bagType, byte bySlotTgt, ItemInMsg_CSharp itemSrc, ItemInMsg_CSharp itemTgt)
    {
        if (!bSucceed || itemTgt == null)
        {
            return;
        }
        BagManager.Instance().addItemToBag(bagType, bySlotTgt, itemTgt);
    }

    void HandleOnAddExp(uint uiActorID, int iAddExp, uint uiCurrExp)
    {
        MyPlayerInfo player = MyPlayerInfo.Instance();
        if (player.ID != uiActorID)
        {
            return;
        }
        player.Exp = (int)uiCurrExp;
        GUIGlobalEvent.Instance().RefreshExp(player.Exp, ActorHelper.CalcLevelExp(player.Level), iAddExp > 0);
    }

    // The level itself is stored by GlobalEventHandler; the city refreshes what depends on it.
    void HandleOnLevelUp(uint uiActorID, uint uiLevel)
    {
        MyPlayerInfo player = MyPlayerInfo.Instance();
        if (player.ID != uiActorID)
        {
            return;
        }
        GUIGlobalEvent.Instance().RefreshExp(player.Exp, ActorHelper.CalcLevelExp((int)uiLevel), false);
        getTasksinfo();
        RefreshDailyTasksTips();
    }
    #endregion

    #region tower
    void OnEnter_Tower()
    {
        GUIGlobalEventHandler.Instance().OnOpenTowerMenu += HandleOnOpenTowerMenu;
        GlobalEvent.Instance().OnLocalTowerInfoRes += HandleOnLocalTowerInfoRes;
        GlobalEvent.Instance().OnTowerInfoRes += HandleOnTowerInfoRes;
        GUIGlobalEventHandler.Instance().OnExitTowerMenu += HandleOnExitTowerMenu;
        GUIGlobalEventHandler.Instance().OnTowerStart += HandleOnTowerStart;
        GUIGlobalEventHandler.Instance().OnGetTowerPVEReward += HandleOnGetTowerPVEReward;
        GUIGlobalEventHandler.Instance().OnAddEnergyPoint += HandleOnAddEnergyPoint;
        GlobalEvent.Instance().OnChallengeTowerRes += HandleOnChallengeTowerRes;

        // Back from a floor's fight: the tower opens again.
        if (GameInfo.Instance().BeforeBattlePage == GUIMenuConfig.E_UINameType.MenuTower)
        {
            HandleOnOpenTowerMenu();
        }
    }

    void OnExit_Tower()
    {
        GUIGlobalEventHandler.Instance().OnOpenTowerMenu -= HandleOnOpenTowerMenu;
        GlobalEvent.Instance().OnLocalTowerInfoRes -= HandleOnLocalTowerInfoRes;
        GlobalEvent.Instance().OnTowerInfoRes -= HandleOnTowerInfoRes;
        GUIGlobalEventHandler.Instance().OnExitTowerMenu -= HandleOnExitTowerMenu;
        GUIGlobalEventHandler.Instance().OnTowerStart -= HandleOnTowerStart;
        GUIGlobalEventHandler.Instance().OnGetTowerPVEReward -= HandleOnGetTowerPVEReward;
        GUIGlobalEventHandler.Instance().OnAddEnergyPoint -= HandleOnAddEnergyPoint;
        GlobalEvent.Instance().OnChallengeTowerRes -= HandleOnChallengeTowerRes;
    }
    #endregion

    #region union boss / world boss
    // The quick-enter buttons of the main screen: the union boss opens the union screen on its
    // boss tab, the dungeon boss asks for the kingdom boss, the world boss opens its screen.
    void HandleOnQuickEnterUnionBoss(MainUI.E_QUICK_ENTER_TYPE type)
    {
        switch (type)
        {
            case MainUI.E_QUICK_ENTER_TYPE.UNION:
                Helper.QuickOpenMenu(E_COMMON_UI.UNION);
                GUIGlobalEvent.Instance().ClickUnionMenu(2);
                break;
            case MainUI.E_QUICK_ENTER_TYPE.DUNGEON_BOSS:
                HandlerRequestDungeonBossInfo();
                break;
            case MainUI.E_QUICK_ENTER_TYPE.WORLD_BOSS:
                HandleOnOpenWorldBossMenu();
                break;
        }
    }

    // The union screen's boss page: it asks for the union's boss state; summoning a boss pays
    // its cost from the union's money, joining enters the fight running. The server's answer names
    // the boss whose level is then loaded, which the union boss policy reads.
    int m_iUnionFightingBossIndex;

    void HandleOnRequestUnionBossMenu()
    {
        NetworkProxy.SendUnionBossInfoReq(UnionManager.Instance().GetUnionID());
    }

    void HandleOnUnionBossInfoRst(MobileUnionMemberBossFightInfo memberBossFightInfo, MobileUnionBossInfo unionBossInfo)
    {
        m_iUnionFightingBossIndex = unionBossInfo.currentFightingBossIndex;
    }

    void HandleOnOpenUnionBoss(int id)
    {
        UnionBossConfig cfg = UnionBossConfigManager.Instance().GetUnionBossCfg(id);
        if (cfg != null)
        {
            NetworkProxy.SendUnionBossFightingReq((uint)id, (uint)cfg.Cost);
        }
    }

    void HandleOnApplyJoinUnionBossFight()
    {
        if (m_iUnionFightingBossIndex != 0)
        {
            NetworkProxy.SendUnionBossFightingReq((uint)m_iUnionFightingBossIndex, 0);
        }
    }

    void HandleOnUnionBossFightingRst(int iRst, uint uiBossTypeID)
    {
        if (iRst == 0)
        {
            GameInfo.Instance().UnionBossID = (int)uiBossTypeID;
            // The union screen is left now, while the city still runs (its manager brings the main
            // screen back, which needs the city); the boss's level follows.
            LeaveUnionScreen();
        }
    }

    void OnEnter_UnionBoss()
    {
        GUIGlobalEventHandler.Instance().OnQuickEnterUnionBoss += HandleOnQuickEnterUnionBoss;
        GUIGlobalEventHandler.Instance().OnRequestUnionBossMenu += HandleOnRequestUnionBossMenu;
        GUIGlobalEventHandler.Instance().OnOpenUnionBoss += HandleOnOpenUnionBoss;
        GUIGlobalEventHandler.Instance().OnApplyJoinUnionBossFight += HandleOnApplyJoinUnionBossFight;
        GlobalEvent.Instance().OnUnionBossInfoRst += HandleOnUnionBossInfoRst;
        GlobalEvent.Instance().OnUnionBossFightingRst += HandleOnUnionBossFightingRst;
    }

    void OnExit_UnionBoss()
    {
        GUIGlobalEventHandler.Instance().OnQuickEnterUnionBoss -= HandleOnQuickEnterUnionBoss;
        GUIGlobalEventHandler.Instance().OnRequestUnionBossMenu -= HandleOnRequestUnionBossMenu;
        GUIGlobalEventHandler.Instance().OnOpenUnionBoss -= HandleOnOpenUnionBoss;
        GUIGlobalEventHandler.Instance().OnApplyJoinUnionBossFight -= HandleOnApplyJoinUnionBossFight;
        GlobalEvent.Instance().OnUnionBossInfoRst -= HandleOnUnionBossInfoRst;
        GlobalEvent.Instance().OnUnionBossFightingRst -= HandleOnUnionBossFightingRst;
    }

    void HandleOnOpenWorldBossMenu()
    {
        ComponentSingleton<MainUI>.Ins.Hide();
        ComponentSingleton<WorldBossUI>.Ins.Show();
        NetworkProxy.SendWorldBossListReq();
    }

    void OnEnter_WorldBoss()
    {
        GUIGlobalEventHandler.Instance().OnOpenWorldBossMenu += HandleOnOpenWorldBossMenu;
        GlobalEvent.Instance().OnWorldBossListRst += HandleOnWorldBossListRst;
        GUIGlobalEventHandler.Instance().OnEnterWorldBossLevelReq += HandleOnEnterWorldBossLevelReq;
        GlobalEvent.Instance().OnJoinWorldBossFightRst += HandleOnJoinWorldBossFightRst;
    }

    void OnExit_WorldBoss()
    {
        GUIGlobalEventHandler.Instance().OnOpenWorldBossMenu -= HandleOnOpenWorldBossMenu;
        GlobalEvent.Instance().OnWorldBossListRst -= HandleOnWorldBossListRst;
        GUIGlobalEventHandler.Instance().OnEnterWorldBossLevelReq -= HandleOnEnterWorldBossLevelReq;
        GlobalEvent.Instance().OnJoinWorldBossFightRst -= HandleOnJoinWorldBossFightRst;
    }
    #endregion

    #region union fight
    // The manor fight quick-enter button opens the union screen on its manors.
    void HandleOnUnionBossFight()
    {
        Helper.QuickOpenMenu(E_COMMON_UI.UNION);
        GUIGlobalEventHandler.Instance().RefreshUnionManor();
    }

    // The manor page's fight entry asks to join the fight; once the server lets the union in,
    // the union screen is left while the city still runs, and the fight's level follows.
    void HandleOnRequestEnterManorFight(int fightID)
    {
        NetworkProxy.SendMsg(new CGMobileUnionFightReq { fightId = (byte)fightID });
    }

    void HandleOnUnionJoinFightRst(GCMobileUnionFightRst msg)
    {
        if (msg.rst == 0)
        {
            LeaveUnionScreen();
        }
    }

    // The union screen is a page of the frame, or (from the main screen's union button) the
    // union system's own.
    void LeaveUnionScreen()
    {
        CommonUIManager.Instance().ClearCurManager();
        if (UnionManager.Instance().InUnionMark)
        {
            UnionManager.Instance().OnExit();
        }
    }

    void OnEnter_UnionFight()
    {
        GUIGlobalEventHandler.Instance().OnQuickEnterUnionFight += HandleOnUnionBossFight;
        GUIGlobalEventHandler.Instance().OnRequestEnterManorFight += HandleOnRequestEnterManorFight;
        GlobalEvent.Instance().OnUnionJoinFightRst += HandleOnUnionJoinFightRst;
    }

    void OnExit_UnionFight()
    {
        GUIGlobalEventHandler.Instance().OnQuickEnterUnionFight -= HandleOnUnionBossFight;
        GUIGlobalEventHandler.Instance().OnRequestEnterManorFight -= HandleOnRequestEnterManorFight;
        GlobalEvent.Instance().OnUnionJoinFightRst -= HandleOnUnionJoinFightRst;
        ms_UnionFightEndNtfBackup = null;
    }

    // A parked manor notice is handed on once the union screen shows: the manors are asked for
    // again.
    void Update_UnionFight()
    {
        if (ms_UnionFightEndNtfBackup == null || !ComponentSingleton<UnionUI>.Ins.IsShowAndActive())
        {
            return;
        }
        ms_UnionFightEndNtfBackup = null;
        GUIGlobalEventHandler.Instance().RefreshUnionManor();
    }
    #endregion

    #region blood castle
    void HandleOnOpenBloodCastle()
    {
        ComponentSingleton<ActivityUI>.Ins.Hide();
        ComponentSingleton<MainUI>.Ins.Hide();
        ComponentSingleton<BloodCastleUI>.Ins.Show();
        NetworkProxy.SendGetBloodyCastleInfoReq();
    }

    void HandleOnExitBloodMatchUI()
    {
        GUIHelper.CheckDailyTaskBeforeOpenMainUI(delegate
        {
            ComponentSingleton<BloodCastleUI>.Ins.Hide(true);
        });
    }

    void HandleOnBloodCastleInfoRst(GCGetBloodyCastleInfoRst msg)
    {
        bloodCastleRemainCount = (int)msg.leftTimes;
        GUIGlobalEvent.Instance().RefreshCastleInfe((int)msg.leftTimes, bloodCastleMaxCount, msg.maxScore);
    }

    void HandleOnBloodCastleStartMatch()
    {
        GUIGlobalEvent.Instance().RefreshBloodCastleStartMatch(null);
    }

    void HandleOnBloodCastleCanceMatch(int cancecode)
    {
        GUIGlobalEvent.Instance().RefreshBloodCastleCanceMatch();
    }

    // The castle's sweep: its level's sweep; the reply of that level goes to the castle screen.
    void HandleOnRequestWipeBloodCastleLevel()
    {
        CGMobileCopySweepReq req = new CGMobileCopySweepReq();
        req.levelTypeID = (uint)LevelConfigManager.Instance().GetLevelConfigByLevelType(ELevelType.BloodCastle).ID;
        NetworkProxy.SendMsg(req, true, false);
    }

    void HandleOnBloodCastleWipeOutData(GCMobileCopySweepRst msg)
    {
        if (msg.sweepRst == 0 && msg.levelTypeID == (uint)LevelConfigManager.Instance().GetLevelConfigByLevelType(ELevelType.BloodCastle).ID)
        {
            GUIGlobalEvent.Instance().RefreshBloodWipeOutDatas(msg);
        }
    }

    // The castle's team is complete: after the count-down the level loads, and the castle screen
    // opens again on returning.
    void BloodCastleTeamMatchSucceed(int iLevelID)
    {
        GameObject coolDownObj = TimeCoolDown.CreateTCDGameObjec("BloodCastleTimeCoolDown");
        TimeCoolDown coolDown = TimeCoolDown.Begin(coolDownObj, 4f);
        coolDown.OnFinish = () =>
        {
            GameInfo.Instance().BeforeBattlePage = GUIMenuConfig.E_UINameType.MenuBloodCastle;
            GameDirector.Instance().ChangeGameState(EGameState.Loading, iLevelID);
        };
    }

    void OnEnter_BloodCastle()
    {
        GUIGlobalEventHandler.Instance().OnOpenBloodCastle += HandleOnOpenBloodCastle;
        GUIGlobalEventHandler.Instance().OnExitBloodMatchUI += HandleOnExitBloodMatchUI;
        GlobalEvent.Instance().OnBloodCastleInfoRst += HandleOnBloodCastleInfoRst;
        GlobalEvent.Instance().OnBloodCastleStartMatch += HandleOnBloodCastleStartMatch;
        GlobalEvent.Instance().OnBloodCastleCanceMatch += HandleOnBloodCastleCanceMatch;
        GUIGlobalEventHandler.Instance().OnRequestWipeBloodCastleLevel += HandleOnRequestWipeBloodCastleLevel;
        GlobalEvent.Instance().OnRefreshWipeOutData += HandleOnBloodCastleWipeOutData;
        if (GameInfo.Instance().BeforeBattlePage == GUIMenuConfig.E_UINameType.MenuBloodCastle)
        {
            HandleOnOpenBloodCastle();
        }
    }

    void OnExit_BloodCastle()
    {
        GUIGlobalEventHandler.Instance().OnOpenBloodCastle -= HandleOnOpenBloodCastle;
        GUIGlobalEventHandler.Instance().OnExitBloodMatchUI -= HandleOnExitBloodMatchUI;
        GlobalEvent.Instance().OnBloodCastleInfoRst -= HandleOnBloodCastleInfoRst;
        GlobalEvent.Instance().OnBloodCastleStartMatch -= HandleOnBloodCastleStartMatch;
        GlobalEvent.Instance().OnBloodCastleCanceMatch -= HandleOnBloodCastleCanceMatch;
        GUIGlobalEventHandler.Instance().OnRequestWipeBloodCastleLevel -= HandleOnRequestWipeBloodCastleLevel;
        GlobalEvent.Instance().OnRefreshWipeOutData -= HandleOnBloodCastleWipeOutData;
    }
    #endregion

    #region escort / crystal land
    void HandleOnOpenEscortDartCarUI(bool open)
    {
        if (open)
        {
            ComponentSingleton<MainUI>.Ins.Hide();
            ComponentSingleton<EscortDartCarUI>.Ins.Show();
        }
        else
        {
            GUIHelper.CheckDailyTaskBeforeOpenMainUI(() =>
            {
                ComponentSingleton<EscortDartCarUI>.Ins.Hide();
            });
        }
    }

    void OnEnter_Escort()
    {
        GlobalEvent.Instance().OnOpenEscortDartCarUI += HandleOnOpenEscortDartCarUI;
        GUIGlobalEventHandler h = GUIGlobalEventHandler.Instance();
        h.OnRequestSelfEscortInfo += RequestSelfEscortInfo;
        h.OnRequestSelectEscort += RequestSelectEscort;
        h.OnRequestCancelSelectEscort += RequestCancelSelectEscort;
        h.OnRequestsetCanBePlunderList += NetworkProxy.SendGetCanBePlunderListReq;
        h.OnRequestsetPlunderEscortInfo += RequestPlunderEscortInfo;
        h.OnRequestStartEscortOrPlunder += RequestStartEscortOrPlunder;
        GlobalEvent g = GlobalEvent.Instance();
        g.OnStartEscortOrPlunderRst += HandleOnStartEscortOrPlunderRst;
        g.OnEscortResultNtf += HandleOnEscortResultNtf;
        g.OnGetSelfEscortInfoRst += HandleOnGetSelfEscortInfoRst;
        g.OnSelectEscortRst += HandleOnSelectEscortRst;
        g.OnCancelSelectEscortRst += HandleOnCancelSelectEscortRst;
        g.OnGetCanBePlunderListRst += HandleOnGetCanBePlunderListRst;
        g.OnGetPlunderEscortInfoRst += GUIGlobalEvent.Instance().GetPlunderEscortInfoRst;
    }
    void OnExit_Escort()
    {
        GlobalEvent.Instance().OnOpenEscortDartCarUI -= HandleOnOpenEscortDartCarUI;
        GUIGlobalEventHandler h = GUIGlobalEventHandler.Instance();
        h.OnRequestSelfEscortInfo -= RequestSelfEscortInfo;
        h.OnRequestSelectEscort -= RequestSelectEscort;
        h.OnRequestCancelSelectEscort -= RequestCancelSelectEscort;
        h.OnRequestsetCanBePlunderList -= NetworkProxy.SendGetCanBePlunderListReq;
        h.OnRequestsetPlunderEscortInfo -= RequestPlunderEscortInfo;
        h.OnRequestStartEscortOrPlunder -= RequestStartEscortOrPlunder;
        GlobalEvent g = GlobalEvent.Instance();
        g.OnStartEscortOrPlunderRst -= HandleOnStartEscortOrPlunderRst;
        g.OnEscortResultNtf -= HandleOnEscortResultNtf;
        g.OnGetSelfEscortInfoRst -= HandleOnGetSelfEscortInfoRst;
        g.OnSelectEscortRst -= HandleOnSelectEscortRst;
        g.OnCancelSelectEscortRst -= HandleOnCancelSelectEscortRst;
        g.OnGetCanBePlunderListRst -= HandleOnGetCanBePlunderListRst;
        g.OnGetPlunderEscortInfoRst -= GUIGlobalEvent.Instance().GetPlunderEscortInfoRst;
    }

    // The escort screen's requests go to the server; its replies go back to the screen.
    void RequestSelfEscortInfo()
    {
        NetworkProxy.SendMsg(new CGGetSelfEscortInfoReq());
    }

    void RequestSelectEscort(bool isCrystal)
    {
        NetworkProxy.SendMsg(new CGSelectEscortReq { isCrystalEscort = isCrystal });
    }

    void RequestCancelSelectEscort(uint escortId)
    {
        NetworkProxy.SendMsg(new CGCancelSelectEscortReq { escortId = escortId });
    }

    void RequestPlunderEscortInfo(ulong escortOwnerId, string escortOwnerName)
    {
        NetworkProxy.SendMsg(new CGGetPlunderEscortInfoReq { escortOwnerId = escortOwnerId, escortOwnerName = escortOwnerName });
    }

    // The escort screen's start (own cart) and plunder (another role's cart) buttons.
    void RequestStartEscortOrPlunder(bool isEscort, ulong escortOwnerId, uint escortId, bool crystalEscort)
    {
        NetworkProxy.SendMsg(new CGStartEscortOrPlunderReq { isEscort = isEscort, escortOwnerId = escortOwnerId, crystalEscort = crystalEscort });
    }

    // The cart is on the road (or the plunder is made): which side the role is on, for the screens.
    void HandleOnStartEscortOrPlunderRst(bool isEscort)
    {
        GameInfo.Instance().m_isEscortOrPlunder = isEscort;
        GUIGlobalEvent.Instance().StartEscortOrPlunderRst(isEscort);
    }

    // An escort (or plunder) has ended: its result screen with what it brought.
    void HandleOnEscortResultNtf(int result, uint exp, uint gold)
    {
        ComponentSingleton<EscortResultUI>.Ins.Show();
        GUIGlobalEvent.Instance().EscortResultNtf(result, exp, gold);
    }

    void HandleOnGetSelfEscortInfoRst(EscortData d)
    {
        GUIGlobalEvent.Instance().GetSelfEscortInfoRst(d.escortId, d.progress, d.escortCount, d.maxEscortCount, d.crystalEscortCount,
            d.maxCrystalEscortCount, d.plunderCount, d.maxPlunderCount, d.canPickProgressReward, d.progressRewardId);
    }

    void HandleOnSelectEscortRst(bool isCrystal, uint escortId)
    {
        GUIGlobalEvent.Instance().SelectEscortRst(escortId);
    }

    void HandleOnCancelSelectEscortRst(uint escortId)
    {
        GUIGlobalEvent.Instance().CancelSelectEscortRst();
    }

    // The list's empty entries (no role) are left out; the screen keys the carts by their owner.
    void HandleOnGetCanBePlunderListRst(CanBePlunderEscort[] list)
    {
        Dictionary<ulong, CanBePlunderEscort> carts = new Dictionary<ulong, CanBePlunderEscort>();
        foreach (CanBePlunderEscort cart in list)
        {
            if (cart != null && cart.roleId != 0)
            {
                carts[cart.roleId] = cart;
            }
        }
        GUIGlobalEvent.Instance().GetCanBePlunderListRst(carts);
    }

    // Crystal land: the main screen's entrance and the routine task open its screen; its enter
    // button goes into the crystal land's level on the line it names.
    void OnEnter_CrystalLand()
    {
        GlobalEvent.Instance().OpenCrystalLandUI = HandleOnOpenCrystalLandUI;
        GUIGlobalEventHandler.Instance().OnCrystalLandEnterGameDelegate += HandleOnCrystalLandEnterGame;
    }

    void HandleOnOpenCrystalLandUI()
    {
        ComponentSingleton<CrystalLandUI>.Ins.Show();
    }

    void HandleOnCrystalLandEnterGame(int selectId)
    {
        LevelConfig cfg = LevelConfigManager.Instance().GetLevelConfigByLevelType(ELevelType.CrystalLand);
        if (cfg != null)
        {
            MyPlayerInfo.Instance().Line = selectId;
            NetworkProxy.SendEnterCopyRequest((uint)cfg.ID, crystalGatherLine: selectId);
        }
    }

    void OnExit_CrystalLand()
    {
        GlobalEvent.Instance().OpenCrystalLandUI = null;
        GUIGlobalEventHandler.Instance().OnCrystalLandEnterGameDelegate -= HandleOnCrystalLandEnterGame;
    }
    #endregion
}
