/*
 * Routes game-wide notifications from the GlobalEvent, GamePlayEvent and GUIGlobalEventHandler
 * singletons into player state, manager resets and UI refreshes. Init attaches the handlers and
 * Shutdown detaches them, so the two must be called as a pair. Most handlers write the incoming
 * values into MyPlayerInfo or GameInfo first and then ask GUIGlobalEvent to redraw the affected
 * widgets. The role-selection handlers share two counters: the role list records how many roles to
 * expect, and each equipment message is counted against that number until the game moves to the
 * Loading state. ResetAllSystem clears all of this state when the player returns to the role
 * screen.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GlobalEventHandler
{
    /// <summary>
    /// Role count from the last accepted role list; the equipment handler compares its counter
    /// against this value to decide when to leave role selection.
    /// </summary>
    private uint m_roleNum;
    /// <summary>
    /// Equipment messages counted since the last role list; reset to zero whenever a role list is
    /// accepted.
    /// </summary>
    private uint m_recvEquipRoleNum;
    /// <summary>
    /// Uses += on each event, so calling Init twice attaches every handler twice and each
    /// notification would then be handled twice.
    /// </summary>
    public void Init()
    {
        GlobalEvent.Instance().OnPlayerEnter += HandleOnPlayerEnter;
        GlobalEvent.Instance().OnPlayerLeave += HandleOnPlayerLeave;
        GlobalEvent.Instance().OnChangeActionPoint += HandleOnChangeActionPoint;
        GlobalEvent.Instance().OnRoleDetailInfoRcved += HandleOnRoleDetailInfoRcved;
        GlobalEvent.Instance().OnCurrentTaskInfo += HandleOnCurrentTaskInfo;
        GlobalEvent.Instance().OnTaskStatusRefreshed += HandleOnTaskStatusRefreshed;
        GlobalEvent.Instance().OnActivatedPet += HandleOnActivatedPet;
        GlobalEvent.Instance().OnChangeHonorPoint += HandleOnChangeHonorPoint;
        GlobalEvent.Instance().OnCopyFightTimeLimit += HandleOnCopyFightTimeLimit;
        GlobalEvent.Instance().OnGetAddActionPointStatusRes += HandleOnGetAddActionPointStatusRes;
        GlobalEvent.Instance().OnRoleList += HandleOnRoleList;
        GlobalEvent.Instance().OnRoleSelectEquips += HandleOnRoleSelectEquips;
        GamePlayEvent.Instance().OnLevelUp += HandleOnLevelUp;
        GlobalEvent.Instance().OnInitCommRsa += HandleOnInitCommRsa;
        GlobalEvent.Instance().OnMobileErrorVersion += HandleOnMobileErrorVersion;
        GamePlayEvent.Instance().OnAddRedCrystal += HandleOnAddRedCrystal;
        GamePlayEvent.Instance().OnAddBlueCrystal += HandleOnAddBlueCrystal;
        GlobalEvent.Instance().OnGlobalEventNtf += HandleOnGlobalEventNtf;
        GlobalEvent.Instance().OnPickGlobalRewardRst += HandleOnPickGlobalRewardRst;
        GUIGlobalEventHandler.Instance().OnLevelClearingGetRewards +=HandleOnLevelClearingGetRewards;
        GUIGlobalEventHandler.Instance().OnBossFairlureCallBack += HandleOnBossFairlureCallBack;
        GUIGlobalEventHandler.Instance().OnRequestReturnRoleUIDelegate += GlobalEventHandler_OnRequestReturnRoleUIDelegate;
        GlobalEvent.Instance().OnGameInfoUpdateHandler += ResetGameDateUpdate;

        GlobalEvent.Instance().OnUnionFightEndNtf += GlobalEventHandler_OnUnionFightEndNtf;
        GlobalEvent.Instance().OnCopyTeamRst += GlobalEventHandler_OnCopyTeamRst;
        GlobalEvent.Instance().OnGetGoldenBoxTimeRst += GlobalEventHandler_OnGetGoldenBoxTimeRst;
        GlobalEvent.Instance().OnBindPlatformAccountNtf += HandleOnBindPlatformAccountNtf;
        // The returned instance is discarded, so the call is made only for the effect of obtaining
        // the singleton at startup.
        SupplicationManager.Instance();
    }

    /// <summary>
    /// The success, invalid-account and already-bound results all count as a bound account: the
    /// flag is set, the stored guest credentials and the pending-bind marker are removed, and
    /// binding is disabled. Of these three, only the invalid-account result also shows its message;
    /// any other result only shows its message.
    /// </summary>
    void HandleOnBindPlatformAccountNtf(int rst)
    {
        EBindPlatformRst eRst = (EBindPlatformRst)rst;
        switch (eRst)
        {
            case EBindPlatformRst.EBPR_SUCCESS:
            case EBindPlatformRst.EBPR_INVALID_PLATFORM_ACCOUNT:
            case EBindPlatformRst.EBPR_PLATFORM_ACCOUNT_HAVE_BOUND:
                { 
                    GameInfo.IS_ACCOUNT_BINDED = true;
                    PlayerPrefs.DeleteKey(E_LOCAL_DATA.guest_account.ToString());
                    PlayerPrefs.DeleteKey(E_LOCAL_DATA.guest_password.ToString());
                    GameInfo.ENABLE_BIND_ACCOUNT = false;
                    PlayerPrefs.DeleteKey(E_LOCAL_DATA.bind_msg_sended.ToString());
                    // Passes null account and password for the current server group, so later
                    // logins to that group find no guest credentials.
                    LocalDataAccessor.saveGuestAccPassByGroupId(GameInfo.Instance().SERVER_GROUP_ID.ToString(), null, null);
                    if(eRst == EBindPlatformRst.EBPR_INVALID_PLATFORM_ACCOUNT)
                        Helper.showOpMsg(rst);
                }
                break; 
            default:
                Helper.showOpMsg(rst);
                break;
        }
    }

    /// <summary>
    /// Only the activity-to-be-closed result is shown to the player here; every other copy-team
    /// result is ignored by this handler.
    /// </summary>
    void GlobalEventHandler_OnCopyTeamRst(ECopyTeamRstType rst, uint uiLevelCfgID, uint uiCopyTeamID, bool bIsInvite, bool bIsAcceptInvite, uint countdownOfCopyStart)
    {
        if (rst == ECopyTeamRstType.ECopyTeamActivityTobeClosed)
        {
            Helper.showOpMsg((int)rst);
        }
    }

    void GlobalEventHandler_OnUnionFightEndNtf(GCMobileUnionFightEndNtf msg)
    {
        // Only notifications with fightId 0 are handled; any other fight id returns immediately.
        if (msg.fightId != 0) return;
        // When the union UI is not visible and active, the message is kept in GameStateCity so the
        // city state can act on it later instead of losing it.
        if (!ComponentSingleton<UnionUI>.Ins.IsShowAndActive())
        {
            GameStateCity.ms_UnionFightEndNtfBackup = msg;
        }
    }
    void ResetGameDateUpdate()
    {
        // A game-info update only resets the main UI here; no other state is touched.
        ComponentSingleton<MainUI>.Ins.OnReset();
    }
    /// <summary>
    /// 验证角色的返回回调的方法
    /// </summary>
    void GlobalEventHandler_OnRequestReturnRoleUIDelegate()
    {
        // Returning to the role screen resets the cache updater and chat menus first, then runs
        // the full reset, and finally clears the daily task marks and the Android back-menu flow.
        GameDataCacheUpdateManager.Instance().OnReset();
        MUChatManager.Instance().ClearMenuData();
        ResetAllSystem();

        Helper.ClearDailyTaskMarks();
        AndroidBackMenuManager.Instance().ClearAllMenuFlow();
    }

    /// <summary>
    /// Static so other code can call it without a handler instance. It resets every listed manager,
    /// stops background downloads, and clears the session flags, so a new login starts from a clean
    /// state.
    /// </summary>
    public static void ResetAllSystem()
    {
        GamePayManager.Instance().OnReset();
        MUChatManager.Instance().OnReset();
        MailManager.Instance().OnReset();
        SkillManager.Instance().OnReset();
        BagManager.Instance().OnReset();
        ChallengeManager.Instance().OnReset();
        AstrologyManager.Instance().OnReset();
        EquipTempleManager.Instance().OnReset();
        PetManager.Instance().OnReset();
        AchievementManager.Instance().OnReset();
        UnionManager.Instance().OnReset();
        ComponentSingleton<MainUI>.Ins.OnReset();
        AssetBundleHelper.cancelDownload();
        BackgroundLoadManager.Instance().clean();

        GameInfo.Instance().GameInited = false;
        GameInfo.Instance().ActivityNoticed = false;
        GameInfo.Instance().BuyLimitNoticed = false;
        // Dropping Property makes the next role detail message build a new PlayerProperty, because
        // that handler only creates one when Property is null.
        MyPlayerInfo.Instance().Property = null;
        GameInfo.Instance().AutoFightType = E_AutoBattle_Type.Inacitve;

        // These managers are cleared as whole instances rather than reset, so the next access gets
        // a fresh one.
        WorldMapManager.ClearInstance();

        WingDevilManager.ClearInstance();
        SuperWingManager.ClearInstance();
        // 清除倒计时
        ComponentSingleton<CountDownManager>.Ins.OnGameRestart();

        // The network proxy is reset last, after every manager and flag above has been cleared.
        NetworkProxy.Reset();
    }

    void HandleOnMobileErrorVersion()
    {
        if (Logger.ms_bEnabled)
        {
            Logger.LogError("[Quit] HandleOnMobileErrorVersion");
        }

        // The OK and cancel callbacks are the same delegate, so either button closes the
        // application.
        Action mOpCallback = delegate
        {
            Application.Quit();
        };

        Helper.ShowOpMsgWithOkAndCancel(1000011, mOpCallback, mOpCallback, null);
    }

    void HandleOnInitCommRsa(byte[] commInfo, uint srvVersion, uint protoVersion)
    {
        // Stores the protocol and server versions reported by the server; the commInfo bytes are
        // not used by this handler.
        GameInfo.Instance().ProtoVersion = protoVersion;
        GameInfo.Instance().ServerVersion = srvVersion;
    }

    void HandleOnPickGlobalRewardRst(int rst, uint globalEventId)
    {
        // Only MPGRR_OK is silent; every other result code is shown to the player as a message.
        EMobilePickGlobalRewardRst eRst = (EMobilePickGlobalRewardRst)rst;
        switch (eRst)
        {
            case EMobilePickGlobalRewardRst.MPGRR_OK:
                break;
            default:
                Helper.showOpMsg(rst);
                break;
        }
    }

    void HandleOnGlobalEventNtf(int eventType, uint globalEventId)
    {
    }

    #region Handle actor

    void HandleOnLevelUp(uint uiActorID, uint uiLevel)
    {
        Actor actor = ActorManager.Instance().FindActor(uiActorID);

        MyPlayerInfo playerInfo = MyPlayerInfo.Instance();
        if (playerInfo.ID == uiActorID)
        {
            // Must be computed before Level is overwritten on the next lines. For example, a
            // stored level of 10 and a new level of 12 give 2, which goes to SkillManager; an
            // equal or lower level gives 0 or less.
            int iLvUps = (int)uiLevel - playerInfo.Level;
            // The AP cap goes back to its base value on every level-up of the local player.
            AssetProperty.MAX_AP = AssetProperty.ORIGIN_AP;
            playerInfo.Level = (int)uiLevel;
            SkillManager.Instance().LevelUp(iLvUps);
            if (iLvUps > 0)
            {
                // The hero panel is refreshed only when the level actually rose.
                GUIGlobalEvent.Instance().RefreshHeroInfo((E_JOB_TYPE)playerInfo.JobType, playerInfo.Name, playerInfo.Level);
            }
            GUIGlobalEvent.Instance().LevelUpCallBack();

            SDKManager_Tw.instance.OpenTW_AD();
        }

        // The level-up applies to any actor found by id, not only the local player; the player
        // info copy below is limited to the local player.
        if (actor != null)
        {
            actor.LevelUp((int)uiLevel);

            if (playerInfo.ID == uiActorID)
            {
                // Current and max values are both set to the actor's new max, so the local player
                // shows full HP and MP after a level-up. This reads ActorData after actor.LevelUp
                // has run.
                playerInfo.CurrHP = playerInfo.MaxHP = (uint)actor.ActorData.MaxHP;
                playerInfo.CurrMP = playerInfo.MaxMP = (uint)actor.ActorData.MaxMP;
            }
        }
    }

    void HandleOnAddRedCrystal(uint uiActorID, int iAddValue)
    {
        // The signed amount is cast to uint before adding. In C#'s default unchecked arithmetic a
        // negative amount still subtracts: 100 plus (uint)(-5) wraps around to 95.
        MyPlayerInfo.Instance().MyAssetProperty.red_crystal += (uint)iAddValue;
        GUIGlobalEvent.Instance().RefreshRedCrystal(MyPlayerInfo.Instance().MyAssetProperty.red_crystal);
    
    }

    void HandleOnAddBlueCrystal(uint uiActorID, int iAddValue)
    {
        MyPlayerInfo.Instance().MyAssetProperty.blue_crystal += (uint)iAddValue;
        GUIGlobalEvent.Instance().RefreshBlueCrystal(MyPlayerInfo.Instance().MyAssetProperty.blue_crystal);
    }

    public void HandleOnLevelClearingGetRewards()
    {
        // Restores the main camera to the full screen (origin 0,0, width and height 1).
        Camera.main.rect = new Rect(0, 0, 1f, 1f);
        // Player control is restored only when both the local player and the play state exist.
        if (ActorManager.Instance().LocalPlayer != null && GameStatePlay.Instance() != null)
        {
            ActorManager.Instance().LocalPlayer.SetInputPaused(false, false);
            ActorManager.Instance().LocalPlayer.SwitchCtrlType(ELocalCtrlType.Manual);
            ActorManager.Instance().LocalPlayer.RotateToTarget = true;
            _Level.Instance().StartCoroutine(_Level.Instance().CameraFocusToLocalPlayerDelay(0.5f, 0.5f));
            if (GameStatePlay.Instance().GetLevelType() != ELevelType.Newbie)
            {
                // Newbie levels do not start the leave countdown; every other level type does.
                _Level.Instance().BeginLeaveLevelCountDown();
            }
        }
        ComponentSingleton<LevelClearingUI>.Ins.Hide(true);
        if (ComponentSingleton<AutoPVPUI>.Ins.IsShow)
        {
            ComponentSingleton<AutoPVPUI>.Ins.Hide(true);
            GUIGlobalEvent.Instance().AutoPVPOverWantRefreshData();
        }
        // Relies on Unity's object-to-bool test, which is false for a missing or destroyed level
        // object.
        if (_Level.Instance())
        {
            _Level.Instance().SetReactorPause(false);
        }
        // When a level and its config exist, the cached menus are reopened for every level type
        // except DevilSquare and the PVP types.
        if (GameInfo.Instance().LevelType != ELevelType.DevilSquare && _Level.Instance() != null && _Level.Instance().LevelCfg != null && _Level.Instance().LevelCfg.Type != ELevelType.PVP && _Level.Instance().LevelCfg.Type != ELevelType.LocalPvp && _Level.Instance().LevelCfg.Type != ELevelType.AutoPVP)
        {
            MenuPlatform.Ins.OpenAllCacheMenus();
        }
        // Cached player info is cleared on every path through this method, whatever the level
        // type.
        PlayerInfoManager.Instance().Clear();
        if(_Level.Instance()!=null)
        {
            if (_Level.Instance().LevelCfg!=null)
            {
                // Only PVP, LocalPvp and UnionFight levels send the leave-copy request from here.
                if(_Level.Instance().LevelCfg.Type == ELevelType.PVP || _Level.Instance().LevelCfg.Type == ELevelType.LocalPvp || _Level.Instance().LevelCfg.Type == ELevelType.UnionFight)
                {
                    NetworkProxy.SendLeaveCopyRequest();
                }
            }
        }           
    }

    public void HandleOnBossFairlureCallBack()
    {
        // Inside the play state a boss failure sends the leave request; outside it, the failure UI
        // and any open auto-PVP UI are closed instead.
        if (GameStatePlay.Instance() != null)
        {
            NetworkProxy.SendLeaveCopyRequest();
        }
        else
        {
            ComponentSingleton<LevelFailureUI>.Ins.Hide(true);
            
            if (ComponentSingleton<AutoPVPUI>.Ins.IsShow)
            {
                ComponentSingleton<AutoPVPUI>.Ins.Hide(true);
                GUIGlobalEvent.Instance().AutoPVPOverWantRefreshData();
            }                            
        }
        // Runs on both branches, so cached player info is always cleared after a boss failure.
        PlayerInfoManager.Instance().Clear();
    }
    #endregion

    #region Handle task
    void HandleOnCopyFightTimeLimit(float fTime, float fLeftTime)
    {
        // Stores the total and remaining level time as received; nothing is refreshed here.
        GameInfo.Instance().LevelTimeLimit = fTime;
        GameInfo.Instance().LevelLeftTime = fLeftTime;
    }

    void HandleOnGetAddActionPointStatusRes(uint alreadyUseNum)
    {
        // Maximum number of AP purchases allowed at the player's current VIP level.
        uint uiCurrentVipPlusTimes = (uint)VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.ActionPointTimes, (int)VipManager.Instance().VipLevel);
        // addApTimes still holds the count from the previous response. If it has reached the VIP
        // limit, a new count of 0 means the counter was reset, so the first purchase tier is
        // shown; a nonzero count passes only the number used, without a price.
        if (MyPlayerInfo.Instance().addApTimes == uiCurrentVipPlusTimes)
        {
            if (alreadyUseNum == 0)
            {
                AddAPConfig apConfig = AddAPConfigManager.Instance().GetAPConfigFromCSV(1);
                string strFormat = GUIHelper.ParseStringTable(1050076);    // 同样的表现从配置表读取
                string strTileName = string.Format(strFormat, apConfig.cost_crystal, apConfig.add_ap);
                GUIGlobalEvent.Instance().SetActionPointUIInit(0, strTileName, apConfig.cost_crystal, apConfig.add_ap);
            }
            else
            {
                GUIGlobalEvent.Instance().SetActionPointUIInit(alreadyUseNum);
            }
        }
        else
        {
            // Otherwise the price shown is for the next purchase. For example, 2 purchases already
            // used loads config entry 3.
            AddAPConfig apConfig = AddAPConfigManager.Instance().GetAPConfigFromCSV(alreadyUseNum + 1);
            string strFormat = GUIHelper.ParseStringTable(1050076);    // 同样的表现从配置表读取
            string strTileName = string.Format(strFormat, apConfig.cost_crystal, apConfig.add_ap);

            GUIGlobalEvent.Instance().SetActionPointUIInit(alreadyUseNum, strTileName, apConfig.cost_crystal, apConfig.add_ap);
        }

        // Stored last, so the next response is compared against this count.
        MyPlayerInfo.Instance().addApTimes = alreadyUseNum;
    }

    void HandleOnTaskStatusRefreshed(uint uiTaskID, EMobileTaskRstType result)
    {
        switch (result)
        {
            case EMobileTaskRstType.EMobileTaskAcceptSuc:
                // Accept and submit successes both close an open dialog, reopen cached menus and
                // refresh the task UI when the task handler exists.
                if (ComponentSingleton<DialogUI>.Ins.IsShowAndActive())
                {
                    ComponentSingleton<DialogUI>.Ins.Hide(true);  // 对话页面
                    MenuPlatform.Ins.OpenAllCacheMenus();
                }

                if (TSingleton<TaskHandler>.Instance(true, false) != null)
                {
                    TSingleton<TaskHandler>.Instance(true, false).RefreshTaskUI(true);
                }
                break;
            case EMobileTaskRstType.EMobileTaskSubmitSuc:
                if (ComponentSingleton<DialogUI>.Ins.IsShowAndActive())
                {
                    ComponentSingleton<DialogUI>.Ins.Hide(true);  // 对话页面
                    MenuPlatform.Ins.OpenAllCacheMenus();
                }
                
                if (TSingleton<TaskHandler>.Instance(true, false) != null)
                {
                    TSingleton<TaskHandler>.Instance(true, false).RefreshTaskUI(true);

                    TaskConfig task = TaskConfigManager.Instance().GetTaskConfig(uiTaskID);
                    // A submitted task whose config has a positive OpenBigWorldID also plays the
                    // new-level animation for that id.
                    if(task != null && task.OpenBigWorldID > 0)
                    {
                        ComponentSingleton<OpenNewLevelUI>.Ins.Play((int)task.OpenBigWorldID);
                    }
                }
                break;
            default:
                if (ComponentSingleton<DialogUI>.Ins.IsShowAndActive())
                {
                    ComponentSingleton<DialogUI>.Ins.Hide(true);  // 对话页面
                    MenuPlatform.Ins.OpenAllCacheMenus();
                }
                // The two unknown-error results close the dialog but show no feedback; every other
                // failure result shows its feedback message.
                if (result == EMobileTaskRstType.EMobileTaskAcceptFailedUnknownError
                    || result == EMobileTaskRstType.EMobileTaskSubmitFailedUnknownError)
                {

                }
                else
                {
                    Helper.ShowOpFeedback((int)result);
                }
                break;
        }
    }

    void HandleOnCurrentTaskInfo(MobilePlayerTaskInfo playerTaskInfo)
    {
        // The task info is replaced before the task UI and guide state are refreshed, so both read
        // the new data.
        TaskInfo.Instance().PlayerTaskInfo = playerTaskInfo;
        if (TSingleton<TaskHandler>.Instance(true, false) != null)
        {
            TSingleton<TaskHandler>.Instance(true, false).RefreshTaskUI(true);
        }

        TSingleton<GuideHandler>.Instance(true, false).RefreshGuideState();
    }
    #endregion

    #region Handle roole

    void HandleOnRoleDetailInfoRcved(ulong roleID, DetailRoleInfo_CSharp roleInfo)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("#1 Receive DetailRoleInfo");
        }

        JobConfig jobConfig = JobConfigManager.Instance().GetJobConfigFromCSV(MyPlayerInfo.Instance().JobID);
        MyPlayerInfo p = MyPlayerInfo.Instance();

        // Property is built only when missing, for example after ResetAllSystem has set it to
        // null; otherwise the existing one is updated in place.
        if (p.Property == null)
        {
            p.Property = new PlayerProperty(jobConfig);
        }

        ActorProperty property = p.Property;
        ActorConfig actorConfig = ActorConfigManager.Instance().GetActorConfig(jobConfig.ActorCfgID);
        // Base speed comes from the actor config of the job; the level upgrade then runs before
        // the final and static max HP and MP are set from the message.
        property.setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.SPEED,
            actorConfig.Speed, false);
        property.upgradeLevel(MyPlayerInfo.Instance().Level);

        property.setProperty(E_PROPERTY_ITEM_TYPE.FINAL, E_PROPERTY.MAX_HP,
            (float)roleInfo.maxHp, false);
        property.setProperty(E_PROPERTY_ITEM_TYPE.FINAL, E_PROPERTY.MAX_MP,
            (float)roleInfo.maxMp, false);
        property.setProperty(E_PROPERTY_ITEM_TYPE.STATIC, E_PROPERTY.MAX_HP,
            (float)roleInfo.maxHp);
        property.setProperty(E_PROPERTY_ITEM_TYPE.STATIC, E_PROPERTY.MAX_MP,
            (float)roleInfo.maxMp);

        // 通过重连入关卡，服务器会提前把数据打到客户端(CreateActor)，
        // 而DetailRoleInfo迟到了后会导致客户端显示满血的现象
        // 所以这里做特殊处理
        if (GameInfo.Instance().IsServerControl == false
            && TSingleton<Reconnector>.Instance(true, false).IsInConnect())
        {
            // While reconnecting in a client-controlled level, the max values are only raised,
            // never lowered. For example, a MaxHP of 1200 set by an earlier CreateActor stays 1200
            // when this message carries 1000.
            if (roleInfo.maxHp > p.MaxHP)
            {
                p.MaxHP = roleInfo.maxHp;
            }
            if (roleInfo.maxMp > p.MaxMP)
            {
                p.MaxMP = roleInfo.maxMp;
            }
        }
        else
        {
            p.MaxHP = roleInfo.maxHp;
            p.MaxMP = roleInfo.maxMp;
        }

        // 说明战斗过程中的通信会享受服务器的数据更新
        // 这时需要更新客户端的当前血量和蓝量
        if (GameStatePlay.Instance() == null || GameInfo.Instance().IsServerControl == true)
        {
            p.CurrHP = roleInfo.curHp;
            p.CurrMP = roleInfo.curMp;
        }

        LocalPlayer pLocalPlayer = ActorManager.Instance().LocalPlayer;
        if (pLocalPlayer != null)
        {
            // 说明战斗过程中的通信会享受服务器的数据更新
            // 这时需要更新客户端的当前血量和蓝量
            if (GameStatePlay.Instance() == null || GameInfo.Instance().IsServerControl == true)
            {
                pLocalPlayer.ActorData.HP = (int)roleInfo.curHp;
                pLocalPlayer.ActorData.MP = (int)roleInfo.curMp;
            }
            // The max values are always copied to the local actor, even when the current values
            // were kept, and both bars are redrawn afterwards.
            pLocalPlayer.ActorData.MaxHP = (int)p.MaxHP;
            pLocalPlayer.ActorData.MaxMP = (int)p.MaxMP;
            pLocalPlayer.notifyHpChange();
            GUIGlobalEvent.Instance().RefreshBattleHp(pLocalPlayer.ActorData.HP, pLocalPlayer.ActorData.MaxHP);
            GUIGlobalEvent.Instance().RefreshBattleMp(pLocalPlayer.ActorData.MP, pLocalPlayer.ActorData.MaxMP);
        }

        // Indices of 6 and above leave Entry at its previous value.
        if (roleInfo.unionFightMemerIndex < 6)
        {
            p.Entry = roleInfo.unionFightMemerIndex;
        }

        // A new AssetProperty replaces the old one, so every asset value, AP included, now comes
        // from this message.
        p.MyAssetProperty = new AssetProperty(roleInfo);
        AssetProperty property2 = p.MyAssetProperty;
        MyPlayerInfo.Instance().Exp = (int)roleInfo.curExp;
        MyPlayerInfo.Instance().Level = roleInfo.basicInfo.roleLevel;
        if (MyPlayerInfo.Instance().JobID == 0)
        {
            MyPlayerInfo.Instance().JobID = 1;
        }

        MyPlayerInfo.Instance().LeftPVPTimes = (int)roleInfo.leftPvpTimes;
        MyPlayerInfo.Instance().MyAssetProperty.pvpMedalNum = roleInfo.medalNum;

        AssetProperty.MAX_AP = AssetProperty.ORIGIN_AP;
        GUIGlobalEvent.Instance().RefreshCoin(p.MyAssetProperty.gold);
        GUIGlobalEvent.Instance().RefreshBlueCrystal(p.MyAssetProperty.blue_crystal);
        GUIGlobalEvent.Instance().RefreshRedCrystal(p.MyAssetProperty.red_crystal);
        // Treats 300 as the seconds between AP points, the same factor used in the full-refill
        // total below. A server value of 120 gives 180 seconds; values above 300 are clamped to 0.
        int iNextAddOneApTime = 300 - (int)roleInfo.actionPoint.nextAddOnePointTime;
        if (iNextAddOneApTime < 0)
        {
            iNextAddOneApTime = 0;
        }

        DateTime clientTime = DateTime.Now;
        // The next-point time is stored as seconds since GameInfo.TIME_START rather than as a
        // wall-clock time.
        int iTimeDeltaCountFromClientStartup = (int)(clientTime - GameInfo.TIME_START).TotalSeconds;

        MyPlayerInfo.Instance().MyAssetProperty.nextAddOneApTime =
            iTimeDeltaCountFromClientStartup + iNextAddOneApTime;
        // Seconds until AP is full. For example, MAX_AP 100, AP 97 and 180 seconds to the next
        // point give (100-97-1)*300 = 600, and adding 180 gives 780. AP at or above the cap clamps
        // to 0, leaving only the 180.
        int iSecondsUntilNextAp =
            (AssetProperty.MAX_AP - (int)property2.ap - 1) *
            300;
        if (iSecondsUntilNextAp < 0)
        {
            iSecondsUntilNextAp = 0;
        }

        iSecondsUntilNextAp += iNextAddOneApTime;
        GUIGlobalEvent.Instance().RefreshActionPoint((int)p.MyAssetProperty.ap, AssetProperty.MAX_AP, iSecondsUntilNextAp);
        MyPlayerInfo.Instance().CrystalGatherLeftTimes = roleInfo.crystalGatherLeftTimes;

        // Only the value 1 counts as finished; any other value is false.
        MyPlayerInfo.Instance().IsEvaluation = roleInfo.isFinish5Star == 1;

        if (Logger.ms_bEnabled)
        {
            Logger.Log(roleInfo.isFinish5Star + "/" + MyPlayerInfo.Instance().IsEvaluation);
        }
    }
    #endregion

    /// <summary>
    /// Uses -= on each event, which has no effect for a handler that is not attached.
    /// </summary>
    public void Shutdown()
    {
        GlobalEvent.Instance().OnPlayerEnter -= HandleOnPlayerEnter;
        GlobalEvent.Instance().OnPlayerLeave -= HandleOnPlayerLeave;
        GlobalEvent.Instance().OnChangeActionPoint -= HandleOnChangeActionPoint;
        GlobalEvent.Instance().OnRoleDetailInfoRcved -= HandleOnRoleDetailInfoRcved;
        GlobalEvent.Instance().OnCurrentTaskInfo -= HandleOnCurrentTaskInfo;
        GlobalEvent.Instance().OnTaskStatusRefreshed -= HandleOnTaskStatusRefreshed;
        GlobalEvent.Instance().OnActivatedPet -= HandleOnActivatedPet;
        GlobalEvent.Instance().OnChangeHonorPoint -= HandleOnChangeHonorPoint;
        GlobalEvent.Instance().OnCopyFightTimeLimit -= HandleOnCopyFightTimeLimit;
        GlobalEvent.Instance().OnRoleList -= HandleOnRoleList;
        GlobalEvent.Instance().OnRoleSelectEquips -= HandleOnRoleSelectEquips;
        GamePlayEvent.Instance().OnLevelUp -= HandleOnLevelUp;
        GamePlayEvent.Instance().OnAddRedCrystal -= HandleOnAddRedCrystal;
        GamePlayEvent.Instance().OnAddBlueCrystal -= HandleOnAddBlueCrystal;
        GUIGlobalEventHandler.Instance().OnLevelClearingGetRewards -= HandleOnLevelClearingGetRewards;
        GUIGlobalEventHandler.Instance().OnBossFairlureCallBack -= HandleOnBossFairlureCallBack;

        GlobalEvent.Instance().OnUnionFightEndNtf -= GlobalEventHandler_OnUnionFightEndNtf;
        GlobalEvent.Instance().OnCopyTeamRst -= GlobalEventHandler_OnCopyTeamRst;
        GlobalEvent.Instance().OnGetGoldenBoxTimeRst -= GlobalEventHandler_OnGetGoldenBoxTimeRst;
    }

    void HandleOnRoleList(int roleNum, BasicRoleInfo_CSharp[] roleList)
    {
        // Role lists received during a reconnect, or outside the Login and City states, are
        // ignored, and the counters are left unchanged.
        if (TSingleton<Reconnector>.Instance(true, false).IsInConnect())
        {
            return;
        }

        EGameState eState = GameDirector.Instance().CurGameState.GetGameState();
        if (eState != EGameState.Login && eState != EGameState.City)
        {
            return;
        }

        List<BasicRoleInfo_CSharp> newList = new List<BasicRoleInfo_CSharp>();
        foreach (BasicRoleInfo_CSharp info in roleList)
        {
            // Entries with roleID 0 are dropped from the stored list.
            if (info.roleID > 0)
                newList.Add(info);
        }
        MyPlayerInfo.Instance().BasicRoleList = newList;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("HandleOnRoleList roleNum:" + roleNum);
        }
        // The expected count is the roleNum reported by the server, not the size of the filtered
        // list, so equipment messages for empty slots are counted too.
        m_roleNum = (uint)roleNum;
        m_recvEquipRoleNum = 0;
    }
    void HandleOnRoleSelectEquips(ulong roleUID, ItemInMsg_CSharp[] playerEquips, ushort wingType)
    {
        if (TSingleton<Reconnector>.Instance(true, false).IsInConnect())
        {
            return;
        }

        EGameState eGameState = GameDirector.Instance().CurGameState.GetGameState();
        if (eGameState != EGameState.Login &&
            eGameState != EGameState.City)
        {
            return;
        }

        Dictionary<ulong, ItemInMsg_CSharp[]> pdRoleEquips = null;
        MyPlayerInfo playerListTemp = MyPlayerInfo.Instance();
        if (playerListTemp.m_dictRoleEquips == null)
        {
            playerListTemp.m_dictRoleEquips = new Dictionary<ulong, ItemInMsg_CSharp[]>();
        }
        pdRoleEquips = playerListTemp.m_dictRoleEquips;

        // Counted before the roleUID 0 check, so messages for empty slots still count. With
        // roleNum 3, the third message moves the game to Loading; because the test is ==, later
        // messages do not trigger it again.
        m_recvEquipRoleNum++;
        if (m_recvEquipRoleNum == m_roleNum)
        {
            int nextId = 1001;
            // The state change happens before this message's own equipment is stored below.
            GameDirector.Instance().ChangeGameState(EGameState.Loading, nextId);
        }

        if (0 == roleUID)
        {
            return;
        }

        // A repeated roleUID overwrites the equipment stored earlier for that role.
        pdRoleEquips[roleUID] = playerEquips;

        if (playerListTemp.m_dictRoleWingType == null)
        {
            playerListTemp.m_dictRoleWingType = new Dictionary<ulong, uint>();
        }

        // A wing type of 0 is not stored, so any earlier entry for that role stays in the
        // dictionary.
        if (wingType > 0)
        {
            playerListTemp.m_dictRoleWingType[roleUID] = wingType;
        }
    }

    #region Handle player

    void HandleOnPlayerEnter(uint uiPlayerID, int iCfgID, Vector3 pos, float fYaw)
    {
    }

    void HandleOnPlayerLeave(uint uiPlayerID)
    {
    }

    void HandleOnChangeActionPoint(uint uiActorID, int iAddValue, uint uiCurrentValue)
    {
        // Only the local player's AP is updated, and only once its asset property exists, which
        // the role detail handler creates.
        if (MyPlayerInfo.Instance().ID == uiActorID &&
            MyPlayerInfo.Instance().MyAssetProperty != null)
        {
            MyPlayerInfo.Instance().MyAssetProperty.ap = uiCurrentValue;
            // Passes 0 as the timer argument, unlike the role detail handler, which passes the
            // computed seconds until AP is full.
            GUIGlobalEvent.Instance().RefreshActionPoint((int)uiCurrentValue, AssetProperty.MAX_AP, 0);
        }
    }

    void HandleOnActivatedPet(PetOneData data)
    {
        // Pet data is kept only while the level type is City; activations in other levels are not
        // stored.
        if (GameInfo.Instance().LevelType == ELevelType.City)
        {
            MyPlayerInfo.Instance().PetData = data;
        }
    }

    void HandleOnChangeHonorPoint(uint uiActorID, int iAddValue, uint uiCurrentValue)
    {
        MyPlayerInfo playerInfo = MyPlayerInfo.Instance();

        if (playerInfo.ID == uiActorID &&
            playerInfo.MyAssetProperty != null)
        {
            // 只有vip升级的时候才会出现这样的问题。因为扣除荣誉的时候client需要主动更新属性。通常更新的时候响应会先于主动发送。
            // 但是vip升级的时候荣誉属性才会响应。所以
            int cooperationValue = 0;
            // Gain since the last stored value. For example, a stored honor of 50 and a new value
            // of 80 give 30, which is animated unless the item mall is open; drops and no change
            // show no animation.
            cooperationValue = (int)uiCurrentValue- (int)MyPlayerInfo.Instance().MyAssetProperty.honor;
            if(cooperationValue>0&&!ComponentSingleton<ItemMallUI>.Ins.IsShow)
            {
                Helper.ShowGetAnim(65532, cooperationValue, Color.white);             
            }
            playerInfo.MyAssetProperty.honor = uiCurrentValue;
            GUIGlobalEvent.Instance().RefreshQualifyHonor((int)playerInfo.MyAssetProperty.honor);
        }
    }
    #endregion
    private void GlobalEventHandler_OnGetGoldenBoxTimeRst(GCMobileGetGoldenBoxTimeRst rst)
    {
        // Stores the box end time after converting it with GUIHelper.ConvertClientTime_GMT.
        GameInfo.Instance().GetGoldenBoxTimeEndTime = GUIHelper.ConvertClientTime_GMT(rst.endTime);
    }
}
