/*
 * Drives the loading screen between levels: OnEnter clears the previous level's caches and pools,
 * resolves the target LevelConfig, subscribes to network and gameplay events, switches to the
 * "Empty" scene, builds a list of bundle paths the level needs and starts extracting them with
 * _AssetsExtracted as the callback. _AssetsExtracted starts _DelayLoadLevel on GameDirector, which
 * loads the real scene over several frames and treats still being in "Empty" as a failure. When
 * the LoadingUI fires its end callback, loadEnd preloads prefabs and reactables and then branches
 * on level type; ordinary levels report loading complete to the server and wait for
 * HandleOnPlayerSceneLoadedAck. Whichever of the ack or the finished scene load arrives second
 * moves the game to Play, through the ack handler or through Update. OnExit undoes the
 * subscriptions and flags set in OnEnter.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Handle message and UI for Level loading...
/// </summary>
public class GameStateLoading : GameStateBase
{
    /// <summary>
    /// Null before OnEnter, after OnExit, and for the rest of an entry whose config lookup failed.
    /// </summary>
    public LevelConfig LevelConfig { get { return m_LevelConfig; } }

    public override EGameState GetGameState()
    {
        return EGameState.Loading;
    }

    /// <summary>
    /// param is the boxed level ID passed to ChangeGameState, for example by HandleOnSwitchLevel.
    /// The order matters: old resources are released and the old scene replaced by "Empty" before
    /// the new download list is built, and the loaded-asset checks in that list run after the
    /// unloads.
    /// </summary>
    public override void OnEnter(System.Object param)
    {
        AudioController.StopMusic();

        // Drops pending avatar creation, cached prefabs, reactable roots, queued item popups,
        // pooled monsters and VFX, so nothing built for the previous level is reused by the new
        // one.
        ActorHelper.ClearAvatarCreationTask();
        PrefabCache.Instance().Clear();
        TSingleton<ReactableRootCache>.Instance(true, false).Clear();
        ComponentSingleton<GetItemUI>.Ins.ClearAllQueues();
        TSingleton<MonsterPool>.Instance(true, false).Clear();
        TSingleton<VFXPool>.Instance(true, false).Clear();

        // The running bundle download is cancelled along with crystal land data, all actors and
        // all spawned NPCs before new downloads are requested.
        AssetBundleDownloader.Instance().cancelDownload();
        TSingleton<CrystalLandInfo>.Instance(true, false).Clear();
        ActorManager.Instance().Clear();
        TManager<NpcSpawner, Npc>.Instance().Clear();
        // Resets timeScale to 1 so the new level starts at normal speed whatever value the
        // previous state left.
        Time.timeScale = 1f;

        // Cleared on each entry so that loadEnd sends SendCopyLoadingComplete at most once for
        // this load.
        m_bWaitLoadCompleteAck = false;
        // Without a param the ID stays 0 and config 0 is looked up. The cast needs param to be a
        // boxed Int32; any other boxed type throws InvalidCastException. The default city ID is
        // swapped for CityLevelID, so asking for the default city loads the city level config.
        Int32 levelID = 0;
        if (param != null)
        {
            levelID = (Int32)param;
            if (levelID == GameInfo.Instance().DefaultCityID)
            {
                levelID = GameInfo.Instance().CityLevelID;
            }
        }

        m_LevelConfig = LevelConfigManager.Instance().GetLevelConfig(levelID);
        // On a missing config the method returns before any event is subscribed, the loading UI is
        // shown or any download starts. OnExit still removes those handlers later, and removing a
        // handler that was never added has no effect on a C# event.
        if (m_LevelConfig == null)
        {
            Logger.LogError("Failed to find LevelConfig:" + levelID, GetType());
            return;
        }

        // Uses the config's ID, so after the city remap GameInfo holds CityLevelID rather than the
        // requested ID.
        GameInfo.Instance().LevelID = m_LevelConfig.ID;
        GameInfo.Instance().LevelType = m_LevelConfig.Type;

        MonsterSpawner.ResetMonsterID();

        // Every handler added here is removed in OnExit; a new subscription needs a matching
        // removal there, or re-entering Loading would register it twice and run it twice per
        // event.
        GlobalEvent.Instance().OnPlayerSceneLoadedAck += HandleOnPlayerSceneLoadedAck;

        GamePlayEvent.Instance().OnPlayerAppear += HandleOnPlayerAppear;
        GamePlayEvent.Instance().OnPlayerDisappear += HandleOnPlayerDisappear;
        GamePlayEvent.Instance().OnSyncSpawnMonster += HandleOnSyncSpawnMonster;

        //切换地图监听
        GlobalEvent.Instance().OnSwitchLevel += HandleOnSwitchLevel;

        // Per-load flags: m_isExtracting makes Update show download progress until
        // _AssetsExtracted clears it, m_bLevelLoaded and m_bLoadingOvertime are set later by
        // _DelayLoadLevel and HandleOnPlayerSceneLoadedAck, and m_bLevelStarterAdded lets
        // _AddLevelStarter create one starter for this load.
        m_bLoadingOvertime = false;
        m_bLevelLoaded = false;
        m_isExtracting = true;
        m_isDown = false;
        m_bLevelStarterAdded = false;
        //切换场景时要隐藏掉新手引导界面
        ComponentSingleton<NewbieUI>.Ins.Hide(true);

        // The UI gets the level type before it is shown, and the slider starts at 0.
        ComponentSingleton<LoadingUI>.Ins.LevelType = m_LevelConfig.Type;
        ComponentSingleton<LoadingUI>.Ins.Show();
        GUIGlobalEvent.Instance().RefreshLoadingSlider(0.0f, Int32.MinValue, false);

        // loadEnd is attached for the lifetime of this state only; OnExit detaches it with
        // RemoveEndCallbackEvent.
        ComponentSingleton<LoadingUI>.Ins.AttachEndCallbackEvent(loadEnd);

        // Replaces the current scene with "Empty"; _DelayLoadLevel later treats still being in
        // "Empty" as a failed load of the real scene.
        Application.LoadLevel("Empty");

        // Assets held by the menu platform and the bundle assets logged during the last load are
        // released before the new list is logged below.
        MenuPlatform.Ins.UnloadAsset();

        AssetBundleHelper.unloadAllLoggedAsset();

        // A non-null name means the scene itself is packed in a bundle, so that bundle is added to
        // the download list; otherwise only monster, boss, pet and other assets are fetched and
        // the scene is loaded by name.
        var f_SceneAssetBundleName = BundleScenesConfigManager.Instance().checkInBundle(m_LevelConfig.Scene);
        var f_DesignWorkAssetBundleName = AssetBundleHelper.getDesignWorkABPath(m_LevelConfig.DesignWorks);
        var f_DesignWorkName = AssetBundleHelper.getDesignWorkName(m_LevelConfig.DesignWorks);
        // Both branches gather the same kinds of entries but in a different order, and only the
        // non-bundled branch calls checkNewbieLevel.
        List<string> loadList = null;
        if (f_SceneAssetBundleName != null)
        {
            loadList = genLevelMonsterList();
            CheckSceneSummon(loadList);
            // The design-works bundle is requested only when the design works have a name and that
            // asset is not already in memory, where getAsset returning non-null means it is
            // loaded.
            if (f_DesignWorkName != null && AssetBundleHelper.getAsset(f_DesignWorkName, E_LOADASSET_TYPE.DESIGNWORKS, null) == null)
            {
                loadList.Add(f_DesignWorkAssetBundleName);
            }
            
            CheckBoss(loadList);
            checkUnionBoss(loadList);

            //如果有需要服务器通知的怪物，则预加载
            checkServerInformLevelMonsters(loadList, m_LevelConfig.ID);

            // In this branch the scene bundle is appended after all monster, boss and design-works
            // entries.
            loadList.Add(f_SceneAssetBundleName);
            
            if (m_LevelConfig.ID == 6006)//DevilSquare
            {
                checkDevilSquare(loadList);
            }
            
            // Golden castle monsters are gathered for every level except these three IDs, the
            // default city included.
            if (m_LevelConfig.ID != 1001 && m_LevelConfig.ID != GameInfo.Instance().DefaultCityID && m_LevelConfig.ID != 2100)
            {
                checkGoldenCastle(loadList);
            }

            if (m_LevelConfig.ID == 1001)
            {
                // Level 1001 additionally gets the select-role bundles and triggers the activity
                // file load and the new-install check.
                loadList.AddRange(genSelectRoleAssetList());
                AssetBundleHelper.loadActivityFile();
                AssetBundleHelper.checkNewInstallProcess();
            }

            // Each pet bundle is added only when its URL is set and that asset is not already
            // loaded as a MONSTER asset.
            string tempUrl = PetManager.Instance().fightingPetUrl;
            if (tempUrl != null && AssetBundleHelper.getAsset(tempUrl, E_LOADASSET_TYPE.MONSTER, null) == null)
            {
                loadList.Add(PetManager.Instance().fightingPetUrl);
            }

            tempUrl = PetManager.Instance().myPetUrl;
            if (tempUrl != null && AssetBundleHelper.getAsset(tempUrl, E_LOADASSET_TYPE.MONSTER, null) == null)
            {
                loadList.Add(tempUrl);
            }

            // The final list is logged with AssetBundleHelper and then handed to
            // extractLevelAssets, which calls _AssetsExtracted when it finishes.
            AssetBundleHelper.addAssetListToLog(loadList.ToArray());

            AssetBundleHelper.extractLevelAssets(loadList.ToArray(), _AssetsExtracted);
        }
        else
        {
            loadList = genLevelMonsterList();

            CheckSceneSummon(loadList);
            if (f_DesignWorkName != null && AssetBundleHelper.getAsset(f_DesignWorkName, E_LOADASSET_TYPE.DESIGNWORKS, null) == null)
            {
                loadList.Add(f_DesignWorkAssetBundleName);
            }

            CheckBoss(loadList);
            checkUnionBoss(loadList);

            if (m_LevelConfig.ID == 6006)//DevilSquare
            {
                checkDevilSquare(loadList);
            }

            if (m_LevelConfig.ID != 1001 && m_LevelConfig.ID != GameInfo.Instance().DefaultCityID && m_LevelConfig.ID != 2100)
            {
                checkGoldenCastle(loadList);
            }

            //如果有需要服务器通知的怪物，则预加载
            checkServerInformLevelMonsters(loadList, m_LevelConfig.ID);

            string tempUrl = PetManager.Instance().fightingPetUrl;
            if (tempUrl != null && AssetBundleHelper.getAsset(tempUrl, E_LOADASSET_TYPE.MONSTER, null) == null)
            {
                loadList.Add(PetManager.Instance().fightingPetUrl);
            }

            tempUrl = PetManager.Instance().myPetUrl;
            if (tempUrl != null && AssetBundleHelper.getAsset(tempUrl, E_LOADASSET_TYPE.MONSTER, null) == null)
            {
                loadList.Add(tempUrl);
            }

            if (m_LevelConfig.ID == 1001)
            {
                loadList.AddRange(genSelectRoleAssetList());
                AssetBundleHelper.loadActivityFile();
                AssetBundleHelper.checkNewInstallProcess();
            }

            // Only the non-bundled branch adds the newbie-level avatar bundles.
            checkNewbieLevel(loadList);

            AssetBundleHelper.addAssetListToLog(loadList.ToArray());
            AssetBundleHelper.extractLevelAssets(loadList.ToArray(), _AssetsExtracted);
        }

        if (Logger.ms_bEnabled)
            Logger.Log("[GameStateLoading]onEnter:" + MComm.CommIns.UseSimServer);
    }

    /// <summary>
    /// Turns reachability into user feedback: no network shows op message 1000006, carrier data
    /// shows hint 1000009, and a local area network shows nothing.
    /// </summary>
    private void checkConnection()
    {
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                {
                    Helper.showOpMsg(1000006);
                }
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                {
                    Helper.ShowOpHint(1000009);
                }
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                break;
        }
    }

    /// <summary>
    /// Restarts loading for the new level ID by asking the director for the Loading state again
    /// with that ID as param.
    /// </summary>
    private void HandleOnSwitchLevel(int iLevelID)
    {
        GameDirector.Instance().ChangeGameState(EGameState.Loading, iLevelID);
    }
    /// <summary>
    /// Returns bundle paths for design-works monster prefabs not yet in memory; for prefabs A and B
    /// with A loaded the result is [monsterFolder + "B.assetbundle"]. Callers append to the result,
    /// so every path returns a list and never null. With no prefab list, a design-works name
    /// containing "Tower" or "Boss" falls back to the tower or world boss lookup; IndexOf &gt; 0
    /// counts only a match after the first character, so "XTower" matches and "TowerX" does not.
    /// </summary>
    private List<string> genLevelMonsterList()
    {
        if (m_LevelConfig.DesignWorks == null)
        {
            return new List<string>();
        }

        var level_monster_ids = MonsterSpawnConfigManager.Instance().getPrefabList(m_LevelConfig.DesignWorks);
        if (level_monster_ids == null)
        {
            if (m_LevelConfig.DesignWorks.IndexOf("Tower") > 0)
            {
                return CheckTowerSpawns();
            }
            if (m_LevelConfig.DesignWorks.IndexOf("Boss") > 0)
            {
                return CheckBossSpawn();
            }
            return new List<string>();
        }

        int cnt = level_monster_ids.Count;

        List<string> ret = new List<string>();
        string prefabName = null;
        string monsterFolderPath = AssetBundleHelper.getMonsterFolderPath();

        for (int i = 0; i < cnt; ++i)
        {
            prefabName = level_monster_ids[i];
            if (AssetBundleHelper.getAsset(prefabName, E_LOADASSET_TYPE.MONSTER, null) != null)
            {
                continue;
            }
            ret.Add(monsterFolderPath + prefabName + ".assetbundle");
        }
        return ret;
    }
    /// <summary>
    /// Gathers monster bundles for the player's current PVE tower floor; a negative floor or a
    /// floor without waves gives an empty list. Waves are walked from last to first, invalid waves
    /// are skipped, and each monster ID is resolved from monster config to actor config to prefab.
    /// </summary>
    private List<string> CheckTowerSpawns()
    {
        int floor = (int)TowerInfo.Instance().LocalTowerInfo.uiPVEBattleFloor;

        List<string> prefabs = new List<string>();
        if (floor >= 0)
        {
            TowerFloorConfig floorCfg = TowerConfig.Instance().GetFloorConfig(floor);
            if (floorCfg != null && floorCfg.MonsterWaves != null)
            {
                MonsterWaveConfig wave;
                MonsterConfig monster_cfg;
                ActorConfig actor_cfg;
                string path;
                for (int i = floorCfg.MonsterWaves.Length - 1; i >= 0; --i)
                {
                    wave = floorCfg.MonsterWaves[i];
                    if (wave.IsValid() == false)
                    {
                        continue;
                    }
                    for (int m = 0; m < wave.arrMonsterID.Length; ++m)
                    {
                        int monster_ID = wave.arrMonsterID[m];
                        monster_cfg = MonsterConfigManager.Instance().GetMonsterConfigFromCSV(monster_ID);
                        if (monster_cfg == null)
                        {
                            continue;
                        }
                        actor_cfg = ActorConfigManager.Instance().GetActorConfigFromCSV(monster_cfg.ActorCfgID);
                        // A monster whose prefab is already loaded hits continue before
                        // appendPrefab, so its summon prefabs are not added either; a monster with
                        // no config is skipped the same way.
                        string prefab_name = AssetBundleHelper.getMonsterPrefabRawName(actor_cfg.Prefab);
                        //If we already have this resource in hands, don't bother to download it
                        if (AssetBundleHelper.getAsset(prefab_name, E_LOADASSET_TYPE.MONSTER, null) != null)
                        {
                            continue;
                        }
                        path = AssetBundleHelper.getMonsterAssetbundlePath(actor_cfg.Prefab);
                        // Each path is added once even when several waves use the same monster.
                        if (prefabs.Contains(path) == false)
                        {
                            prefabs.Add(path);
                        }
                        SummonMonsterConfigManager.Instance().appendPrefab(monster_ID.ToString(), prefabs, true);
                    }
                }
            }
        }
        return prefabs;
    }

    /// <summary>
    /// Builds the list for the world boss in GameInfo.WorldBossID; an unknown boss gives an empty
    /// list. The boss bundle is added only when not loaded, but appendPrefab runs for its summons
    /// either way.
    /// </summary>
    private List<string> CheckBossSpawn()
    {
        WorldBossConfig boss_cfg = TSingleton<WorldBossConfigManager>.Instance(true, false).GetWorldBossConfig(GameInfo.Instance().WorldBossID);

        List<string> prefabs = new List<string>();
        if (boss_cfg != null)
        {
            string path = AssetBundleHelper.getMonsterAssetbundlePath(boss_cfg.BossPrefab);

            string prefab_name = AssetBundleHelper.getMonsterPrefabRawName(boss_cfg.BossPrefab);
            if (AssetBundleHelper.getAsset(prefab_name, E_LOADASSET_TYPE.MONSTER, null) == null)
            {
                prefabs.Add(path);
            }

            SummonMonsterConfigManager.Instance().appendPrefab(boss_cfg.BossMonsterID.ToString(), prefabs, true);
        }

        return prefabs;
    }

    private void CheckSceneSummon(List<string> prefabList)
    {
        // A null or empty level reactable adds nothing; otherwise its raw prefab name goes to
        // appendPrefab together with the caller's list.
        if (!string.IsNullOrEmpty(m_LevelConfig.Reactable))
        {
            var sr_name = AssetBundleHelper.getMonsterPrefabRawName(m_LevelConfig.Reactable);
            SummonMonsterConfigManager.Instance().appendPrefab(sr_name, prefabList, true);
        }
    }

    //处理世界BOSS
    private void CheckBoss(List<string> prefabList)
    {
        // Runs only when WorldBossID is positive and adds the boss bundle once its monster and
        // actor configs resolve, with no check for an asset already in memory.
        if (GameInfo.Instance().WorldBossID > 0)
        {
            WorldBossConfig boss_cfg = TSingleton<WorldBossConfigManager>.Instance(true, false).GetWorldBossConfig(GameInfo.Instance().WorldBossID);
            MonsterConfig monsterConfig = MonsterConfigManager.Instance().GetMonsterConfigFromCSV(boss_cfg.BossMonsterID);
            if (monsterConfig != null)
            {
                ActorConfig monsterAvatar = ActorConfigManager.Instance().GetActorConfigFromCSV(monsterConfig.ActorCfgID);
                if (monsterAvatar != null)
                {
                    var f_Path = AssetBundleHelper.getMonsterAssetbundlePath(monsterAvatar.Prefab);
                    prefabList.Add(f_Path);
                }
            }
        }
    }

    //处理公会BOSS
    private void checkUnionBoss(List<string> prefabList)
    {
        // Same as CheckBoss for the union boss in GameInfo.UnionBossID: a positive ID whose
        // monster and actor configs resolve adds the bundle, with no in-memory check.
        if (GameInfo.Instance().UnionBossID > 0)
        {
            var unionBossCfg = UnionBossConfigManager.Instance().GetUnionBossCfg(GameInfo.Instance().UnionBossID);
            var monsterInfo = MonsterConfigManager.Instance().GetMonsterConfigFromCSV(unionBossCfg.BossID);
            if (monsterInfo != null)
            {
                var monsterAvatarInfo = ActorConfigManager.Instance().GetActorConfigFromCSV(monsterInfo.ActorCfgID);
                if (monsterAvatarInfo != null)
                {
                    var path = AssetBundleHelper.getMonsterAssetbundlePath(monsterAvatarInfo.Prefab);
                    prefabList.Add(path);
                }
            }
        }
    }

    /// <summary>
    /// serial uses integer division: player level 37 gives 37 / 10 - 1 = 2, level 10 gives 0 and
    /// level 9 gives -1. The config manager fills prefabList for that serial.
    /// </summary>
    private void checkDevilSquare(List<string> prefabList)
    {
        //准备预加载资源
        int serial = MyPlayerInfo.Instance().Level / 10 - 1;
        TSingleton<DevilSquareConfigManager>.Instance(true, false).getLevelWaveMonsters(serial, prefabList);
        if (Logger.ms_bEnabled) Logger.Log("checkDevilSquare");
    }

    //目前主要是黄金城,尹玛，小战
    private void checkServerInformLevelMonsters(List<string> prefabList, int levelID)
    {
        // Monster IDs come from the spawn config for this level ID; a null array adds nothing.
        // Each ID is resolved to an actor prefab and added only when that prefab is not already in
        // memory.
        int[] serverMonsters = MonsterSpawnConfigManager.Instance().getEscortMonsterList(levelID);

        if (serverMonsters != null)
        {
            for (int i = 0; i < serverMonsters.Length; ++i)
            {
                MonsterConfig monsterInfo = MonsterConfigManager.Instance().GetMonsterConfigFromCSV(serverMonsters[i]);
                if (monsterInfo != null)
                {
                    ActorConfig monsterAvatarInfo = ActorConfigManager.Instance().GetActorConfigFromCSV(monsterInfo.ActorCfgID);
                    if (monsterAvatarInfo != null)
                    {
                        var path = AssetBundleHelper.getMonsterAssetbundlePath(monsterAvatarInfo.Prefab);
                        //If we already have this resource in hands, don't bother to download it
                        var prefab_name = AssetBundleHelper.getMonsterPrefabRawName(monsterAvatarInfo.Prefab);
                        if (AssetBundleHelper.getAsset(prefab_name, E_LOADASSET_TYPE.MONSTER, null) != null)
                        {
                            continue;
                        }
                        prefabList.Add(path);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Acts only on Newbie levels. The creating job's reactable AI is loaded at once and its root
    /// pushed straight into ReactableRootCache, which OnEnter emptied just before. Then fixed
    /// avatar bundles for that job are appended: four for CIKE, three for each of the other three
    /// jobs, none for any other value.
    /// </summary>
    private void checkNewbieLevel(List<string> prefabList)
    {
        if (m_LevelConfig.Type == ELevelType.Newbie)
        {
            JobConfig jobConfig = JobConfigManager.Instance().GetJobConfigByType(GameInfo.Instance().InCreatingJob);
            if (jobConfig != null)
            {
                ActorConfig creatorRole = ActorConfigManager.Instance().GetActorConfig(jobConfig.ActorCfgID);
                if (creatorRole != null)
                {
                    Reactable react = PrefabCache.Instance().LoadPrefab(creatorRole.ReactableAI, E_LOADASSET_TYPE.REACTABLES) as Reactable;
                    if (react != null)
                    {
                        TSingleton<ReactableRootCache>.Instance(true, false).PushRoot(react.name, react.root);
                    }
                }
            }
            var basePath = AssetBundleHelper.getAssetFolderPath();
            if (GameInfo.Instance().InCreatingJob == E_JOB_TYPE.SWORDSMAN)
            {
                prefabList.Add(basePath + "Avatar/w_characterbase.assetbundle");
                prefabList.Add(basePath + "Avatar/w_luomo.assetbundle");
                prefabList.Add(basePath + "Avatar/w_honglong.assetbundle");
            }
            else if (GameInfo.Instance().InCreatingJob == E_JOB_TYPE.ARCHER)
            {
                prefabList.Add(basePath + "Avatar/a_characterbase.assetbundle");
                prefabList.Add(basePath + "Avatar/a_luomo.assetbundle");
                prefabList.Add(basePath + "Avatar/a_nvshen.assetbundle");
            }
            else if (GameInfo.Instance().InCreatingJob == E_JOB_TYPE.MAGICIAN)
            {
                prefabList.Add(basePath + "Avatar/m_characterbase.assetbundle");
                prefabList.Add(basePath + "Avatar/m_luomo.assetbundle");
                prefabList.Add(basePath + "Avatar/m_chuanshuo.assetbundle");
            }
            else if (GameInfo.Instance().InCreatingJob == E_JOB_TYPE.CIKE)
            {
                prefabList.Add(basePath + "Avatar/c_characterbase.assetbundle");
                prefabList.Add(basePath + "Avatar/c_luomo.assetbundle");
                prefabList.Add(basePath + "Avatar/c_60.assetbundle");
                prefabList.Add(basePath + "Avatar/c_90.assetbundle");
            }
        }
    }

    /// <summary>
    /// Reads seven monster IDs from world parameters, the central monster first and guards 1 to 6
    /// after it. Each ID is resolved to an actor prefab; missing monster or actor configs are
    /// logged and skipped, loaded prefabs are skipped, and each bundle path is added once.
    /// </summary>
    private void checkGoldenCastle(List<string> prefabList)
    {
        WorldParConfig info = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLDCASTLE_CENTRAL_MONSTER);
        uint[] monsterIDs = new uint[7];
        monsterIDs[0] = info.parValue;

        info = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLDCASTLE_GUARD_1);
        monsterIDs[1] = info.parValue;

        info = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLDCASTLE_GUARD_2);
        monsterIDs[2] = info.parValue;

        info = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLDCASTLE_GUARD_3);
        monsterIDs[3] = info.parValue;

        info = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLDCASTLE_GUARD_4);
        monsterIDs[4] = info.parValue;

        info = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLDCASTLE_GUARD_5);
        monsterIDs[5] = info.parValue;

        info = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLDCASTLE_GUARD_6);
        monsterIDs[6] = info.parValue;

        ActorConfig avatarInfo = null;
        MonsterConfig monsterInfo = null;
        for (int i = 0; i < 7; ++i)
        {
            monsterInfo = MonsterConfigManager.Instance().GetMonsterConfigFromCSV((Int32)monsterIDs[i]);
            if (monsterInfo == null)
            {
                Logger.LogError("checkGoldenCastle mc null:" + monsterIDs[i]);
            }
            else
            {
                avatarInfo = ActorConfigManager.Instance().GetActorConfigFromCSV(monsterInfo.ActorCfgID);
                if (avatarInfo == null)
                {
                    Logger.LogError("checkGoldenCastle ac null:" + monsterInfo.ActorCfgID);
                }
                else
                {
                    string prefabName = AssetBundleHelper.getMonsterPrefabRawName(avatarInfo.Prefab);
                    if (AssetBundleHelper.getAsset(prefabName, E_LOADASSET_TYPE.MONSTER, null) != null)
                    {//已经在内存中
                        continue;
                    }
                    string path = AssetBundleHelper.getMonsterAssetbundlePath(avatarInfo.Prefab);
                    if (!prefabList.Contains(path))
                    {
                        prefabList.Add(path);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Combines the preload lists of display configs 1, 2 and 3 with three fixed avatar bundles; 6
    /// is only the starting capacity, and the list grows when the configs hold more.
    /// </summary>
    private List<string> genSelectRoleAssetList()
    {
        List<string> ret = new List<string>(6);

        RoleDisplayConfig displayConfig = null;
        for (Int32 i = 1; i <= 3; ++i)
        {
            displayConfig = RoleDisplayConfigManager.Instance().GetDisplayConfigFromCSV(i);

            ret.AddRange(displayConfig.preloadAssetbundleList);
        }

        string baseFolderName = AssetBundleHelper.getAssetFolderPath();
        ret.Add(baseFolderName + "Avatar/" + "c_luomo.assetbundle");
        ret.Add(baseFolderName + "Avatar/" + "c_100.assetbundle");
        ret.Add(baseFolderName + "Avatar/" + "c_characterbase.assetbundle");
        return ret;
    }

    /// <summary>
    /// Preloads reactable trees for levels that are neither City nor None: the level's own
    /// reactable, an auto-fight AI chosen by job, the player actor's AI, and the pet's AI and skill
    /// reactables.
    /// </summary>
    private void _ProcessReactables()
    {
        //Don't need reactables for City

        if (m_LevelConfig.Type == ELevelType.City || m_LevelConfig.Type == ELevelType.None)
        {
            return;
        }

        List<string> tempReacts = new List<string>();

        if (m_LevelConfig.Reactable != null)
        {
            tempReacts.Add(m_LevelConfig.Reactable);
        }
        // Job to player actor config: swordsman 1, archer 2, magician 3, cike 4; any other job
        // keeps 0 and looks up actor config 0.
        int iPlayerActorCfgID = 0;
        if (MyPlayerInfo.Instance().JobType == (int)E_JOB_TYPE.SWORDSMAN)
        {
            tempReacts.Add("Reactables/AI/PlayerAutoFight_Warrior");
            iPlayerActorCfgID = 1;
        }
        else if (MyPlayerInfo.Instance().JobType == (int)E_JOB_TYPE.MAGICIAN)
        {
            tempReacts.Add("Reactables/AI/PlayerAutoFight_Magician");
            iPlayerActorCfgID = 3;
        }
        else if (MyPlayerInfo.Instance().JobType == (int)E_JOB_TYPE.ARCHER)
        {
            tempReacts.Add("Reactables/AI/PlayerAutoFight_Archer");
            iPlayerActorCfgID = 2;
        }
        else if (MyPlayerInfo.Instance().JobType == (int)E_JOB_TYPE.CIKE)
        {
            tempReacts.Add("Reactables/AI/PlayerAutoFight_Cike");
            iPlayerActorCfgID = 4;
        }

        ActorConfig playerCfg = ActorConfigManager.Instance().GetActorConfigFromCSV(iPlayerActorCfgID);
        tempReacts.Add(playerCfg.ReactableAI);

        uint[] equipedSkillID = SkillManager.Instance().EquipedSkills;
        ReactSkillConfig skillCfg = null;

        if (MyPlayerInfo.Instance().PetData != null)
        {
            ActorConfig petCfg = ActorConfigManager.Instance().GetActorConfigFromCSV(MyPlayerInfo.Instance().PetData.cfg.actorCfgId);
            if (petCfg != null)
            {
                tempReacts.Add(petCfg.ReactableAI);
                uint id = 0;
                // A skill slot holding 0 is empty and skipped; a skill with no config or no
                // reactable adds nothing.
                for (int i = 0; i < petCfg.SkillSlots.Length; i++)
                {
                    id = petCfg.SkillSlots[i];
                    if (id > 0)
                    {
                        skillCfg = SkillConfigManager.Instance().GetSkillConfig(id);
                        if (skillCfg != null && skillCfg.Reactable != null)
                        {
                            tempReacts.Add(skillCfg.Reactable);
                        }
                    }
                }
            }
        }
        // Each collected name goes through _PreloadReact once, which pushes one tree copy per name
        // into ReactableRootCache.
        for (int i = 0; i < tempReacts.Count; i++)
        {
            _PreloadReact(tempReacts[i]);
        }
    }

    /// <summary>
    /// Marks a known player as having left only when the disappearance comes from the server;
    /// unknown IDs are ignored.
    /// </summary>
    private void HandleOnPlayerDisappear(UInt32 uiPlayerID, bool bServer)
    {
        PlayerInfo info = PlayerInfoManager.Instance().GetPlayerInfo(uiPlayerID);
        if (info != null && bServer)
        {
            info.IsLeaved = true;
        }
    }

    private void HandleOnSyncSpawnMonster(Int32 iCfgID, UInt32 uiInstID, Vector3 pos, Quaternion rot, Int32 iTeam, Int32 iRegion, Int32 iMark, Boolean bSpawnAnim, Int32 iCurrHP, Int32 iMaxHP)
    {
        // Monsters the server syncs during loading are spawned at once, passing false for the last
        // flag.
        MonsterSpawner.SpawnMonster(iCfgID, uiInstID, pos, rot, iTeam, iRegion, iMark, bSpawnAnim, iCurrHP, iMaxHP, false);
    }

    private void HandleOnPlayerAppear(RemotePlayerInfo info, PetData petData, UInt32 uiPetInstID)
    {
        // Remote players that appear during loading are registered with factor 1 and their pet
        // data, and the pet instance ID is stored on the returned info.
        PlayerInfo rel = PlayerInfoManager.Instance().AddRemotePlayerInfo(info, 1f, petData);
        rel.PetInstID = uiPetInstID;
    }

    /// <summary>
    /// Polled every frame. While extracting it either restarts loading for a pending level switch
    /// once the SWITCH_LEVEL cooldown check passes, or shows download progress. After extraction it
    /// handles an ack that came before the scene: the ack set m_bLoadingOvertime, so once
    /// _DelayLoadLevel sets m_bLevelLoaded this enters Play.
    /// </summary>
    public override void Update()
    {
        if (m_isExtracting)
        {
            if (m_isNeedSwitchLevel && TimeCoolDown.checkTimeSpanLong(TimeCoolDown.ETimeSpanCheckType.SWITCH_LEVEL) == true)
            {
                GameDirector.Instance().ChangeGameState(EGameState.Loading, m_switchLevelID);
                // Cleared after requesting the new state so the switch is issued only once.
                m_isNeedSwitchLevel = false;
                return;
            }
            // The percent is divided by 100 and capped at 0.01, so 50% gives 0.5, which shows as
            // 0.01; the final 1.0 is set by _DelayLoadLevel.
            GUIGlobalEvent.Instance().RefreshLoadingSlider(Mathf.Min(0.01f, AssetBundleDownloader.Instance().getPackLoadPercent() / 100f), Int32.MinValue);
        }
        else
        {
            if (m_bLevelLoaded && m_bLoadingOvertime)
            {
                _AddLevelStarter();

                GameDirector.Instance().ChangeGameState(EGameState.Play, m_LevelConfig);
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("##Load Over time. ChangeGameState Play");
                }
            }
        }
    }

    /// <summary>
    /// Runs on the loading UI's end callback and preloads level and reactable resources before
    /// branching on level type. SelectRole switches straight away; City resets the starter flag so
    /// a new LevelStarter is always created; Newbie adds the starter and enters Play a frame later.
    /// Any other type reports completion to the server and waits for HandleOnPlayerSceneLoadedAck.
    /// </summary>
    private void loadEnd()
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("## loadEnd");
        }

        _ProcessLevel();
        _ProcessReactables();

        switch (m_LevelConfig.Type)
        {
            case ELevelType.SelectRole:
                {
                    GameDirector.Instance().ChangeGameState(EGameState.SelectRole, m_LevelConfig);
                }
                break;
            case ELevelType.City:
                {
                    // Clearing the flag first means _AddLevelStarter creates a starter even if one
                    // was already added during this load.
                    m_bLevelStarterAdded = false;
                    _AddLevelStarter();
                    GameDirector.Instance().ChangeGameState(EGameState.City, m_LevelConfig);
                }
                break;
            case ELevelType.Newbie:
                {
                    _AddLevelStarter();
                    GameDirector.Instance().StartCoroutine(_NewbieDelayEnterGameStatePlay());
                }
                break;
            default:
                {
                    // Guards against sending SendCopyLoadingComplete twice when the end callback
                    // fires more than once in one entry.
                    if (!m_bWaitLoadCompleteAck)
                    {
                        NetworkProxy.SendCopyLoadingComplete(false);
                        m_bWaitLoadCompleteAck = true;
                        if (Logger.ms_bEnabled)
                        {
                            Logger.Log("##LevelStarter, SendCopyLoadingComplete");
                        }
                    }
                }
                break;
        }
    }

    private System.Collections.IEnumerator _NewbieDelayEnterGameStatePlay()
    {
        // Waits one frame after loadEnd added the LevelStarter before switching to Play.
        yield return null;
        GameDirector.Instance().ChangeGameState(EGameState.Play, m_LevelConfig);
    }

    /// <summary>
    /// Loads the reactable prefab iCount times and pushes a separate tree copy each time, so the
    /// cache holds iCount roots under the prefab name; a load that is not a Reactable pushes
    /// nothing, and an iCount of 0 or less loads nothing.
    /// </summary>
    private void _PreloadReact(string strReact, Int32 iCount = 1)
    {
        for (Int32 i = 0; i < iCount; ++i)
        {
            Reactable react = PrefabCache.Instance().LoadPrefab(strReact, E_LOADASSET_TYPE.REACTABLES) as Reactable;
            if (react != null)
            {
                TSingleton<ReactableRootCache>.Instance(true, false).PushRoot(react.name, react.CopyOfTree());
            }
        }
    }

    private void _PreloadSkill(SkillPreloadResConfig cfg)
    {
        //Pre-load prefabs
        for (int i = 0; i < cfg.Prefabs.Count; i++)
        {
            // Skill prefabs are only loaded into PrefabCache as UNKNOW assets; the return value is
            // discarded.
            PrefabCache.Instance().LoadPrefab(cfg.Prefabs[i], E_LOADASSET_TYPE.UNKNOW);
        }
        //Pre-load reactables
        for (int i = 0; i < cfg.Reactables.Count; i++)
        {
            _PreloadReact(cfg.Reactables[i]);
        }
    }

    private void _PreloadLevel(LevelPreloadResConfig cfg)
    {
        // Each prefab key is loaded once whatever its value, while each reactable's value is a
        // copy count, so a value of 3 pushes three roots.
        foreach (var kvp in cfg.Prefabs)
        {
            PrefabCache.Instance().LoadPrefab(kvp.Key, E_LOADASSET_TYPE.UNKNOW);
        }
        foreach (var kvp in cfg.Reactable)
        {
            _PreloadReact(kvp.Key, kvp.Value);
        }
    }

    /// <summary>
    /// Runs in order: common prefabs, normal-attack resources for the player's job, equipped
    /// skills, the active pet, then level-specific resources. Skipped when there is no config or
    /// the level is City or None.
    /// </summary>
    private void _ProcessLevel()
    {
        //Don't need preload for city
        if (m_LevelConfig == null || m_LevelConfig.Type == ELevelType.City || m_LevelConfig.Type == ELevelType.None)
        {
            return;
        }

        //Pre-load common prefab
        List<string> prefabs = TSingleton<PreloadResConfigManager>.Instance(true, false).CommonPrefab;
        for (int i = 0; i < prefabs.Count; i++)
        {
            PrefabCache.Instance().LoadPrefab(prefabs[i], E_LOADASSET_TYPE.UNKNOW);
        }

        E_JOB_TYPE job = (E_JOB_TYPE)MyPlayerInfo.Instance().JobType;

        //Pre-load normal attack prefabs and reactables
        foreach (var kvp in TSingleton<PreloadResConfigManager>.Instance(true, false).SkillRes)
        {
            // Only normal-attack entries whose job matches the player's job are preloaded here;
            // other skills are preloaded below only if equipped.
            if (kvp.Value.NormalAttack && kvp.Value.Job == job)
            {
                _PreloadSkill(kvp.Value);
            }
        }

        //Only preload equiped skills.
        uint[] equipedSkills = SkillManager.Instance().EquipedSkills;
        for (int i = 0; i < equipedSkills.Length; i++)
        {
            SkillPreloadResConfig cfg = TSingleton<PreloadResConfigManager>.Instance(true, false).GetSkillRes((int)equipedSkills[i]);
            // Equipped skill IDs without a preload config are skipped.
            if (cfg != null)
            {
                _PreloadSkill(cfg);
            }
        }

        //Prepare pet
        PetOneData petdata = PetManager.Instance().ActivePet;
        // A null active pet is accepted; _PreloadPet does nothing for it.
        _PreloadPet(petdata);

        //Pre-load level resource
        var levelres = TSingleton<PreloadResConfigManager>.Instance(true, false).GetLevelRes(m_LevelConfig.ID);
        if (levelres != null)
        {
            _PreloadLevel(levelres);
        }
    }

    /// <summary>
    /// Preloads the pet's actor prefab and AI, then each skill's reactable and, when named, its hit
    /// VFX. A pet without cfg still gets its skills preloaded; a non-null pet needs a non-null
    /// skillCfgList, since its Length is read directly.
    /// </summary>
    private void _PreloadPet(PetOneData pet)
    {
        if (pet != null)
        {
            if (pet.cfg != null)
            {
                //Init Actor avatar
                ActorConfig actorConfig = ActorConfigManager.Instance().GetActorConfig(pet.cfg.actorCfgId);
                if (actorConfig != null)
                {
                    PrefabCache.Instance().LoadPrefab(actorConfig.Prefab, E_LOADASSET_TYPE.UNKNOW);
                    _PreloadReact(actorConfig.ReactableAI);
                }
            }

            //Init skill reactable and vfx
            for (int i = 0; i < pet.skillCfgList.Length; i++)
            {
                ReactSkillConfig cfg = pet.skillCfgList[i];
                if (cfg != null)
                {
                    _PreloadReact(cfg.Reactable);
                    if (!string.IsNullOrEmpty(cfg.HitVFX))
                    {
                        PrefabCache.Instance().LoadPrefab(cfg.HitVFX, E_LOADASSET_TYPE.UNKNOW);
                    }
                }
            }
        }
    }

    //切地图资源下载完毕
    private void _AssetsExtracted(object param)
    {
        // Completion callback of extractLevelAssets.
        if (Logger.ms_bEnabled)
        {
            Logger.Log("## _AssetsExtracted.");
        }

        // Clearing this stops the progress display in Update and enables its overtime check.
        m_isExtracting = false;

        // Stays false until _DelayLoadLevel confirms the scene, so an ack arriving meanwhile sets
        // the overtime flag instead of entering Play.
        m_bLevelLoaded = false;

        // Runs on GameDirector, so StopAllCoroutines in OnExit cancels a load still in progress.
        GameDirector.Instance().StartCoroutine(_DelayLoadLevel(m_LevelConfig.Scene));
    }

    private System.Collections.IEnumerator _DelayLoadLevel(string strLevel)
    {
        // Two frames pass before the scene load and four after it before the result is checked.
        yield return new WaitForEndOfFrame();

        yield return new WaitForEndOfFrame();

        try
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("## Before LoadLevel.");
            }
            Application.LoadLevel(strLevel);
            if (Logger.ms_bEnabled)
            {
                Logger.Log("## After LoadLevel.");
            }
        }
        catch (System.Exception ex)
        {
            // An exception from LoadLevel is logged and not rethrown; the scene-name check below
            // then decides success.
            Logger.LogError(ex.ToString());
        }
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        // Still being in "Empty" after the waits counts as failure; m_bLevelLoaded stays false, so
        // neither the ack handler nor Update enters Play.
        if (Application.loadedLevelName == "Empty")
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("## _LevelLoadFailed.");
            }
            _LevelLoadFailed();
            yield break;
        }
        m_bLevelLoaded = true;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("## _LevelLoaded.");
        }

        // The slider is filled to 1 only after a confirmed load.
        GUIGlobalEvent.Instance().RefreshLoadingSlider(1.0f, Int32.MinValue, true);
    }

    private void _LevelLoadFailed()
    {
        // Shows op message 1000018, hands the scene bundle to checkAndRemoveBrokenFile when the
        // scene is bundled, and makes the message box's OK restart the game.
        Helper.showOpMsg(1000018);
        var f_SceneAssetBundleName = BundleScenesConfigManager.Instance().checkInBundle(m_LevelConfig.Scene);
        if (f_SceneAssetBundleName != null)
        {
            AssetBundleHelper.checkAndRemoveBrokenFile(f_SceneAssetBundleName);
        }
        ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = _Restart;
    }

    private void _Restart()
    {
        GameDirector.Instance().Restart();
    }

    //用于模拟下载
    private System.Collections.IEnumerator _SimDelay(float fDelay)
    {
        // After fDelay seconds this marks extraction done, loads the level's listed preload
        // prefabs with a warning for each that is not found, then loads the scene and sets
        // m_bLevelLoaded right after the LoadLevel call, without the frame waits or the "Empty"
        // check of _DelayLoadLevel.
        yield return new WaitForSeconds(fDelay);

        m_isExtracting = false;

        if (m_LevelConfig.ProloadPrefabs != null)
        {
            UnityEngine.Object obj = null;
            for (int i = 0; i < m_LevelConfig.ProloadPrefabs.Length; ++i)
            {
                obj = PrefabCache.Instance().LoadPrefab(m_LevelConfig.ProloadPrefabs[i], E_LOADASSET_TYPE.UNKNOW);
                if (obj == null)
                {
                    if (Logger.ms_bEnabled)
                    {
                        Logger.LogWarning("Failed to find preload prefab: " + m_LevelConfig.ProloadPrefabs[i]);
                    }
                }
            }
        }

        m_bLevelLoaded = false;
        Application.LoadLevel(m_LevelConfig.Scene);
        m_bLevelLoaded = true;
    }

    /// <summary>
    /// Update, loadEnd and the ack handler can all call this; the flag, reset in OnEnter, keeps a
    /// second call in the same load from creating another LevelStarter. Init runs right after the
    /// component is added.
    /// </summary>
    private void _AddLevelStarter()
    {
        if (m_bLevelStarterAdded)
        {
            return;
        }
        GameObject go = new GameObject();
        go.name = "LevelStarter";
        LevelStarter levelStarter = go.AddComponent<LevelStarter>();
        levelStarter.Init();

        if (Logger.ms_bEnabled)
        {
            Logger.Log("Add LevelStarter Component.");
        }

        m_bLevelStarterAdded = true;
    }

    /// <summary>
    /// Server ack that the player's scene is ready. City levels are left to loadEnd, and a missing
    /// config ends the call. With the scene loaded it enters Play now; otherwise it sets
    /// m_bLoadingOvertime so Update enters Play once _DelayLoadLevel finishes.
    /// </summary>
    private void HandleOnPlayerSceneLoadedAck()
    {
        if (m_LevelConfig == null || m_LevelConfig.Type == ELevelType.City)
        {
            return;
        }

        if (m_bLevelLoaded)
        {
            _AddLevelStarter();

            if (Logger.ms_bEnabled)
            {
                Logger.Log("##ChangeGameState Play");
            }

            GameDirector.Instance().ChangeGameState(EGameState.Play, m_LevelConfig);
        }
        else
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("##Load Over time.");
            }

            m_bLoadingOvertime = true;
        }
    }

    /// <summary>
    /// Reverses OnEnter: cancels the pending switch and its cooldown check, removes every handler
    /// and the loadEnd callback, drops the config and resets the flags. m_bLevelLoaded and
    /// m_bLevelStarterAdded are left for OnEnter to reset.
    /// </summary>
    public override void OnExit()
    {
        m_isNeedSwitchLevel = false;
        TimeCoolDown.cancelCheckTimeSpan(TimeCoolDown.ETimeSpanCheckType.SWITCH_LEVEL);

        GlobalEvent.Instance().OnPlayerSceneLoadedAck -= HandleOnPlayerSceneLoadedAck;

        GamePlayEvent.Instance().OnPlayerAppear -= HandleOnPlayerAppear;
        GamePlayEvent.Instance().OnPlayerDisappear -= HandleOnPlayerDisappear;
        GamePlayEvent.Instance().OnSyncSpawnMonster -= HandleOnSyncSpawnMonster;

        //切换地图监听
        GlobalEvent.Instance().OnSwitchLevel -= HandleOnSwitchLevel;

        ComponentSingleton<LoadingUI>.Ins.RemoveEndCallbackEvent(loadEnd);
        m_LevelConfig = null;

        m_isExtracting = false;
        m_bWaitLoadCompleteAck = false;
        m_bLoadingOvertime = false;

        // Stops every coroutine on GameDirector, not only this state's, including _DelayLoadLevel
        // and the newbie delay.
        GameDirector.Instance().StopAllCoroutines();

        // Item queues are cleared and skipping is turned off, then the menu root is rebuilt,
        // downloads are cancelled and timeScale reset to 1.
        ComponentSingleton<GetItemUI>.Ins.ClearAllQueues();
		ComponentSingleton<GetItemUI>.Ins.IsSkipQueue=false;

        MenuPlatform.Ins.ReCreateEasyRoot();
        AssetBundleHelper.cancelDownload();
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Set by OnEnter and cleared by OnExit; read by every asset-gathering helper and by loadEnd.
    /// </summary>
    private LevelConfig m_LevelConfig;

    /// <summary>
    /// True from OnEnter until _AssetsExtracted or _SimDelay clears it; selects which branch Update
    /// runs.
    /// </summary>
    private Boolean m_isExtracting;
    /// <summary>
    /// Set only after the scene is confirmed loaded; paired with m_bLoadingOvertime to decide when
    /// to enter Play.
    /// </summary>
    private Boolean m_bLevelLoaded;
    /// <summary>
    /// Ensures one SendCopyLoadingComplete per entry.
    /// </summary>
    private Boolean m_bWaitLoadCompleteAck;
    /// <summary>
    /// Set when the server ack arrives before the scene has loaded.
    /// </summary>
    private Boolean m_bLoadingOvertime;

    /// <summary>
    /// A pending level switch that Update issues once the SWITCH_LEVEL cooldown check passes;
    /// cleared in OnExit.
    /// </summary>
    private Boolean m_isNeedSwitchLevel;
    private Int32 m_switchLevelID;
    private Boolean m_isDown;

    /// <summary>
    /// Guard for _AddLevelStarter, reset in OnEnter and by the City branch of loadEnd.
    /// </summary>
    private Boolean m_bLevelStarterAdded;
}
