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
