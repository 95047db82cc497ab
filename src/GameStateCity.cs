/*
 * Runs the city game state: it reacts to game, network and UI events while the player is in the
 * city, drives per-frame updates, and runs the endless abyss menu. Money and knowledge totals go
 * into the player's cached assets and then to the status bar, and a level switch is routed by
 * level type to a match handler or straight to the Loading state. Remote player lists are
 * filtered, stored, and used to request union names; the pending-request count m_unionIdReqCount
 * and m_unionNameFetched track when billboards can show them. The local player is spawned once per
 * stay (m_spawnedLocal), NPCs once the level has started (m_bLevelStarted), and OnExit undoes
 * every subscription and resets that state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class GameStateCity : GameStateBase
{
    #region handler
    //当用户发生加钱活动的时候
    void HandleOnAddMoney(uint uiActorID, int iAddMoney, uint uiCurrMoney)
    {
        //刷新状态栏
        MyPlayerInfo.Instance().MyAssetProperty.gold = uiCurrMoney;
        // The cache is set to the server's running total uiCurrMoney first and the bar reads it
        // back, so the display shows the total, not the delta iAddMoney.
        GUIGlobalEvent.Instance().RefreshCoin(MyPlayerInfo.Instance().MyAssetProperty.gold);
    }

    //当用户发生加知识的时候
    void HandleOnAddKnowledge(uint uiActorID, int iAdd, uint uiCurr)
    {
        // Like money, only the server's total uiCurr is stored and shown; the increment iAdd is
        // not used.
        MyPlayerInfo.Instance().MyAssetProperty.knowledge = uiCurr;
        GUIGlobalEvent.Instance().RefreshKnowledge(uiCurr);
    }

    //当请求关卡切换的时候
    void HandleOnSwitchLevel(int iLevelID)
    {
        // An unknown level id logs and returns before the dirty flag is set or any state changes.
        LevelConfig levelCfg = LevelConfigManager.Instance().GetLevelConfig(iLevelID);
        if (levelCfg == null)
        {
            Logger.LogError("Failed to find level config:" + iLevelID);
            return;
        }

        // Set before the type branches, so every switch that finds a config flags the union buff
        // cache, whichever branch follows.
        GameDataCacheUpdateManager.Instance().SetDirty(GameDataCacheUpdateManager.E_CacheDataType.BuffInfoOfUnion, true);

        // The checks run in order; a PVE level goes to team matching only when it needs more than
        // one player. Example: PVE with RequestPlayerNum 1 matches none of the branches and falls
        // to the final else, loading the level directly.
        if (levelCfg.Type == ELevelType.PVP || levelCfg.Type == ELevelType.AutoPVP)
        {
            PVPTeamMatchSucceed(iLevelID);
        }
        else if(levelCfg.Type == ELevelType.LocalPvp)
        {
            LocalPvpTeamMatchSucceed(iLevelID);
        }
        else if (levelCfg.Type == ELevelType.PVE && levelCfg.RequestPlayerNum > 1)
        {
            TeamMatchSucceed(iLevelID);
        }
        else if (levelCfg.Type == ELevelType.BloodCastle)
        {
            BloodCastleTeamMatchSucceed(iLevelID);
        }
        else
        {
            // Solo PVE and every other level type change straight to the Loading state, passing
            // the level id as its parameter.
            GameDirector.Instance().ChangeGameState(EGameState.Loading,iLevelID);
        }
    }

    /// <summary>
    /// relationship is read by the same index as remotePlayerInfoList, so it must be at least as
    /// long as the list.
    /// </summary>
    void HandleOnGetOtherPlayerInfoMC(RemotePlayerInfoForMC[] remotePlayerInfoList,int[] relationship)
    {
        if (Logger.ms_bEnabled)
            Logger.Log("!!!remotePlayerInfoList len:" + remotePlayerInfoList.Length);
        int len = remotePlayerInfoList.Length;
        RemotePlayerInfoForMC player = null;
        List<uint> unionIDList = new List<uint>();

        int addCount = 0;
        for (int i = 0; i < len; ++i)
        {
            player = remotePlayerInfoList[i];
            // Each entry passes a chain of filters: zero id, the player's own id or name, an id or
            // name already known, an empty name, or a level above 100. An entry caught by any of
            // them is skipped without being stored.
            if (player.playerID == 0)//无效数据
                continue;
            if (MyPlayerInfo.Instance().RoleID == player.playerID)
                continue;
            if (MyPlayerInfo.Instance().Name == player.playerRoleName)//跟踪上了本机的登录请求
                continue;
            if (MyPlayerInfo.Instance().hasRoleID(player.playerID))//过滤已经有的
                continue;
            if (MyPlayerInfo.Instance().hasRoleName(player.playerRoleName))//过滤已经有的
                continue;
            if (String.IsNullOrEmpty(player.playerRoleName))
                continue;
            if (player.playerRoleLevel > 100)
                continue;
            // Only entries that pass every filter are stored and counted in addCount, which is
            // only logged.
            CityRemotePlayerInfoManager.Instance().AddRemotePlayerInfo(player, relationship[i]);
            ++addCount;
            //需要获取联盟列表
            if (player.unionID != 0)
                unionIDList.Add(player.unionID);
        }
        if (Logger.ms_bEnabled)
            Logger.Log("!!!remotePlayerInfoList count:" + addCount);
        if (unionIDList.Count > 0)
        {
            //通过unionID获取union name
            CGFindUnionNameByUnionIDReq msg = new CGFindUnionNameByUnionIDReq();
            // The message's id array has a fixed length: the first slots take the collected ids
            // and the rest are zeroed. Example: length 10 and 3 ids gives slots 0 to 2 filled and
            // 3 to 9 set to 0; with 12 ids, the last 2 are not sent. Ids are not deduplicated, so
            // one union can occupy several slots.
            int length = msg.unionIDList.Length;
            for (int k = 0; k < length; ++k)
            {
                if (k < unionIDList.Count)
                    msg.unionIDList[k] = unionIDList[k];
                else
                    msg.unionIDList[k] = 0;
            }
            // Each request raises the pending count, and HandleOnFindUnionNameByUnionIDRes lowers
            // it. Names count as fetched only when it falls back to zero.
            ++m_unionIdReqCount;
            // With no union ids, no request is sent and names are marked fetched at once. The
            // billboard refresh in the response handler does not run on this path.
            NetworkProxy.SendMsg(msg, true);
        }
        else
            m_unionNameFetched = true;
    }

    void HandleOnGetOtherPlayerInfoMCEnd(bool end)
    {
        // The end flag is ignored; remote actors are spawned whenever the end-of-list event
        // arrives.
        m_GamePolicy.SpawnRemotePlayers();
    }

    /// <summary>
    /// Every stored remote player is checked against every returned entry, and its TeamID is
    /// compared with unionID. Null entries are skipped, and players with no match keep their
    /// current unionName.
    /// </summary>
    void HandleOnFindUnionNameByUnionIDRes(FindUnionNameByUnionIDResStruct[] res)
    {
        FindUnionNameByUnionIDResStruct tempRes = null;
        int len = res.Length;
        foreach (CityRemotePlayerInfo info in CityRemotePlayerInfoManager.Instance().Dict.Values)
        {
            for (int i = 0; i < len; ++i)
            {
                tempRes = res[i];
                if (tempRes == null)
                    continue;
                if(tempRes.unionID == info.TeamID)
                {
                    info.unionName = tempRes.unionName;
                }
            }
        }
        // The test is <= 0 rather than == 0, so a surplus response still ends the wait. Billboards
        // refresh only once every outstanding request has been answered.
        --m_unionIdReqCount;
        if (m_unionIdReqCount <= 0)
        {
            m_unionNameFetched = true;
            CityRemoteActorManager.Instance().updateCityRemotePlayerBillboard();
        }
    }

    //装备协议Ready的时候,开始创建local与remote的actor
    void HandleOnEquipReady()
    {
        // Guards against a second spawn when equipment becomes ready again during the same stay;
        // OnExit clears the flag.
        if (m_spawnedLocal == true)
        {
            return;
        }
        m_GamePolicy.SpawnLoalPlayer();
        m_spawnedLocal = true;
    }

    //更新角色战斗力
    void HandleOnUpdatePlayerFightNum(int curFightNum)
    {
        GUIGlobalEvent.Instance().RefreshFightForce(curFightNum);
    }

    //switch equip
    void HandleOnChangedEquip()
    {
        // Rebuilds the local player after an equipment change at the current position and
        // rotation. With no local player, it uses the level's first entry point and a default
        // quaternion.
        LocalPlayer player = ActorManager.Instance().LocalPlayer;
        Vector3 pos;
        Quaternion quat;

        if (player != null)
        {
            //create a new player
            pos = player.Position;
            quat = player.Rotation;
        }
        else
        {
            pos = m_LevelConfig.Entry[0];
            quat = new Quaternion();
        }
        // The old actor is not removed here; HandleOnPlayerCreated with bLocal removes whatever
        // ActorManager reports as the local player at that moment.
        ActorHelper.CreateLocalPlayer(MyPlayerInfo.Instance().ID, pos, quat, "LocalPlayer", null);
    }

    //create player
    void HandleOnPlayerCreated(Actor actor, bool bLocal)
    {
        // LocalUI actors are ignored here and in HandleOnPlayerInited, so they never replace the
        // local player or reach the policy.
        if (actor.PlayerType == EPlayerType.LocalUI)
        {
            return;
        }

        if (bLocal)
        {
            // Pets are removed while the old player object still exists, because RemovePetByMaster
            // takes it as the key. The old object is destroyed immediately, not at end of frame,
            // before the policy sees the new actor.
            LocalPlayer oldplayer = ActorManager.Instance().LocalPlayer;
            if (oldplayer != null)
            {
                //清除宠物
                ActorManager.Instance().RemovePetByMaster(oldplayer);
                //destroy old player
                GameObject.DestroyImmediate(oldplayer.gameObject);
            }

            //callback
            m_GamePolicy.OnLocalPlayerCreated(actor);
        }
        else
        {
            //其他玩家在优化中加载
            m_GamePolicy.OnRemotePlayerCreated(actor);
        }
    }

    /// <summary>
    /// Only the local player triggers this setup. The init-complete message is sent on every init,
    /// while the activity and buy-limit notices are shown once, guarded by flags kept on GameInfo.
    /// </summary>
    void HandleOnPlayerInited(Actor actor)
    {
        if (actor.PlayerType == EPlayerType.LocalUI)
        {
            return;
        }

        if (actor.PlayerType == EPlayerType.Local)
        {
            MenuPlatform.Ins.CheckCameraMark();
            GUIGlobalEvent.Instance().RapidEquipSetButtonActive(true);

            if (!GameInfo.Instance().ActivityNoticed)
            {
                NoticeManager.Instance().parseActivity();
                GameInfo.Instance().ActivityNoticed = true;
            }
            CGClientPlayerInitComplete clientPlayerInitComplete = new CGClientPlayerInitComplete();
            NetworkProxy.SendMsg(clientPlayerInitComplete);            

            if (!GameInfo.Instance().BuyLimitNoticed)
            {
                BuyLimitManager.Instance().OnEnter();
                GameInfo.Instance().BuyLimitNoticed = true;
            }

            // The daily-task jump wins over the routine-tasks UI, and both need
            // markReturenDailyTaks, which either branch clears. OpenRoutineTasksUIMark is not
            // cleared here.
            if (GameInfo.Instance().DailyTaskJumpMark && markReturenDailyTaks)
            {
                GUIGlobalEventHandler.Instance().OpenDailyTaskMenu();
                GameInfo.Instance().DailyTaskJumpMark = false;
                markReturenDailyTaks = false;
            }
            else if (GameInfo.Instance().OpenRoutineTasksUIMark && markReturenDailyTaks)
            {
                markReturenDailyTaks = false;
                GUIGlobalEventHandler.Instance().openRoutineTasksUI();
            }
        }
    }
    #endregion

    #region level task
    //add NPC
    void _AddNpcs()
    {
        // A spawn point for each npc of the table, where it stands; each makes its npc on Start.
        foreach (NpcConfig cfg in NpcConfigManager.Instance().GetNpcConfigs())
        {
            // Called once, from Update, after the level has started; the spawner name carries the
            // config ID.
            GameObject go = new GameObject("NpcSpawner" + cfg.ID);
            go.transform.position = cfg.Position;
            go.AddComponent<NpcSpawner>().m_NpcCfgID = cfg.ID;
        }
    }

    //for test
    void _AddRemotePlayers()
    {
        RemotePlayerInfo player = new RemotePlayerInfo();
        player.playerID = 1;
        player.playerRoleJob = 1;
        player.playerRoleLevel = 1;
        player.playerRoleName = "abc";
    }
    #endregion

    #region 体力值相关
    //体力耗尽
    bool _CheckEnergy()
    {
        // Returns true unconditionally, so a caller never sees energy as exhausted.
        return true;
    }
    #endregion

    public override void Update()
    {
        // Runs every frame in this order: tasks, guide, policy if present, the matching, PVP and
        // union fight updates, notifications, then the one-time level-start check.
        TaskHandler.Instance().Update();
        GuideHandler.Instance().Updata();
        if (m_GamePolicy != null)
            m_GamePolicy.Update();

        Update_TeamMatch();
        Update_PVP();
        Update_UnionFight();
        NotificationManager.Instance().Update();
        // m_bLevelStarted latches, so NPC spawning, applying client settings and running the level
        // reactor happen once, on the first frame where the level exists and has started.
        if (!m_bLevelStarted && _Level.Instance() != null && _Level.Instance().IsStartCall)
        {
            m_bLevelStarted = true;
            _AddNpcs();
            ClientSpaceInfo.Instance().ApplyAllSetting();
            _Level.Instance().RunReactor();
        }
    }

    #region factory method
    //根据不同的规则，生成不同的游戏策略
    GamePolicyBase _CreateGamePolicy(LevelConfig levelCfg)
    {
        // Every level config yields a GamePolicyCity; levelCfg is only passed to its constructor.
        return new GamePolicyCity(levelCfg);
    }
    #endregion

    public override void OnExit()
    {
        // Each subscription made on entry must be removed here, or the handlers would keep firing
        // on an exited state. Removing a delegate that was never added is a no-op in C#.
        ms_Instance = null;
        //unregist level event
        GlobalEvent.Instance().OnSwitchLevel -= HandleOnSwitchLevel;
        GlobalEvent.Instance().OnGetOtherPlayerInfoMC -= HandleOnGetOtherPlayerInfoMC;
        GlobalEvent.Instance().OnGetOtherPlayerInfoMCEnd -= HandleOnGetOtherPlayerInfoMCEnd;
        GlobalEvent.Instance().OnEquipReady -= HandleOnEquipReady;
        GlobalEvent.Instance().OnUpdatePlayerFightNum -= HandleOnUpdatePlayerFightNum;
        GlobalEvent.Instance().OnAddActionPointByCrystal -= HandleOnAddActionPointByCrystal;
        //regist events
        UnRegistDailyTasks_ServerEvent();
        GamePlayEvent.Instance().OnChangedEquip -= HandleOnChangedEquip;
        GamePlayEvent.Instance().OnPlayerCreated -= HandleOnPlayerCreated;
        GamePlayEvent.Instance().OnPickItem -= HandleOnPickItem;
        GamePlayEvent.Instance().OnAddExp -= HandleOnAddExp;
        GamePlayEvent.Instance().OnLevelUp -= HandleOnLevelUp;
        GamePlayEvent.Instance().OnAddMoney -= HandleOnAddMoney;
        GamePlayEvent.Instance().OnAddKnowledge -= HandleOnAddKnowledge;
        GamePlayEvent.Instance().OnPlayerInited -= HandleOnPlayerInited;
        GUIGlobalEventHandler.Instance().OnOpenCommonSystemMenu -= HandleOnOpenCommonAndBagMenu;
        GUIGlobalEventHandler.Instance().OnOpenMapLevelMenu -= HandleOnOpenMapLevelMenu;
        GUIGlobalEventHandler.Instance().OnOpenMailMenu -= HandleOnOpenMailMenu;
        GUIGlobalEventHandler.Instance().OnCloseMailMenu -= HandleOnCloseMailMenu;
        GUIGlobalEventHandler.Instance().OnOpenQualifyingMenu -= HandleOnOpenQualifyingMenu;
        GUIGlobalEventHandler.Instance().OnOnOpenMainUIBC -= HandleOnOpenMainMenu;
        GUIGlobalEventHandler.Instance().OnOpenStoreMenu -= HandleOnOpenStoreMenu;
        GUIGlobalEventHandler.Instance().OnAddActionPoint -= HandleOnAddActionPoint;
        GUIGlobalEventHandler.Instance().OnActionPointConfirmDelegate -= OnActionPointConfirm;
        GUIGlobalEventHandler.Instance().OnActionPointCancelDelegate -= OnActionPointCancel;
        GlobalEvent.Instance().OnUnionBossInfoRst -= HandleOnUnionBossInfoMainUI;
        GlobalEvent.Instance().OnUnionFightQuickEntryRst -= HandleOnUnionFightQuickEntryRst;
        GUIGlobalEventHandler.Instance().OnQuickEnterUnionFight -= HandleOnUnionBossFight;
        GUIGlobalEventHandler.Instance().OnQuickEnterUnionBoss -= HandleOnQuickEnterUnionBoss;
        GlobalEvent.Instance().OnMobileGetSupplication -= MobileSupplicationInfo;
        GlobalEvent.Instance().OnRefreshOnlineTime -= RefreshOnlineTime;
        GlobalEvent.Instance().OnGetOnlineRewardsRst -= GetOnliineRewardsRst;
        GUIGlobalEventHandler.Instance().OnRequestupDateOnlieneState -= upDateOnlieneState;

        // Each feature's own exit hook removes that feature's subscriptions and state.
        OnExit_Tower();
        OnExit_TeamMatch();
        OnExit_Abyss();
        OnExit_UnionBoss();
        OnExit_DungeonBoss();
        OnExit_WorldBoss();
        OnExit_DailyTasks();
        OnExit_PVP();
        OnExit_LocalPvp();
        OnExit_Qualifying();
        OnExit_DevilSquare();
        OnExit_Mine();
        OnExit_BloodCastle();
        OnExit_UnionFight();
        OnExit_GoldenCastle();
        OnExit_RoutineTasks();
        OnExit_LotteryBox();
        OnExit_Escort();
        OnExit_CrystalLand();
        OnExit_SacredRuins();
        TSingleton<PlayGuideManager>.Instance().OnExit();
        TSingleton<TaskHandler>.Instance().OnExit();
        GameDataCacheUpdateManager.Instance().OnExit();

        // The policy is exited and then nulled, which the null check in Update relies on if a
        // frame runs afterwards.
        if (m_GamePolicy != null)
        {
            m_GamePolicy.OnExit();
            m_GamePolicy = null;
        }
        CommonUIManager.Instance().ClearCurManager();
        // Cleared so the next city entry spawns the local player again on equipment ready.
        m_spawnedLocal = false;
        WorldMapManager.Instance().OnExit();
        NotificationManager.Instance().Destroy();
        ComponentSingleton<NPCBillboardUI>.Ins.ClearNPCCache();
        CityRemoteActorManager.Instance().Clear();
        // The city's screens go with it (a fight's end reopens the page it was entered from,
        // GameInfo.BeforeBattlePage; the city's entry opens the main screen).
        MenuPlatform.Ins.CloseAllMenu();
    }

    void MobileSupplicationInfo(SupplicationInfo info)
    {
        // Array index i is the server's attribute index and is converted to a client property
        // type. Only positive values are written, each as both a scaled and a tuned property; zero
        // or negative entries leave the earlier values in place.
        PlayerProperty property = MyPlayerInfo.Instance().Property;
        for (int i = 0; i < info.attrDatas.Length; i++)
        {
            if (info.attrDatas[i] > 0)
            {
                uint attr = PropertyScaleConfigManager.Instance().PropertyTypeSToC(E_PropertyScaleType.SUPPLICATION, (uint)i);
                float scaleValue = PropertyForShow.scaleProperty(info.attrDatas[i], E_PropertyScaleType.SUPPLICATION, attr, 0, 0);
                property.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_SUPPLICATION, (E_PROPERTY)attr, scaleValue);

                float attrvalue = PropertyForShow.tuneProperty(info.attrDatas[i], E_PropertyScaleType.SUPPLICATION, attr, 0, 0);
                property.setProperty(E_PROPERTY_ITEM_TYPE.SUPPLICATION, (E_PROPERTY)attr, attrvalue);
            }
        }
    }

    #region world boss
    void HandleOnUnionBossInfoMainUI(MobileUnionMemberBossFightInfo memberBossFightInfo, MobileUnionBossInfo unionBossInfo)
    {
        // A boss index of 0 means no boss fight is running, so the quick-entry button is not
        // refreshed.
        if (unionBossInfo.currentFightingBossIndex != 0)
        {
            UnionBossConfig bossConfig = UnionBossConfigManager.Instance().GetUnionBossCfg((int)unionBossInfo.currentFightingBossIndex);
            if (bossConfig != null)
            {
                // The left time is converted from milliseconds to whole seconds by integer
                // division, e.g. 90500 becomes 90; the config's IsUnionBoss picks the union or
                // world boss entry type.
                GUIGlobalEvent.Instance().RefreshUnionBossQuickEnter((int)unionBossInfo.currentBossFightingLeftTime / 1000,
                    bossConfig.IsUnionBoss ? MainUI.E_QUICK_ENTER_TYPE.UNION : MainUI.E_QUICK_ENTER_TYPE.WORLD_BOSS);
            }
        }
    }
    #endregion

    #region union fight
    void HandleOnUnionFightQuickEntryRst(bool canEnter, int leftTime)
    {
        // When entry is refused, nothing is refreshed.
        if (canEnter)
        {
            GUIGlobalEvent.Instance().RefreshUnionFightQuickEnter(leftTime);
        }
    }
    #endregion

    #region 黄金城堡
    public void ShowGoldenCastleCity()
    {
        // The golden palace is swapped in only once while the player is a guarder. The flag is set
        // only when both scene objects were found, so a failed lookup is retried on the next call.
        if (GameInfo.Instance().IsGoldenGuarder && !m_bIsGoldenCastleCity)
        {
            GameObject commonScenery = LevelObjectManager.Find("Commen");
            GameObject goldenPalaceScenery = LevelObjectManager.Find("Golden palace");
            if (commonScenery && goldenPalaceScenery)
            {
                commonScenery.SetActive(false);
                goldenPalaceScenery.SetActive(true);
                m_bIsGoldenCastleCity = true;
            }
        }
        else if (!GameInfo.Instance().IsGoldenGuarder)
        {
            // A non-guarder always gets the common scenery back when it exists, and the flag is
            // cleared even if neither object was found.
            GameObject commonScenery = LevelObjectManager.Find("Commen");
            GameObject goldenPalaceScenery = LevelObjectManager.Find("Golden palace");
            if (commonScenery)
            {
                commonScenery.SetActive(true);
                if (goldenPalaceScenery)
                {
                    goldenPalaceScenery.SetActive(false);
                }
            }

            m_bIsGoldenCastleCity = false;
        }
    }
    #endregion

    public void upDateOnlieneState()
    {
        // Remaining seconds are recomputed from the stored end time and clamped at 0. Example: an
        // end time 30 s ahead gives 30 and refreshes the UI; a past end time gives 0 and marks the
        // online reward cache dirty instead.
        int remainTime = Mathf.Max(0,(int)(m_endtime - GameInfo.Instance().CurrentTime).TotalSeconds);
        if (remainTime > 0)
        {
            GUIGlobalEvent.Instance().RefreshOnlineTime(m_OnlineRewardStage, remainTime);
        }
        else
        {
            GameDataCacheUpdateManager.Instance().SetDirty(GameDataCacheUpdateManager.E_CacheDataType.OnlineReward, true);
        }
    }
    #region 在线奖励
    public void RefreshOnlineTime(int stage, int lefttime)
    {
        m_OnlineRewardStage = stage;
        // Storing an absolute end time lets upDateOnlieneState work out the remaining time later
        // without a server call.
        m_endtime = GameInfo.Instance().CurrentTime.AddSeconds(lefttime);
        GUIGlobalEvent.Instance().RefreshOnlineTime(stage,lefttime);
    }

    //上次领取，开启倒计时
    public void GetOnliineRewardsRst(int nErrorCode, int step, int lefttime)
    {
        // The error code is ignored; the step and time left always restart the countdown.
        RefreshOnlineTime(step, lefttime);
    }
    #endregion

    #region 无尽深渊
    // enter level
    void OnEnter_Abyss()
    {
        //regist events
        GlobalEvent.Instance().OnAbyssLevelRes += HandleOnAbyssLevelRes;
        // These subscriptions match the removals in OnExit_Abyss one for one; adding one here
        // needs the matching removal there.
        GlobalEvent.Instance().OnRefreshAbyssLevelRes += HandleOnRefreshAbyssLevelRes;
        GlobalEvent.Instance().OnEnterAbyssLevelRes += HandleOnEnterAbyssLevelRes;

        GUIGlobalEventHandler.Instance().OnOpenAbyssMenu += HandleOnOpenAbyssMenu;
        GUIGlobalEventHandler.Instance().OnRequestAbyssCloseUI += HandleOnRequestAbyssCloseUI;
        GUIGlobalEventHandler.Instance().OnRequestAbyssEnterLevel += HandleOnRequestAbyssEnterLevel;
        GUIGlobalEventHandler.Instance().OnRequestAbyssRefresh += HandleOnRequestAbyssRefresh;
        GUIGlobalEventHandler.Instance().OnRequestAbyssWipeOutLevel += HandleOnRequestAbyssWipeOutLevel;
        GUIGlobalEventHandler.Instance().OnRequestAbyssGetReward += HandleOnRequestAbyssGetReward;

        //already in the menu
        if (GameInfo.Instance().BeforeBattlePage == GUIMenuConfig.E_UINameType.MenuAbyss)
        {
            // HandleOnEnterAbyssLevelRes sets BeforeBattlePage before a fight, so coming back
            // reissues the level request, and its response reopens the abyss UI.
            HandleOnOpenAbyssMenu();

        }
    }
    void HandleOnRequestAbyssGetReward(int iLevelIndex)
    {
        // The index goes straight into the level array, so an out-of-range index throws. Only a
        // level with an award to claim sends the reward request followed by a fresh level request.
        AbyssLevel level = AbyssLevelManager.Instance().AbyssLevels[iLevelIndex];
        if (level.canGetAward == true)
        {
            NetworkProxy.SendGetAbyssLevelRewardReq((uint)iLevelIndex);
            NetworkProxy.SendGetAbyssLevelReq();
        }
        else
        {
            Logger.LogError("Wrong AbyssLevel Index in HandleOnRequestAbyssGetReward");
            return;
        }
    }

    void HandleOnRequestAbyssWipeOutLevel()
    {
        //过关
        if (AbyssLevelManager.Instance().IsAllLevelCleared)
        {
            return;
        }
        // When every level is cleared, nothing is sent; otherwise the current level is passed with
        // the server-side power, then the level list is requested again.
        NetworkProxy.SendPassAbyssLevelReq((uint)AbyssLevelManager.Instance().CurrentLevelIndex, true,
                                                (uint)MyPlayerInfo.Instance().ServerPower, true);
        NetworkProxy.SendGetAbyssLevelReq();
    }

    void HandleOnRequestAbyssRefresh()
    {
        if (AbyssLevelManager.Instance().IsAllLevelCleared)
        {
            return;
        }

        //本地先刷新
        AbyssLevelManager.Instance().RefreshLevelData();
        // The levels are re-rolled locally first and the new id array is sent with false, whereas
        // the first load of the day in HandleOnAbyssLevelRes sends true.
        NetworkProxy.SendRefreshAbyssLevelReq(false, AbyssLevelManager.Instance().AbyssLevelIDArray);
    }

    //进入战场
    void HandleOnRequestAbyssEnterLevel(int iLevelIndex, bool bAddBuff)
    {
        //先检查是否能进入吧
        if (AbyssLevelManager.Instance().CurrentLevelIndex != iLevelIndex)
        {
            // Entry is refused unless the requested index is the current one and the current level
            // exists.
            Logger.LogError("Wrong Level Index.");
            return;
        }

        AbyssLevel level = AbyssLevelManager.Instance().CurrentAbyssLevel;
        if (level == null)
        {
            Logger.LogError("Wrong Level Index.");
            return;
        }
        NetworkProxy.SendEnterAbyssLevelReq(iLevelIndex, bAddBuff);
    }

    void HandleOnEnterAbyssLevelRes(uint uiBuffCfgID)
    {
        AbyssLevel level = AbyssLevelManager.Instance().CurrentAbyssLevel;
        if (level == null)
        {
            Logger.LogError("Wrong Level Index.");
            return;
        }
        AbyssLevelConfig levelConfig = AbyssLevelConfigManager.Instance().GetAbyssLevelConfig((int)level.abyssLevelID);

        //计算数值
        GameInfo.Instance().AdaptPowerFactor = AbyssLevelManager.Instance().CurrentLevelPowerFactor * levelConfig.PowerFactor;
        GameInfo.Instance().AbyssLevelCfg = levelConfig;

        NetworkProxy.SendEnterCopyRequest((uint)levelConfig.LevelID, false, false, 0, false, false, false);
        // Set so that, after the battle, OnEnter_Abyss reopens the abyss menu.
        GameInfo.Instance().BeforeBattlePage = GUIMenuConfig.E_UINameType.MenuAbyss;
    }

    //打开异世菜单.hook目标
    public void HandleOnOpenAbyssMenu()
    {
        NetworkProxy.SendGetAbyssLevelReq();
    }

    void HandleOnRequestAbyssCloseUI()
    {
        // The abyss UI is hidden in a callback that CheckDailyTaskBeforeOpenMainUI receives,
        // rather than directly.
        GUIHelper.CheckDailyTaskBeforeOpenMainUI(delegate
        {
            ComponentSingleton<AbyssUI>.Ins.Hide(true);
        });
    }

    void HandleOnAbyssLevelRes(AbyssSys abyssLevel)
    {
        if (OnHandleOnAbyssLevelRes != null)
        {
            // A one-shot callback: it is cleared after running, so only the first level response
            // after it is set triggers it.
            OnHandleOnAbyssLevelRes();
            OnHandleOnAbyssLevelRes = null;
        }
        ComponentSingleton<MainUI>.Ins.Hide(true);
        ComponentSingleton<ActivityUI>.Ins.Hide(true);        
        ComponentSingleton<AbyssUI>.Ins.Show();
        AbyssLevelManager.Instance().AbyssLevels = abyssLevel.abyssLevel;

        // A first visit (isFirst) marks the teaching as not finished.
        AbyssLevelManager.Instance().m_isTeachFinish = !abyssLevel.isFirst;

        // The first load of the day re-rolls levels and sends them with true; later loads just
        // rebuild the UI data from the stored levels.
        if (!AbyssLevelManager.Instance().IsInitedToday)
        {
            Helper.SetAbyssDontFightInLevelOnce(AbyssLevelManager.Instance().DontFightInLevel);
            AbyssLevelManager.Instance().RefreshLevelData();
            //如果是刚刚进入异世CHACHE可能失效，需要重新初始化
            NetworkProxy.SendRefreshAbyssLevelReq(true, AbyssLevelManager.Instance().AbyssLevelIDArray);
        }
        else
        {
            _SyncAbyssLevelToUI();
        }

        GUIGlobalEvent.Instance().InitAbyssRefreshCount(abyssLevel.refreshLevelNum);
    }

    void _SyncAbyssLevelToUI()
    {
        AbyssLevel[] originLevel = AbyssLevelManager.Instance().AbyssLevels;
        // The array matches the level array's length, but the loop starts at 1, so slot 0 reaches
        // the UI as null.
        AbyssLevelData[] GUILevels = new AbyssLevelData[originLevel.Length];

        //index 0不算数
        for (int i = 1; i < originLevel.Length; i++)
        {
            AbyssLevel origin = originLevel[i];
            AbyssLevelData gui = new AbyssLevelData();

            AbyssLevelConfig levelConfig = AbyssLevelConfigManager.Instance().GetAbyssLevelConfig((int)origin.abyssLevelID);
            AbyssLevelIndexConfig indexConfig = AbyssLevelConfigManager.Instance().GetAbyssLevelIndexConfig(i);

            //static data
            gui.ID = levelConfig.ID;
            gui.Name = levelConfig.Name;
            gui.Desc = levelConfig.Desc;
            gui.Desc2 = levelConfig.Desc2;
            gui.Desc3 = levelConfig.Desc3;
            gui.BossDesc = levelConfig.BossDesc;
            gui.LevelType = levelConfig.LevelType;
            // PowerFactor multiplies the level config by the index config, and BossForce scales
            // yesterday's best power by it, truncated. Example: 10000 × 1.2 × 1.5 gives 18000.
            gui.PowerFactor = levelConfig.PowerFactor * indexConfig.PowerFactor;

            //instance data
            gui.IsPassed = !origin.isLock;
            gui.LevelID = levelConfig.LevelID;
            gui.IconAtlas = levelConfig.IconAtlas;
            gui.Category = levelConfig.Category;
            gui.LockIconName = levelConfig.LockIconName;
            gui.BossForce = (int)(AbyssLevelManager.Instance().HighFightYesterday * gui.PowerFactor);
            gui.IsChestOpen = !origin.isLock && !origin.canGetAward;
            gui.BossPic = levelConfig.BossPic;
            gui.RevengeID = levelConfig.RevengeID;
            gui.RevengeNum = levelConfig.RevengeNum;
            gui.FightAgainBuff2 = levelConfig.FightAgainBuff2;

            //awards
            AbyssAwards awards = new AbyssAwards();
            AbyssLevelIndexConfig index = AbyssLevelConfigManager.Instance().GetAbyssLevelIndexConfig(i);
            // Gold is yesterday's best power × GoldFactor × (0.5 + level/100), truncated. The
            // division is in float, so levels below 100 are not lost. Example: level 30 gives 0.8,
            // and 10000 × 0.2 × 0.8 gives 1600; Seeing uses the same shape with SeeingFactor.
            awards.Gold = (int)(AbyssLevelManager.Instance().HighFightYesterday * index.GoldFactor * (0.5f + MyPlayerInfo.Instance().Level / 100f));
            Logger.Log(string.Format("### power:{0} * goldFactor:{1} * levelFactor{2} = {3}", 
                                    AbyssLevelManager.Instance().HighFightYesterday, 
                                    index.GoldFactor,
                                    (0.5f + MyPlayerInfo.Instance().Level / 100f),
                                    awards.Gold));
            awards.Seeing = (int)(AbyssLevelManager.Instance().HighFightYesterday * index.SeeingFactor * (0.5f + MyPlayerInfo.Instance().Level / 100f));
            awards.ItemID = index.IncentivesProps;
            awards.ItemCount = index.amount;
            // The gem depends on the boss power bands from GetAwardGemIDByBossForce, while the gem
            // count comes from the index config.
            awards.GemID = GetAwardGemIDByBossForce(gui.BossForce);
            awards.GemCount = index.GemPackage;
            awards.Item1ID = index.Item1;
            awards.Item1Num = index.Item1Num;
            gui.Awards = awards;

            GUILevels[i] = gui;
        }
        GUIGlobalEvent.Instance().InitAbyssLevelData(GUILevels);
    }

    void HandleOnRefreshAbyssLevelRes()
    {
    }

    int GetAwardGemIDByBossForce(int bossForce)
    {
        // Returns the gem of the first band in dictionary enumeration order whose bounds hold
        // BossForce strictly: MinimumPower < bossForce < MaximumPower, where MaximumPower -1 means
        // no upper bound. Example: band 5000 to 10000 matches 7000, but not 10000 or 5000. No
        // match gives 0.
        foreach (System.Collections.Generic.KeyValuePair<int, AbyssLevelChestConfig> pair in AbyssLevelConfigManager.Instance().GetAbyssLevelChestConfig())
        {
            if (pair.Value.MinimumPower < bossForce)
            {
                //查找上边界
                if (pair.Value.MaximumPower != -1)
                {
                    if (bossForce < pair.Value.MaximumPower)
                    {
                        return pair.Value.GemID;
                    }
                }
                else
                {
                    return pair.Value.GemID;
                }
            }
        }
        return 0;
    }

    void OnExit_Abyss()
    {
        //unregist events
        GlobalEvent.Instance().OnAbyssLevelRes -= HandleOnAbyssLevelRes;
        GlobalEvent.Instance().OnRefreshAbyssLevelRes -= HandleOnRefreshAbyssLevelRes;
        GlobalEvent.Instance().OnEnterAbyssLevelRes -= HandleOnEnterAbyssLevelRes;
        GUIGlobalEventHandler.Instance().OnOpenAbyssMenu -= HandleOnOpenAbyssMenu;
        GUIGlobalEventHandler.Instance().OnRequestAbyssCloseUI -= HandleOnRequestAbyssCloseUI;
        GUIGlobalEventHandler.Instance().OnRequestAbyssEnterLevel -= HandleOnRequestAbyssEnterLevel;
        GUIGlobalEventHandler.Instance().OnRequestAbyssRefresh -= HandleOnRequestAbyssRefresh;
        GUIGlobalEventHandler.Instance().OnRequestAbyssWipeOutLevel -= HandleOnRequestAbyssWipeOutLevel;
        GUIGlobalEventHandler.Instance().OnRequestAbyssGetReward -= HandleOnRequestAbyssGetReward;
        // Besides removing the subscriptions, the abyss UI is hidden so it does not stay open
        // after the city is left.
        ComponentSingleton<AbyssUI>.Ins.Hide(true);
    }

    #endregion

    #region variable
    public int bloodCastleMaxCount
    {
        get
        {
            // Read from the world parameter table on every access, not cached.
            return (int)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.BLOOD_CASTLE_COUNT).parValue;
        }
    }
    #endregion
}
