/*
 * Runs the castle fight, in which one player is the guard and controls a monster, while the others
 * attack it and a boss-type crystal whose HP only mirrors server data. Which side the local player
 * is on is decided in OnEnter from the castle info, and that choice selects spawning, team numbers
 * and HUD colours throughout. Players who appear before the castle info arrives are queued and
 * spawned when the castle data update comes, and that update also syncs the crystal's HP. The
 * guard's monster takes the guard player's ID, so player lookups, despawns and death handling also
 * check monsters. The fight-end notice pauses every actor, stops the level and shows the result
 * once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GamePolicyGoldenCastle : GamePolicyBase
{

    /// <summary>
    /// True when the local player is the guard and plays as the monster.
    /// </summary>
    private bool m_bImMonster = false;
    /// <summary>
    /// Player appear notices held back while the castle info is missing. They are replayed in
    /// OnRefreshCastleDate.
    /// </summary>
    List<PLAYERAPPEARINFO> m_remotePlayers = new List<PLAYERAPPEARINFO>();
    /// <summary>
    /// ID of the boss-type monster whose HP shows the crystal. It is 0 until that monster
    /// initialises.
    /// </summary>
    uint GoldenHallMonsterID;
    public GamePolicyGoldenCastle(LevelConfig cfg)
        : base(cfg)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        GamePlayEvent.Instance().OnMonsterInited += GamePolicyGoldenCastle_OnMonsterInited;
        GlobalEvent.Instance().OnGoldenHallFightEnd += GoldenHallFightEnd;
        GUIGlobalEvent.Instance().OnGlobalCastleDateUpdate += OnRefreshCastleDate;
        GamePlayEvent.Instance().OnWorldBossIssueSkill += GamePolicyGoldenCastle_OnWorldBossIssueSkill;
        GUIGlobalEvent.Instance().ShowMissionHUD(null, null);

        if (GameInfo.Instance().GoldenHallInfo != null)
        {
            // The local player is the guard when the castle info's guard ID equals the local
            // player's ID. Without the info, the local player is an attacker.
            m_bImMonster = GameInfo.Instance().GoldenHallInfo.guardPlayerID == MyPlayerInfo.Instance().ID;
        }
        else
        {
            Logger.LogError("GCGoldenHallInfo not received!!");
        }
        // Drops any notices queued in an earlier visit.
        m_remotePlayers.Clear();
    }

    void GamePolicyGoldenCastle_OnWorldBossIssueSkill(uint uiActorID, uint uiSkillSlot)
    {
        // The server names the actor and the slot. The slot is used as the skill ID for the skill
        // state.
        Actor actor = ActorManager.Instance().FindActor(uiActorID);
        if (!actor) return;

        UseSkillParam skillParam = new UseSkillParam(-1, null, 0, true);
        skillParam.iSkillID = (int)uiSkillSlot;
        actor.ChangeState(EActorState.Skill, skillParam);
    }

    protected override void _ShowMainUI()
    {
        ComponentSingleton<MainBattleUI>.Ins.Show();
        ComponentSingleton<MainBattleUI>.Ins.SetCityOrBattle(MainBattleUI.E_MainUIType.GoldenCastle);
        ComponentSingleton<BattleHUDUI>.Ins.Show();
        if (MyPlayerInfo.Instance().Level > 5)
        {
            GUIGlobalEvent.Instance().SetAutoBtnState(true, GameInfo.Instance().AutoFightType);
        }
        GUIGlobalEvent.Instance().ActiveLevelStarCounter(false);
        // The one-on-one timer is shown only when the level has a time limit.
        if (GameInfo.Instance().LevelTimeLimit != 0f)
        {
            GUIGlobalEvent.Instance().SetOneVOneTimer((int)GameInfo.Instance().LevelTimeLimit);
        }
        // Seconds until the current castle state ends, minus one. This reads the castle info
        // without checking it for null.
        uint uiLeftSec = Helper.EndTimeToTimeSpanSeconds(GameInfo.Instance().GoldenHallInfo.goldenHallInfo.stateEndTime) - 1;
        GUIGlobalEvent.Instance().ShowLevelTimer(uiLeftSec, ELevelType.Unknow);
    }

    public override void SpawnLoalPlayer()
    {
        if (m_bImMonster)
        {
            // The guard's monster takes the local player's ID, so the player info panels would
            // show the monster. The exp display and HP button are hidden for that reason.
            Monster m = SpawnGuardMonster(MyPlayerInfo.Instance());    
            //由于怪物挂在本地玩家ID上 显示的玩家信息是怪物的信息 所以暂时屏蔽掉
            GUIGlobalEvent.Instance().ShowExpUI(false);
            GUIGlobalEvent.Instance().ActiveHPButton(false);
            GUIGlobalEvent.Instance().ShowGoldenGuardMonsterName(m);
        }
        else
        {
            // Random.Range with int bounds returns 0 to 5, so the level needs at least six entry
            // points and yaws.
            int randomSpot = UnityEngine.Random.Range(0, 6);
            ActorHelper.CreateLocalPlayer(MyPlayerInfo.Instance().ID,
                                          m_LevelConfig.Entry[randomSpot],
                                          Quaternion.AngleAxis(m_LevelConfig.EntryYaw[randomSpot], Vector3.up));
        }
    }

    /// <summary>
    /// Fills the battle UI's skill buttons and the monster's skill slots from its config. The
    /// config slots are walked until a 0 ID or an unknown skill.
    /// </summary>
    protected void _RegisterMonsterSkillsToUI(Monster m)
    {
     

        uint attack_skill_id = 0;
        List<uint> skillIDList = new List<uint>();
        uint ex_skill_id = 0;
        if (m.ActorCfg.SkillSlots == null)
        {
            Logger.LogError("怪物:" + m.ID + " 没有技能配置!");
            return;
        }
        for (int i = 0; i < m.ActorCfg.SkillSlots.Length; ++i)
        {
            uint skillID = m.ActorCfg.SkillSlots[i];
            if (skillID == 0)
                break;
            ReactSkillConfig skillConfig = SkillConfigManager.Instance().GetSkillConfig(skillID);
            if (skillConfig == null)
            {
                break;
            }

            if (skillConfig.IsNormalAttack) //不在背包，装备在装备槽的几种技能
            {
                // Only the first normal attack and the first burst skill are used. All other
                // skills go to the secondary list in config order.
                if (attack_skill_id == 0)
                    attack_skill_id = skillID;
            }
            else if (skillConfig.IsBurstSkill)//爆发技能
            {
                if (ex_skill_id == 0)
                    ex_skill_id = skillID;
            }
            else //次要技能
            {
                skillIDList.Add(skillID);
            }
        }

        //攻击技能
        if (attack_skill_id != 0)
        {
            // Example: config slots 101 (attack), 205, 310 (burst), 206, 0 give Attack 101,
            // Skill_1 205, Skill_2 206 and EX 310.
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.Attack, (int)attack_skill_id, _GetSkillCD(attack_skill_id));
        }

        //爆发技能
        if (ex_skill_id != 0)
        {
            // The burst skill is also set as the custom skill, which OnExit resets to 0. Its
            // button gets a cooldown of 0.
            EquipTempleManager.Instance().CustomSkill = ex_skill_id;
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.EX, (int)ex_skill_id, 0);
        }

        //次要技能
        if (skillIDList.Count > 0 && skillIDList[0] != 0)
        {
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.Skill_1, (int)skillIDList[0], _GetSkillCD(skillIDList[0]));
            m.ActorData.SkillSlots[(int)(MainBattleUI.E_SkillSlotID.Skill_1)] = skillIDList[0];
        }
        if (skillIDList.Count > 1 && skillIDList[1] != 0)
        {
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.Skill_2, (int)skillIDList[1], _GetSkillCD(skillIDList[1]));
            m.ActorData.SkillSlots[(int)(MainBattleUI.E_SkillSlotID.Skill_2)] = skillIDList[1];
        }
        if (skillIDList.Count > 2 && skillIDList[2] != 0)
        {
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.Skill_3, (int)skillIDList[2], _GetSkillCD(skillIDList[2]));
            m.ActorData.SkillSlots[(int)(MainBattleUI.E_SkillSlotID.Skill_3)] = skillIDList[2];
        }

        // The attack and EX slots are always written, with 0 when none was found.
        m.ActorData.SkillSlots[(int)(MainBattleUI.E_SkillSlotID.Attack)] = attack_skill_id;
        m.ActorData.SkillSlots[(int)(MainBattleUI.E_SkillSlotID.EX)] = ex_skill_id;

    }

    public override void SpawnRemotePlayers()
    {
        // The guard sees the other players the base way. Attackers spawn everyone here, including
        // the guard as a monster.
        if (m_bImMonster)
        {
            base.SpawnRemotePlayers();
        }
        else
        {
            if (GameInfo.Instance().GoldenHallInfo == null)
            {
                // Without the castle info, the guard cannot be told apart, so nothing spawns and
                // the castle data update below is skipped.
                return;
            }
            foreach (PlayerInfo info in PlayerInfoManager.Instance().Dict.Values)
            {
                if (info.ID != GameInfo.Instance().GoldenHallInfo.guardPlayerID)
                {
                    if (info.IsLeaved)
                    {
                        if (Logger.ms_bEnabled)
                            Logger.Log("Player is leave:" + info.ID);
                        continue;
                    }
                    if (Logger.ms_bEnabled)
                        Logger.Log("Spawn remote player:" + info.ID);
                    int randomSpot = UnityEngine.Random.Range(0, 6);
                    // Robot players get AI-driven actors and real players get network-driven ones,
                    // each at a random entry point.
                    ActorHelper.CreateRemotePlayer(info.ID, m_LevelConfig.Entry[randomSpot], Quaternion.identity, info.IsRobot?"AIRemotePlayer":"RemotePlayer");
                }
                else
                {
                    SpawnGuardMonster(info);
                }
            }
        }
        // Goes through GUIGlobalEvent, the object this policy listens to for OnRefreshCastleDate.
        GUIGlobalEvent.Instance().GlobalCastleDateUpdate();
    }

    void OnRefreshCastleDate()
    {
        // Spawns the players queued while the castle info was missing, then empties the queue so
        // none spawns twice.
        for (int i = 0; i < m_remotePlayers.Count; i++)
        {
            PlayerAppear(m_remotePlayers[i].info, m_remotePlayers[i].petData, m_remotePlayers[i].uiPetInstID);
        }
        m_remotePlayers.Clear();

        //更新金銮殿血量
        UpDateCastleCrystalHp();
    }

    void UpDateCastleCrystalHp()
    {
        // The ID is unsigned, so this only catches 0, meaning the crystal has not initialised yet.
        if (GoldenHallMonsterID <= 0)
        {
            return;
        }
        Monster monster = ActorManager.Instance().GetMonster(GoldenHallMonsterID);
        if (monster != null)
        {
            int HpCount = 0;
            if (monster.IsAlive)
            {
                int befroeChanged = monster.ActorData.HP;
                // Copies the crystal HP from the castle info. For example, 5000 to 4200 moves the
                // bar and shows an 800 hint.
                monster.ActorData.HP = (int)GameInfo.Instance().GoldenHallInfo.goldenHallInfo.crystalHP;
                HpCount = monster.ActorData.HP - befroeChanged;
                if (HpCount != 0)
                {
                    GUIGlobalEvent.Instance().RefreshBattleHPslider(monster.HeadTransform, monster.ActorData.HP, monster.ActorData.MaxHP);
                    // Only attackers see the damage number over the crystal.
                    if (!m_bImMonster)
                    {
                        GUIGlobalEvent.Instance().ShowHUDHint(monster.HeadTransform, Mathf.Abs(HpCount).ToString(), EHintType.Normal);
                    }
                }
            }
        }
    }

    public void PlayerAppear(RemotePlayerInfo info, PetData petData, uint uiPetInstID)
    {
        // Registers the player and spawns either a remote actor or, for the guard, the guard
        // monster. This needs the castle info to be present.
        PlayerInfo playerInfo = PlayerInfoManager.Instance().AddRemotePlayerInfo(info, 1f, petData);
        if (playerInfo == null)
        {
            return;
        }
        //换装Part
        playerInfo.RoleArtifactId = info.artifactData.artifactID;
        playerInfo.RoleArtifactRank = info.artifactData.artifactRank;
        playerInfo.PetInstID = uiPetInstID;
        if (playerInfo.ID != GameInfo.Instance().GoldenHallInfo.guardPlayerID)
        {
            if (playerInfo.IsLeaved)
            {
                if (Logger.ms_bEnabled)
                    Logger.Log("Player is leave:" + playerInfo.ID);
                return;
            }
            if (Logger.ms_bEnabled)
                Logger.Log("Spawn remote player:" + playerInfo.ID);
            // Unlike the spawn pass, players who join later always enter at the first entry point.
            ActorHelper.CreateRemotePlayer(playerInfo.ID, m_LevelConfig.Entry[0], Quaternion.identity, playerInfo.IsRobot?"AIRemotePlayer":"RemotePlayer");
        }
        else
        {
            SpawnGuardMonster(playerInfo);
        }
    }

    public override PlayerInfo HandleOnPlayerAppear(RemotePlayerInfo info, PetData petData, uint uiPetInstID)
    {
        if (m_bImMonster)
        {
            // The guard handles appearances the base way. Attackers either spawn now or queue
            // until the castle info arrives, and both paths return null.
            return base.HandleOnPlayerAppear(info, petData, uiPetInstID);
        }
        if (GameInfo.Instance().GoldenHallInfo != null)
        {
            PlayerAppear(info, petData, uiPetInstID);
        }
        else
        {
            PLAYERAPPEARINFO a;
            a = new PLAYERAPPEARINFO();
            a.info = info;
            a.petData = petData;
            a.uiPetInstID = uiPetInstID;
            m_remotePlayers.Add(a);
        }
        return null;
    }

    public override void HandleOnPlayerDisappear(uint uiPlayerID, bool bServer)
    {
        base.HandleOnPlayerDisappear(uiPlayerID, bServer); 
        // The guard's monster uses the guard player's ID, so a disappearing guard also removes the
        // monster.
        Monster m = ActorManager.Instance().GetMonster(uiPlayerID);
        if (m)
        {
            ActorManager.Instance().RemoveMonster(uiPlayerID);
        }
    }

    public override void OnRemotePlayerCreated(Actor actor, int iTeamID)
    {
        // The passed team is ignored. Remote players are team 2 when the local player is the
        // guard, and team 1 otherwise. This matches OnPlayerInited, where the local side is always
        // team 1.
        if (m_bImMonster)
        {
            base.OnRemotePlayerCreated(actor, 2);
        }
        else
        {
            base.OnRemotePlayerCreated(actor, 1);
        }
    }

    private Monster SpawnGuardMonster(PlayerInfo info)
    {
        // One monster per player ID: if one already exists, null is returned and nothing is
        // created.
        if (ActorManager.Instance().GetMonster(info.ID) != null)
        {
            return null;
        }

        MonsterConfig monsterConfig = MonsterConfigManager.Instance().GetMonsterConfigFromCSV((int)GameInfo.Instance().GoldenHallInfo.guardCtrlMonsterTypeID);
        if (monsterConfig == null)
        {
            Logger.LogError("无法找到守卫者 monster ID:" + GameInfo.Instance().GoldenHallInfo.guardCtrlMonsterTypeID);
            return null;
        }

        ActorConfig actConfig = ActorConfigManager.Instance().GetActorConfig(monsterConfig.ActorCfgID);
        UnityEngine.Object prefab = null;
        // Only the last path segment names the cached prefab: "a/b/Guard" loads "Guard".
        string[] prefabNameSplit = actConfig.Prefab.Split(new string[]{"/"}, StringSplitOptions.None);
        string prefabName = prefabNameSplit[prefabNameSplit.Length - 1];
        prefab = PrefabCache.Instance().LoadPrefab(prefabName, E_LOADASSET_TYPE.UNKNOW);

        if (prefab == null)
        {
            Logger.LogError("Failed to find monster prefab:" + actConfig.Prefab);
        }

        GameObject go = null; 
        try
        {
            go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        }
        catch (Exception ex)
        {
            Logger.LogError(ex.ToString());
        }
        // If the cached prefab fails to instantiate or yields nothing, the prefab is loaded again
        // through the asset bundle as a monster asset.
        if (null == go)
        {
            string pname = AssetBundleHelper.getMonsterPrefabRawName(actConfig.Prefab);
            Logger.LogError("Policy GoldenCastle SpawnGuardMonster 5.0 pname:" + pname);
            prefab = AssetBundleHelper.getAsset(pname, E_LOADASSET_TYPE.MONSTER, null);
            Logger.LogError("Policy GoldenCastle SpawnGuardMonster 5.01 prefab:" + prefab);
            go = UnityEngine.Object.Instantiate(prefab) as GameObject;
            Logger.LogError("Policy GoldenCastle SpawnGuardMonster 5.1 go:" + go);
        }
        go.layer = 10;

        Monster m = null;
        // The guard's own client drives the monster locally. Everyone else gets a remote copy.
        if (m_bImMonster)
        {
            m = go.AddComponent<LocalMonster>();
        }
        else
        {
            m = go.AddComponent<RemoteMonster>();
        }

        m.MonsterCfg = monsterConfig;
        m.ActorCfg = actConfig;
        m.ID = info.ID;
        m.ActorData.TeamID = 0;
        m.InitPosition = m_LevelConfig.Entry[0];
        m.Region = 0;
        m.Mark = 0;
        // HP starts from the guard player's info, not from the monster config.
        m.InitCurrHP = (int)info.CurrHP;
        m.InitMaxHP = (int)info.MaxHP;
        m.Special = false;
        NavMeshAgent agent = m.GetComponent<NavMeshAgent>();
        // The agent is turned off while the transform is set, so it does not fight the move to the
        // entry point.
        agent.enabled = false;
        m.transform.position = m_LevelConfig.Entry[0];
        m.transform.localRotation = Quaternion.AngleAxis(m_LevelConfig.EntryYaw[0], Vector3.up);
        agent.enabled = true;

        ActorManager.Instance().AddMonster(m);

        return m;
    }

    public override void OnPlayerInited(Actor actor)
    {
        base.OnPlayerInited(actor);
        // Team numbers put the local side in team 1: players are team 2 for the guard and team 1
        // for attackers. Attackers also start with full rage (100).
        if (m_bImMonster)
        {
            actor.ActorData.TeamID = 2;  //Monster = team2
        }
        else
        {
            actor.ActorData.TeamID = 1;  //Player = team1
            actor.ActorData.Rage = 100;
            if (actor.PlayerType == EPlayerType.Local)
            {
                if (GameInfo.Instance().AutoFightType != AutoFightType.None)
                {
                    (actor as LocalPlayer).SwitchCtrlType(ELocalCtrlType.Hybrid);
                }
            }
        }
        if (actor.PlayerType == EPlayerType.Local)
        {
            // Sets the LocalSpawned flag on the level blackboard once, when the first local actor
            // initialises.
            if (!_Level.Instance().BlackBoard.HaveBoolValue("LocalSpawned"))
                _Level.Instance().AddBoolValue("LocalSpawned", true);
        }
        if (actor.PlayerType == EPlayerType.Local)
        {
            if (ComponentSingleton<LoadingUI>.Ins.IsShowAndActive())
            {
                ComponentSingleton<LoadingUI>.Ins.Hide(true);
            }
        }
    }

    void GamePolicyGoldenCastle_OnMonsterInited(Monster m)
    {
        //由于新奥城boss只用来显示血条没有任何逻辑
        if (m.MonsterType == EMonsterType.Boss)
        {
            GoldenHallMonsterID = m.ID;
            m.ActorData.MaxHP = (int)GameInfo.Instance().GoldenHallInfo.goldenHallInfo.crystalHPMax;
            m.ActorData.HP = (int)GameInfo.Instance().GoldenHallInfo.goldenHallInfo.crystalHP;
        }
        // A monster that starts at 0 HP goes straight to the dead state.
        if (m.ActorData.HP == 0)
        {
            m.ChangeState(EActorState.Die);
        }

        // On the guard's client, monsters are team 1 and shown as friends. Only the guard's own
        // local monster gets hybrid control, the skill buttons and the loading screen hidden.
        if (m_bImMonster)
        {
            //怪物要挂在本地玩家上面
            m.ActorData.TeamID = 1;
            if (m.PlayerType == EPlayerType.Local)
            {
                if (GameInfo.Instance().AutoFightType != AutoFightType.None)
                {
                    (m as LocalMonster).SwitchCtrlType(ELocalCtrlType.Hybrid);
                }
                _RegisterMonsterSkillsToUI(m);
            
                if (ComponentSingleton<LoadingUI>.Ins.IsShowAndActive())
                {
                    ComponentSingleton<LoadingUI>.Ins.Hide(true);
                }
            
            }
            GUIGlobalEvent.Instance().AddBattleHUD(Camera.main, m.HeadTransform, m.ID, BattleHUDUI.E_HUDColor_Type.Friend, BattleHUDUI.E_HUDFrame_Type.Moster, m.MonsterCfg.Name);
            GUIGlobalEvent.Instance().RefreshBattleHPslider(m.HeadTransform, m.ActorData.HP, m.ActorData.MaxHP);
        }
        else
        {
            // On attackers' clients, every monster is an enemy: team 2, with an indicator and an
            // enemy-coloured HUD.
            m.ActorData.TeamID = 2;
            ComponentSingleton<BattleHUDUI>.Ins.ShowEnemyIndicator(Camera.main, m.ID, m.Transform);
            GUIGlobalEvent.Instance().AddBattleHUD(Camera.main, m.HeadTransform, m.ID, BattleHUDUI.E_HUDColor_Type.Enemy, BattleHUDUI.E_HUDFrame_Type.Moster, m.MonsterCfg.Name);
            GUIGlobalEvent.Instance().RefreshBattleHPslider(m.HeadTransform, m.ActorData.HP, m.ActorData.MaxHP);
        }
    }

    //无双乱斗模式下电脑玩家可能很快退出 这里需要这个方法纠正
    public override void OnPetInited(Actor actor)
    {
        base.OnPetInited(actor);
        Pet pet = actor as Pet;
        // A pet whose master is already gone is removed with it.
        if (pet.Master == null)
        {
            ActorManager.Instance().RemovePet(pet.ID, true);
        }
    }

    public override void OnExit()
    {
        // Resets the custom skill set during skill registration and drops the castle info, so the
        // next visit waits for fresh info.
        EquipTempleManager.Instance().CustomSkill = 0;
        GameInfo.Instance().GoldenHallInfo = null;
        base.OnExit();
        GamePlayEvent.Instance().OnMonsterInited -= GamePolicyGoldenCastle_OnMonsterInited;
        GlobalEvent.Instance().OnGoldenHallFightEnd -= GoldenHallFightEnd;
        GameInfo.Instance().GoldenHallInfo = null;
        GUIGlobalEvent.Instance().OnGlobalCastleDateUpdate -= OnRefreshCastleDate;
        GamePlayEvent.Instance().OnWorldBossIssueSkill -= GamePolicyGoldenCastle_OnWorldBossIssueSkill;
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnLocalPlayerCreated(Actor actor, int iTeamID = -1)
    {
        base.OnLocalPlayerCreated(actor, iTeamID);
        _UseNoSkillAutoFightAI(actor);
    }

    public override void OnActorDead(Actor actor)
    {
        // Only the death of the guard's own local monster runs the base death handling. Every
        // other death is ignored here.
        if(actor.ActorType == EActorType.Monster && actor.PlayerType ==EPlayerType.Local)
        {
            base.OnActorDead(actor);
        }
    }
    void GoldenHallFightEnd(GCGoldenHallFightEnd info)
    {
        // Input is paused on every actor before the check below, so repeated end notices still
        // pause everyone.
        foreach (Actor actor in ActorManager.Instance().Actors)
        {
            if (actor != null)
            {
                actor.SetInputPaused(true, false);
            }
        }

        _Level.Instance().StopReactor();

        // The result screen is filled only once, from the first end notice.
        if (ComponentSingleton<GoldenCastleResultUI>.Ins.IsShow)
        {
            return;
        }

        ComponentSingleton<GoldenCastleResultUI>.Ins.Show();
        GUIGlobalEvent.Instance().GlobalCastleshowResult(info.isGuardSucceed, info.guardUnionName, info.guardUnionID);

    }
}
