/*
 * Runs the shared rules for one level, whether a battle or a city scene. OnEnter subscribes
 * handlers to gameplay, GUI and global events, and OnExit removes those same handlers, so every
 * OnEnter must be matched by one OnExit. In between, the spawn methods create the local player,
 * remote players, pets and monsters; the created and inited callbacks then fill in actor data,
 * skill buttons, buffs, wings, guardians, billboards and HUD entries. The blood bottle runs as a
 * loop of network requests and replies: ask for the price, heal locally on click while caching the
 * amounts in fields, undo the heal if the server refuses, then ask for the price again. Death
 * sync, rebirth handling and the server's monster list keep client actors matched to server
 * messages, and subclasses override the virtual hooks for each level type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base policy for a level. Several methods test `this is GamePolicyCity`, `GamePolicyCrystalLand`
/// or `GamePolicySacredRuins` to decide whether to add name billboards, so a subclass changes that
/// behaviour through its type alone.
/// </summary>
public class GamePolicyBase
{
    #region Member
    /// <summary>
    /// Level configuration passed to the constructor. Entry and EntryYaw are indexed by an entry
    /// number to choose spawn positions and facing. Update checks this field for null, but the
    /// spawn methods use it directly.
    /// </summary>
    protected LevelConfig m_LevelConfig = null;
    protected bool m_bMonsterSpawned = false;
    /// <summary>
    /// Seconds of unscaled time since OnEnter reset it. Unscaled time keeps counting at full speed
    /// while Time.timeScale is lowered to 0.33 after the local player dies.
    /// </summary>
    protected float m_fPolicyElapsed;
    /// <summary>
    /// Number of Update calls since OnEnter.
    /// </summary>
    protected int m_iUpdateCount;

    /// <summary>
    /// Player actors that have reached OnPlayerInited, keyed by actor ID. A duplicate ID is
    /// ignored, and OnEnter clears the whole map.
    /// </summary>
    protected Dictionary<UInt32, Actor> initplayerlist = new Dictionary<uint, Actor>();


    // 血瓶价格
    protected uint m_uiBloodBottlePrice;
    // 使用前HP
    protected int m_iHPBeforeUseBottle;
    // 使用前MP
    protected int m_iMPBeforeUseBottle;

    /// <summary>
    /// HP and MP actually added by the last bottle click, after the percentage cap.
    /// HandleOnUseBloodBottleRes subtracts exactly these amounts when the server rejects the
    /// bottle, which undoes the local heal.
    /// </summary>
    protected int m_iHPBeforeUseBottleAdd;
    protected int m_iMPBeforeUseBottleAdd;
    #endregion

    #region Function

    /// <summary>
    /// Only stores the config. No event subscriptions exist until OnEnter runs.
    /// </summary>
    public GamePolicyBase(LevelConfig cfg)
    {
        m_LevelConfig = cfg;
    }

    public virtual void OnEnter()
    {

        // Each += here has a matching -= in OnExit. Calling OnEnter twice without OnExit would add
        // each handler twice, and C# multicast delegates would then call it twice per event.
        GamePlayEvent.Instance().OnPlayerInited += OnPlayerInited;
        GamePlayEvent.Instance().OnPetInited += OnPetInited;
        GamePlayEvent.Instance().OnUseBloodConditionRes += HandleOnUseBloodConditionRes;
        GamePlayEvent.Instance().OnUseBloodBottleRes += HandleOnUseBloodBottleRes;
        GUIGlobalEventHandler.Instance().OnClickHPButton += HandleOnClickHPButton;
        GUIGlobalEventHandler.Instance().OnAutoBattleClick += HandleOnAutoBattleClick;
        GamePlayEvent.Instance().OnSyncActorDie += HandleOnSyncActorDie;
        GamePlayEvent.Instance().OnCopyMonsters += HandleOnCopyMonsters;
        GlobalEvent.Instance().OnRebirthResult += RebirthResule;
        // Drops entries left from an earlier level, so only actors inited after this entry are
        // recorded.
        initplayerlist.Clear();
        _ShowMainUI();

        // PetSoul levels send no price request from here. m_uiBloodBottlePrice then keeps its
        // current value, which is 0 on a new instance.
        if (GameInfo.Instance().LevelType != ELevelType.PetSoul)
        {
            // 获取使用血瓶条件
            NetworkProxy.SendUseBloodConditionReq();
        }

        // Counters restart after the main UI is shown and the subscriptions are in place.
        m_fPolicyElapsed = 0f;
        m_iUpdateCount = 0;

    }

    /// <summary>
    /// Shows the battle main UI and the HUD. Subclasses can override it to show a different layout.
    /// </summary>
    protected virtual void _ShowMainUI()
    {
        MainBattleUI.Ins.Show();
        MainBattleUI.Ins.SetCityOrBattle(MainBattleUI.E_MainUIType.BattleState);
        BattleHUDUI.Ins.Show();

        // The auto-fight button is shown only above level 5: a level 5 player does not get it, a
        // level 6 player does.
        if (MyPlayerInfo.Instance().Level > 5)
        {
            GUIGlobalEvent.Instance().SetAutoBtnState(true, GameInfo.Instance().AutoFightType);
        }
    }

    /// <summary>
    /// 同步玩家出现
    /// </summary>
    /// <param name="info"></param>
    public virtual PlayerInfo HandleOnPlayerAppear(RemotePlayerInfo info, PetData petData, uint uiPetInstID)
    {
        // A playerID that is already known is removed first. The new message then builds fresh
        // PlayerInfo, and the previous enemy indicator for that ID does not linger.
        if (Logger.ms_bEnabled)
            Logger.Log("## PlayerAppear: " + info.playerID);

        if (PlayerInfoManager.Instance().Dict.ContainsKey(info.playerID))
        {
            PlayerInfoManager.Instance().Dict.Remove(info.playerID);
            // 需移除前一次的追踪标示，如是对方是有宠物的
            BattleHUDUI.Ins.RemoveEnemyIndicator(info.playerID);
        }

        // When AddRemotePlayerInfo returns null, nothing is spawned and null is returned to the
        // caller.
        PlayerInfo playerInfo = PlayerInfoManager.Instance().AddRemotePlayerInfo(info, 1f, petData, null);

        if (playerInfo != null)
        {
            // Pet, artifact and wing data from the message are copied before spawning, so the
            // remote-player creation callbacks can read them from PlayerInfo.
            playerInfo.PetInstID = uiPetInstID;
            playerInfo.RoleArtifactId = info.artifactData.artifactID;
            playerInfo.RoleArtifactRank = info.artifactData.artifactRank;
            playerInfo.SuperWingID = info.wingDressID;
            _SpawnRemotePlayer(playerInfo);
        }

        return playerInfo;
    }

    /// <summary>
    /// 生成其他玩家角色
    /// </summary>
    /// <param name="info"></param>
    private void _SpawnRemotePlayer(PlayerInfo info)
    {
        // Spawns one remote player at the entry point named by info.Entry, facing that entry's
        // yaw.
        if (info == null) return;

        // 出生位置
        Vector3 bornPos = m_LevelConfig.Entry[info.Entry];
        // A robot spawns at the local player's current position instead of its entry point, but
        // only when a local player exists; its rotation still comes from EntryYaw.
        if (info.IsRobot && ActorManager.Instance().LocalPlayer)
        {
            bornPos = ActorManager.Instance().LocalPlayer.Position;
        }

        // The prefab name passed depends on IsRobot: "AIRemotePlayer" for robots, "RemotePlayer"
        // otherwise.
        ActorHelper.CreateRemotePlayer(info.ID, bornPos,
            Quaternion.AngleAxis(m_LevelConfig.EntryYaw[info.Entry], Vector3.up), (info.IsRobot ? "AIRemotePlayer" : "RemotePlayer"));
    }

    /// <summary>
    /// 处理角色死亡
    /// </summary>
    /// <param name="uiDefenderInstID"></param>
    /// <param name="uiKillerInstID"></param>
    protected virtual void HandleOnSyncActorDie(uint uiKillerCfgID, uint uiKillerInstID, uint uiDefenderCfgID, uint uiDefenderInstID)
    {
        // 被击杀者
        Actor killer = ActorManager.Instance().FindActor(uiDefenderInstID);
        // `killer` holds the actor looked up by uiDefenderInstID. If that actor does not exist
        // yet, for example because its model is still loading, the ID is stored in DiePlayerList
        // once. OnLocalPlayerCreated and OnRemotePlayerCreated later replay the death through
        // DelaySetDiePlayer.
        if (killer == null)
        {
            if (!PlayerInfoManager.Instance().DiePlayerList.Contains(uiDefenderInstID))
                PlayerInfoManager.Instance().DiePlayerList.Add(uiDefenderInstID);
            return;
        }

        // The actor exists, so any pending death record for it is used up here.
        if (PlayerInfoManager.Instance().DiePlayerList.Contains(uiDefenderInstID))
        {
            PlayerInfoManager.Instance().DiePlayerList.Remove(uiDefenderInstID);
        }

        // True means the actor dies within this call. Only a dying monster with a QTE sets it
        // false, which leaves the death to the QTE.
        bool bSuicide = true;

        // Can be null, for example when DelaySetDiePlayer replays a death and passes 0 for both
        // killer ids.
        Actor murderer = ActorManager.Instance().FindActor(uiKillerInstID);

        if (killer.ActorType == EActorType.Monster)
        {
            Monster killedMonster = killer as Monster;

            // A diagnostic only: a boss dying with more than 5000 HP still recorded is logged as
            // an error, and the death goes ahead normally.
            if (killedMonster.MonsterType == EMonsterType.Boss && killedMonster.ActorData.HP > 5000)
            {
                Logger.LogError("HandleOnSyncActorDie monster boss hp is:" + killedMonster.ActorData.HP);
            }

            // Rage is added from the monster config's RagePoint, and only when the killer is the
            // local player.
            if (murderer != null && murderer.PlayerType == EPlayerType.Local)
            {
                // 怒气
                murderer.ActorData.Rage += killedMonster.MonsterCfg.RagePoint;
            }

            // A monster with a QTE starts it and does not enter the death state here.
            if (killedMonster.MonsterCfg.QteID > 0)
            {
                killedMonster.BeginQTE();
                bSuicide = false;
            }
            else if (GameInfo.Instance().IsServerControl)
            {
                // On server-controlled levels a non-QTE monster death is raised here, and only
                // here.
                GamePlayEvent.Instance().MonsterDead(killer as Monster, -1);
            }

            // On server-controlled PVE levels, a boss death sends the assigned drops to the
            // server. This also runs for bosses that start a QTE.
            if (GameInfo.Instance().IsServerControl && killedMonster.MonsterType == EMonsterType.Boss&&GameInfo.Instance().LevelType==ELevelType.PVE)
            {
                TSingleton<LocalLevelDropManager>.Instance().SendAssignedMondyExpToServer();               
            }

        }

        //金銮殿 人加怒气
        if (GameInfo.Instance().LevelType == ELevelType.GoldenCastle)
        {
            // In GoldenCastle, a local killer whose ID matches MyPlayerInfo gains a flat 5 rage
            // for any victim, players included.
            if (murderer != null && murderer.PlayerType == EPlayerType.Local)
            {
                //找出本人
                if (murderer.ID == MyPlayerInfo.Instance().ID)
                {
                    murderer.ActorData.Rage += 5;
                }
            }
        }

        // Between this branch and the else-if above, a boss raises MonsterDead once in each mode.
        // A non-boss monster on a level without server control raises none here.
        if (bSuicide)
        {
            killer.IsAlive = false;

            // Bosses on PVE levels without server control raise MonsterDead here, because the
            // earlier else-if only covers server-controlled levels.
            if (GameInfo.Instance().LevelType == ELevelType.PVE && killer.ActorType == EActorType.Monster && !GameInfo.Instance().IsServerControl)
            {
                Monster monster = killer as Monster;
                if (monster.MonsterType == EMonsterType.Boss)
                {
                    GamePlayEvent.Instance().MonsterDead(monster, -1);
                }
            }

            // IsAlive is cleared before the state change and the ActorDead event, so their
            // listeners already see the actor as dead.
            killer.ChangeState(EActorState.Die);
            GamePlayEvent.Instance().ActorDead(killer);
        }
    }

    /// <summary>
    /// Reply to a bottle request. On failure it takes back the amounts cached by
    /// HandleOnClickHPButton and clears the HP button cooldown. In every case it asks for the price
    /// again, so the button reflects the new price and balance.
    /// </summary>
    protected virtual void HandleOnUseBloodBottleRes(bool bSuccess, uint uiOrigHP)
    {
        if (!bSuccess)
        {
            LocalPlayer player = ActorManager.Instance().LocalPlayer;

            int iRealHPAdd = player.ActorData.MaxHP - m_iHPBeforeUseBottle;
            int iRealMPAdd = player.ActorData.MaxMP - m_iMPBeforeUseBottle;

            // Without server control, HP is taken with SubtractHP; with server control, the Sync
            // variant is used. MP goes through SubtractMP in both cases.
            if (!GameInfo.Instance().IsServerControl)
            {                
                player.SubtractHP(null, m_iHPBeforeUseBottleAdd);
                player.SubtractMP(m_iMPBeforeUseBottleAdd);
            }
            else
            {                
                player.SubtractHPSync(null, m_iHPBeforeUseBottleAdd);
                player.SubtractMP(m_iMPBeforeUseBottleAdd);

            }

            GUIGlobalEvent.Instance().ClearCD(MainBattleUI.E_SkillSlotID.HP);
        }

        NetworkProxy.SendUseBloodConditionReq();
    }

    /// <summary>
    /// Reads the currency type from the world parameters; a missing config gives 0 and falls to the
    /// default branch. For example, with price 10, red 15 and blue 3, the default and
    /// honglanbaoshi_68 branches return true, while lanseshuijing_68 returns false because it
    /// checks blue only.
    /// </summary>
    private bool _HaveEnoughCrystalUseBottle()
    {
        int iGetBloodCrystalType = 0;
        WorldParConfig cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GETBLOOD_CRYSTAL_TYPE);
        if (cfg != null)
            iGetBloodCrystalType = (int)cfg.parValue;

        BloodRecoveraryType type = (BloodRecoveraryType)iGetBloodCrystalType;
        switch (type)
        {
            case BloodRecoveraryType.lanseshuijing_68:
                return MyPlayerInfo.Instance().MyAssetProperty.blue_crystal >= m_uiBloodBottlePrice;

            case BloodRecoveraryType.honglanbaoshi_68:
                return (MyPlayerInfo.Instance().MyAssetProperty.red_crystal >= m_uiBloodBottlePrice) ||
                            (MyPlayerInfo.Instance().MyAssetProperty.blue_crystal >= m_uiBloodBottlePrice);

            default:
                return (MyPlayerInfo.Instance().MyAssetProperty.red_crystal >= m_uiBloodBottlePrice) ||
                            (MyPlayerInfo.Instance().MyAssetProperty.blue_crystal >= m_uiBloodBottlePrice);
        }
    }

    /// <summary>
    /// Stores the price and updates the HP button. UInt32.MaxValue means no bottle: the countdown
    /// is cleared, the button is disabled and the cost shows -1. Any other price shows the cost and
    /// enables the button only when _HaveEnoughCrystalUseBottle passes.
    /// </summary>
    protected virtual void HandleOnUseBloodConditionRes(uint uiPrice)
    {
        m_uiBloodBottlePrice = uiPrice;

        if (uiPrice == UInt32.MaxValue)
        {
            // 清掉血瓶倒计时
            GUIGlobalEvent.Instance().ClearHpCountDownLabel();
            GUIGlobalEvent.Instance().ActiveHPButton(false);
            GUIGlobalEvent.Instance().SetHPCost(-1, false);
        }
        else
        {
            if (_HaveEnoughCrystalUseBottle())
            {
                GUIGlobalEvent.Instance().ActiveHPButton(true);
                GUIGlobalEvent.Instance().SetHPCost((int)uiPrice, true);
            }
            else
            {
                GUIGlobalEvent.Instance().ActiveHPButton(false);
                GUIGlobalEvent.Instance().SetHPCost((int)uiPrice, false);
            }
        }
    }

    /// <summary>
    /// Bottle button click. It returns early without a local player or when that player is dead.
    /// The sound plays before the cost and full-health checks, so a click that does nothing still
    /// plays it.
    /// </summary>
    protected virtual void HandleOnClickHPButton()
    {
        if (ActorManager.Instance().LocalPlayer == null) return;
        if (!ActorManager.Instance().LocalPlayer.IsAlive) return;

        GUISFXHelper.PlaySFX(E_SfxType.chibang_peiyang);

        if (_HaveEnoughCrystalUseBottle())
        {
            LocalPlayer player = ActorManager.Instance().LocalPlayer;

            // Missing HP and MP. Both are 0 or less when the player is already full.
            int iHPAdd = player.ActorData.MaxHP - player.ActorData.HP;
            int iMPAdd = player.ActorData.MaxMP - player.ActorData.MP;

            // With full HP and MP, no cooldown starts and no request is sent.
            if (iHPAdd <= 0 && iMPAdd <= 0) return;

            // The cooldown starts before the request, and nothing on success resets it. Only a
            // failure reply clears it.
            GUIGlobalEvent.Instance().ToggleCD(5);


            // Caps each amount at a percentage of its maximum when GETBLOOD_PERCENT is configured.
            // For example, with MaxHP 1000, HP 300 and parValue 30, the missing 700 is capped to
            // 300; a missing 200 stays 200. Integer division truncates: 999*30/100 gives 299.
            WorldParConfig cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GETBLOOD_PERCENT);
            if (cfg != null)
            {
                int iHPAddLimit = player.ActorData.MaxHP * (int)cfg.parValue / 100;
                if (iHPAdd >= iHPAddLimit)
                    iHPAdd = iHPAddLimit;

                int iMPAddLimit = player.ActorData.MaxMP * (int)cfg.parValue / 100;
                if (iMPAdd >= iMPAddLimit)
                    iMPAdd = iMPAddLimit;
            }

            Debug.Log(iMPAdd + "/" + iHPAdd);

            // Caches HP and MP before the heal, plus the capped amounts that will be added.
            // HandleOnUseBloodBottleRes uses them to undo the heal if the server rejects it.
            m_iHPBeforeUseBottle = player.ActorData.HP;
            m_iMPBeforeUseBottle = player.ActorData.MP;

            m_iHPBeforeUseBottleAdd = iHPAdd;
            m_iMPBeforeUseBottleAdd = iMPAdd;

            // The request carries the values before the heal. The heal is then applied locally
            // straight away, without waiting for the reply.
            NetworkProxy.SendUseBloodBottleReq((uint)player.ActorData.HP, (uint)player.ActorData.MP);

            player.AddHP(iHPAdd);
            player.AddMP(iMPAdd);

            GUIGlobalEvent.Instance().SetPlayerCure(iHPAdd);

            // The healing VFX plays only when the actor config has a non-empty SpawnEffect. It is
            // parented to the player so it follows them for its 3 seconds.
            if (!string.IsNullOrEmpty(player.ActorCfg.SpawnEffect))
            {
                VFX vfx = BattleHelper.PlayVFX("Prefabs/VFX/common/hp_healing", 3.0f, player.Position, player.Rotation);
                if (vfx != null)
                    vfx.Transform.parent = player.Transform;
            }
        }
    }

    /// <summary>
    /// Empty hook. Subclasses can edit the prize parameters in place through the ref argument.
    /// </summary>
    public virtual void HandleOnMobileCopyScore(ref GlobalEvent.stLevelPrizeParam param)
    {
    }


    /// <summary>
    /// 副本结束
    /// </summary>
    public virtual void OnExit()
    {
        // Undoes OnEnter.
        MyPlayerInfo.Instance().isBeFromTrans = false;

        // Each -= matches a += in OnEnter, so old handlers do not fire in the next level.
        GamePlayEvent.Instance().OnPlayerInited -= OnPlayerInited;
        GamePlayEvent.Instance().OnPetInited -= OnPetInited;
        GamePlayEvent.Instance().OnUseBloodConditionRes -= HandleOnUseBloodConditionRes;
        GamePlayEvent.Instance().OnUseBloodBottleRes -= HandleOnUseBloodBottleRes;
        GUIGlobalEventHandler.Instance().OnClickHPButton -= HandleOnClickHPButton;
        GUIGlobalEventHandler.Instance().OnAutoBattleClick -= HandleOnAutoBattleClick;
        GamePlayEvent.Instance().OnSyncActorDie -= HandleOnSyncActorDie;
        GamePlayEvent.Instance().OnCopyMonsters -= HandleOnCopyMonsters;
        GlobalEvent.Instance().OnRebirthResult -= RebirthResule;
        // Releases the QTE singleton and clears pending death records, so a later level does not
        // replay deaths from this one. Union name callbacks are dropped as well.
        TSingleton<QTEHandler>.Release();
        PlayerInfoManager.Instance().DiePlayerList.Clear();
        UnionManager.Instance().ClearGetUnionNameCallback();
    }

    /// <summary>
    /// Runs on _Level's coroutine host, so _Level.Instance() must exist when a rebirth result
    /// arrives. bCoin is not used.
    /// </summary>
    private void RebirthResule(uint uiActorID, bool bCoin)
    {
        _Level.Instance().StartCoroutine(variantResule(uiActorID));
    }

    /// <summary>
    /// After a rebirth, checks once per fixed update. It stops when the actor is gone or has no
    /// variant. When the actor first enters the Move state with a variant still present, the
    /// variant is removed. The variant therefore stays until the reborn actor starts moving.
    /// </summary>
    IEnumerator variantResule(uint uiActorID)
    {
        Actor actor = ActorManager.Instance().FindActor(uiActorID);
        Variantinfo info = null;
        if (actor != null)
        {
            // This first lookup is replaced by the lookup at the top of every loop pass.
            info = VariantManager.Instance().GetVariant(actor.RoleID);
        }
        Boolean iswhile = true;
        while (iswhile)
        {
            if (actor == null)
            {
                iswhile = false;
                break;
            }

            info = VariantManager.Instance().GetVariant(actor.RoleID);
            if (info == null)
            {
                iswhile = false;
                break;
            }

            if (actor.State == EActorState.Move && info != null)
            {
                VariantManager.Instance().RemoveVariant((uint)uiActorID, false);
                iswhile = false;
                break;
            }

            // Waits one physics step before checking again.
            yield return new WaitForFixedUpdate();

        }
    }

    /// <summary>
    /// 副本update
    /// </summary>
    public virtual void Update()
    {
        // Time since OnEnter, in unscaled time.
        m_fPolicyElapsed += Time.unscaledDeltaTime;
        m_iUpdateCount++;

        // 钻石数量开关，住城和游戏场景都需要判断
        if (ActorManager.Instance().LocalPlayer != null && ActorManager.Instance().LocalPlayer.IsAlive && m_LevelConfig != null && m_LevelConfig.Type != ELevelType.Newbie && MainBattleUI.Ins.IsShowAndActive())
        {
            // The hint shows only when the price is 0 and HP is below a third of max. With MaxHP
            // 900, HP 299 gives 900 > 897, so the hint shows; HP 300 gives 900 > 900, which is
            // false, so it is hidden.
            ActorData data = ActorManager.Instance().LocalPlayer.ActorData;
            if (m_uiBloodBottlePrice == 0 && data.MaxHP > data.HP * 3)
            {
                // 血量比例不满足，就不允许使用药水
                MainBattleUI.Ins.ActiveAddHpHint(true);
            }
            else
            {
                MainBattleUI.Ins.ActiveAddHpHint(false);
            }
        }
    }

    /// <summary>
    /// 生成本地玩家角色
    /// </summary>
    public virtual void SpawnLoalPlayer()
    {
        // The local player always spawns at entry 0, facing EntryYaw[0].
        ActorHelper.CreateLocalPlayer(MyPlayerInfo.Instance().ID, m_LevelConfig.Entry[0],
            Quaternion.AngleAxis(m_LevelConfig.EntryYaw[0], Vector3.up), "LocalPlayer");
    }

    /// <summary>
    /// 生成其他玩家角色
    /// </summary>
    public virtual void SpawnRemotePlayers()
    {
        // No remote players spawn on Abyss or TowerPVE levels, or on PVE levels that need only one
        // player.
        if (m_LevelConfig.Type == ELevelType.Abyss || m_LevelConfig.Type == ELevelType.TowerPVE || (m_LevelConfig.Type == ELevelType.PVE && m_LevelConfig.RequestPlayerNum == 1))
            return;

        // Every listed player who has not left spawns at Entry[0] with identity rotation. This
        // differs from _SpawnRemotePlayer, which uses each player's own entry and yaw.
        foreach (PlayerInfo player in PlayerInfoManager.Instance().Dict.Values)
        {
            if (player.IsLeaved)
            {
                if (Logger.ms_bEnabled)
                    Logger.Log("Player is leave:" + player.ID);
                continue;
            }
            if (Logger.ms_bEnabled)
                Logger.Log("Spawn remote player:" + player.ID);
            ActorHelper.CreateRemotePlayer(player.ID, m_LevelConfig.Entry[0],
                Quaternion.identity, (player.IsRobot ? "AIRemotePlayer" : "RemotePlayer"));
        }
    }

    /// <summary>
    /// 生成怪物
    /// </summary>
    public virtual void SpawnMonsters()
    {
    }

    /// <summary>
    /// 生成怪物
    /// </summary>
    public void DoSpawnMonsters()
    {
        // The coroutine runs on _Level if it exists, otherwise on GameDirector. If neither exists,
        // no monsters spawn.
        if (_Level.Instance())
        {
            _Level.Instance().StartCoroutine(_DelaySpawnMonsters());
        }
        else if (GameDirector.Instance())
        {
            GameDirector.Instance().StartCoroutine(_DelaySpawnMonsters());
        }
    }

    /// <summary>
    /// Waits 0.5 s, then spawns only when GameInfo has an AIController, and only from spawners
    /// marked m_AutoSpawn. Each spawn is followed by 0.33 s, so with four such spawners the spawns
    /// happen at 0.5, 0.83, 1.16 and 1.49 s.
    /// </summary>
    protected IEnumerator _DelaySpawnMonsters()
    {
        yield return new WaitForSeconds(0.5f);

        if (GameInfo.Instance().AIController)
        {
            List<MonsterSpawner> spawners = MonsterSpawner.GetAllMonsterSpawners();
            for (int i = 0; i < spawners.Count; i++)
            {
                if (spawners[i] != null && spawners[i].m_AutoSpawn)
                {
                    spawners[i].Spawn();
                    // 怪物加载错开，用于解决加载卡顿问题
                    yield return new WaitForSeconds(0.33f);
                }
            }
        }
    }

    /// <summary>
    /// Outside the default city, a pet whose currHp is 0 is not spawned. With the simulated server
    /// the pet spawns at once; otherwise it spawns after one second on GameDirector.
    /// </summary>
    protected virtual void _SpawnPet(Actor master, PlayerInfo playerInfo)
    {
        if (null != playerInfo.PetData)
        {
            if (GameInfo.Instance().LevelID != GameInfo.Instance().DefaultCityID &&
                playerInfo.PetData.currHp == 0)
            {
                return; //如果是游戏副本中进入，第一次会把宠物创建出来:应该非副本进入-才出现宠物，否则不出现宠物
            }
        }

        //单机模仿服务器模式不需要等待宠物出现
        if (MComm.CommIns.UseSimServer)
        {
            ActorHelper.SpawnPet(master, playerInfo);
        }
        else
        {
            GameDirector.Instance().StartCoroutine(DelaySpawnPet(master, playerInfo));
        }  
    }

    /// <summary>
    /// After the delay, the local player gets a pet only if theirs is missing or dead. A remote
    /// player's existing pet is replaced only when its Master is null. When no pet exists, a new
    /// one is spawned.
    /// </summary>
    private IEnumerator DelaySpawnPet(Actor master, PlayerInfo playerInfo)
    {
        //为了等待宠物出现。。。修复策划宠物经典出生动作
        yield return new WaitForSeconds(1.0f);
        if (Helper.IsMyPet(playerInfo.PetInstID))
        {
            Pet pet = ActorManager.Instance().GetPet(MyPlayerInfo.Instance().PetInstID);
            // A dead pet is spawned again; a live one is kept.
            if ((pet == null) || (pet != null && !pet.IsAlive))
            {
                ActorHelper.SpawnPet(master, playerInfo);
            }
        }
        else
        {
            Pet newPet = ActorManager.Instance().GetPet(playerInfo.PetInstID);
            if (newPet != null)
            {
                // 找到一个已经存在的该玩家的宠物, 但玩家对象已经丢失. 这个原因可能是
                // 宠物与玩家不同一帧被创建, 这种情况下, 需要移除该对象, 并创建一个新的宠物对象
                // 以取代它.
                if (newPet.Master == null)
                {
                    ActorManager.Instance().RemovePet(playerInfo.PetInstID, true);
                    ActorHelper.SpawnPet(master, playerInfo);
                }
            }
            else
            {
                ActorHelper.SpawnPet(master, playerInfo);
            }
        }
    }

    /// <summary>
    /// 本地玩家角色创建完成回调
    /// </summary>
    /// <param name="player"></param>
    public virtual void OnLocalPlayerCreated(Actor actor, int iTeamID = -1)
    {
        // 处理相关游戏逻辑
        ActorManager.Instance().LocalPlayer = actor as LocalPlayer;
        // The actor is registered as LocalPlayer first. _InitLocalPlayerSkills reads skill slots
        // through ActorManager's LocalPlayer, so this order is required.
        LocalPlayer player = ActorManager.Instance().LocalPlayer;

        _InitLocalPlayerSkills(player);
        GUIGlobalEvent.Instance().RefreshBattleHp(player.ActorData.HP, player.ActorData.MaxHP);
        GUIGlobalEvent.Instance().RefreshBattleMp(player.ActorData.MP, player.ActorData.MaxMP);

        // 角色详细属性
        MyPlayerInfo info = MyPlayerInfo.Instance();

        // Level and exp come from MyPlayerInfo, and MaxExp is computed from the level.
        player.ActorData.Level = info.Level;
        player.ActorData.Exp = (int)info.Exp;

        int curLevel = info.Level;
        player.ActorData.MaxExp = ActorHelper.CalcLevelExp(curLevel);

        // Without a team ID the player joins team 1. Elsewhere in this class, team 1 counts as
        // teammate for HUD and indicators.
        if (iTeamID != -1)
        {
            player.ActorData.TeamID = iTeamID;
        }
        else
        {
            player.ActorData.TeamID = 1;
        }

        // 变身位面门不变身出现宠物，因为这时第一次实例化宠物，magneID没有初始化。变身位面门变回来时是找实例化的宠物，符合如下条件，执行变身
        if (player.isBeFromTrans)
        {
            // After a transform, the existing pet is linked to the new player object instead of
            // being spawned again.
            Pet pet = ActorManager.Instance().GetPet(MyPlayerInfo.Instance().PetInstID);

            if (null != pet)
            {
                pet.Master = player;
                pet.PetOneData = MyPlayerInfo.Instance().PetData;
                pet.ID = MyPlayerInfo.Instance().PetInstID;
                pet.ActorData.TeamID = player.ActorData.TeamID;
            }
        }
        else
        {
            _SpawnPet(player, info);
        }

        // Name billboards are added only for the city, crystal land and sacred ruins policies.
        if (this is GamePolicyCity || this is GamePolicyCrystalLand || this is GamePolicySacredRuins)
        {
            MyPlayerInfo minfo = MyPlayerInfo.Instance();
            string strUnionName = UnionManager.Instance().GetUnionName();
            GUIGlobalEvent.Instance().AddPlayerBillboard(Camera.main, actor.HeadTransform, strUnionName, minfo.Name, string.Empty, minfo.TitleId);
        }

        //角色死亡消息正常，但角色模型创建失败，重连会导致角色死亡消息包发不过来，游戏挂了可能会有角色操作杆没出来的问题
        if (PlayerInfoManager.Instance().DiePlayerList.Contains(actor.ID))
        {
            //这里需要等到currentState被赋值后再做杀死角色，所以直接用协程形式
            GameDirector.Instance().StartCoroutine(DelaySetDiePlayer(actor.ID));
        }
    }

    /// <summary>
    /// Waits until the end of the frame, then replays the stored death with 0 for every killer id,
    /// and drops the ID from the pending list.
    /// </summary>
    private IEnumerator DelaySetDiePlayer(uint ID)
    {
        yield return new WaitForEndOfFrame();
        HandleOnSyncActorDie(0, 0, 0, ID);
        PlayerInfoManager.Instance().DiePlayerList.Remove(ID);
    }

    /// <summary>
    /// 角色变身创建完成回调
    /// </summary>
    /// <param name="player"></param>
    public virtual void OnPlayerVariantCreated(Actor actor, int iTeamID = -1)
    {
        // 处理相关游戏逻辑
        ActorManager.Instance().LocalPlayer = actor as LocalPlayer;
        // Unlike OnLocalPlayerCreated, this uses the variant skill registration and does not set
        // TeamID, so the pet takes the variant actor's current team.
        LocalPlayer player = ActorManager.Instance().LocalPlayer;

        RegisterVariantSkillsToUI(player);
        GUIGlobalEvent.Instance().RefreshBattleHp(player.ActorData.HP, player.ActorData.MaxHP);
        GUIGlobalEvent.Instance().RefreshBattleMp(player.ActorData.MP, player.ActorData.MaxMP);

        // 角色详细属性
        MyPlayerInfo info = MyPlayerInfo.Instance();

        player.ActorData.Level = info.Level;
        player.ActorData.Exp = (int)info.Exp;

        int curLevel = info.Level;
        player.ActorData.MaxExp = ActorHelper.CalcLevelExp(curLevel);


        // Any existing local pet is linked to the variant. This callback never spawns a pet.
        Pet pet = ActorManager.Instance().GetPet(info.PetInstID);

        if (null != pet)
        {
            pet.Master = player;
            pet.PetOneData = MyPlayerInfo.Instance().PetData;
            pet.ID = MyPlayerInfo.Instance().PetInstID;
            pet.ActorData.TeamID = player.ActorData.TeamID;
        }

        // 处理一次玩家变身克隆。
        Actor rPlayer = ActorManager.Instance().GetRemotePlayer((UInt32)ActorManager.Instance().LocalPlayer.ClonedID);
        // A remote player whose ID equals the local player's ClonedID gets the new variant as its
        // CloneMaster.
        if (rPlayer != null)
        {
            player.ClonedID = ActorManager.Instance().LocalPlayer.ClonedID;
            rPlayer.CloneMaster = player;
        }

        if (this is GamePolicyCity || 
            this is GamePolicyCrystalLand||
            this is GamePolicySacredRuins)
        {
            MyPlayerInfo minfo = MyPlayerInfo.Instance();
            string strUnionName = UnionManager.Instance().GetUnionName();
            GUIGlobalEvent.Instance().AddPlayerBillboard(Camera.main, player.HeadTransform, strUnionName, minfo.Name, string.Empty, minfo.TitleId);
        }
    }

    /// <summary>
    /// 设置玩家默认攻击AI
    /// </summary>
    /// <param name="player"></param>
    protected void _UseNoSkillAutoFightAI(Actor actor)
    {
        // Chooses the auto-fight AI resource from the job. A job other than these four leaves
        // ReactableAI unchanged.
        if (actor.JobCfg.JobType == E_JOB_TYPE.WARRIOR)
            actor.ReactableAI = "Reactables/AI/PlayerAutoFight_Warrior";
        else if (actor.JobCfg.JobType == E_JOB_TYPE.MAGICIAN)
            actor.ReactableAI = "Reactables/AI/PlayerAutoFight_Magician";
        else if (actor.JobCfg.JobType == E_JOB_TYPE.ARCHER)
            actor.ReactableAI = "Reactables/AI/PlayerAutoFight_Archer";
        else if (actor.JobCfg.JobType == E_JOB_TYPE.CIKE)
            actor.ReactableAI = "Reactables/AI/PlayerAutoFight_Cike";
    }

    /// <summary>
    /// The battle screen's auto button: auto fight on (the local player's auto-fight AI fights, the
    /// user's hands on top) or off again; the button then shows what the next tap does.
    /// </summary>
    void HandleOnAutoBattleClick()
    {
        // Any value other than Inacitve switches to Inacitve; Inacitve switches to AutoAll. The
        // local player moves to Manual or Hybrid control to match.
        GameInfo.Instance().AutoFightType = GameInfo.Instance().AutoFightType == E_AutoBattle_Type.Inacitve ? E_AutoBattle_Type.AutoAll : E_AutoBattle_Type.Inacitve;
        if (ActorManager.Instance().LocalPlayer != null)
        {
            ActorManager.Instance().LocalPlayer.SwitchCtrlType(GameInfo.Instance().AutoFightType == E_AutoBattle_Type.Inacitve ? ELocalCtrlType.Manual : ELocalCtrlType.Hybrid);
        }
        GUIGlobalEvent.Instance().SetAutoBtnState(true, GameInfo.Instance().AutoFightType);
    }

    public virtual void OnRemoteVariantCreated(Actor actor, int iTeamID = -1)
    {
        // Non-RemotePlayer actors are ignored.
        RemotePlayer player = actor as RemotePlayer;
        if (player == null)
            return;

        // 缓冲由于异步加载所致的玩家离开晚于角色实例化情况-处理移除bug
        PlayerInfo playerInfo = PlayerInfoManager.Instance().GetPlayerInfo(actor.ID);
        if (null == playerInfo || playerInfo.IsLeaved)
        {
            // The player left, or their info was removed, while the model was loading, so the new
            // object is destroyed after one second and not registered.
            GameObject.Destroy(player.gameObject, 1.0f);
            return;
        }

        //例如城里，为了设置默认的Playerlist里的ForcesData;否则在只有1个玩家时候加载模型时会立马设置ForceData
        ActorManager.Instance().AddRemotePlayer(player);



        // An existing pet is linked to this player; otherwise _SpawnPet decides whether to create
        // one.
        Pet pet = ActorManager.Instance().GetPet(playerInfo.PetInstID);

        if (null != pet)
        {
            pet.Master = player;
            pet.PetOneData = playerInfo.PetData;
            pet.ID = playerInfo.PetInstID;
            pet.ActorData.TeamID = player.ActorData.TeamID;
        }
        else
        {
            _SpawnPet(player, playerInfo);
        }

        if (this is GamePolicyCity || this is GamePolicyCrystalLand || this is GamePolicySacredRuins)
        {
            GUIGlobalEvent.Instance().AddPlayerBillboard(Camera.main,
                actor.HeadTransform, string.Empty, playerInfo.Name, string.Empty, playerInfo.TitleId);
        }
        // Team 1 shows a teammate indicator and any other team an enemy indicator. TeamID is not
        // set in this callback.
        BattleHUDUI.Ins.ShowPVPIndicator(Camera.main, actor.ID, actor.transform, player.ActorData.TeamID == 1 ? UIEnemyIndicator.E_INDICATOR_PVP_TYPE.TEAMMATE : UIEnemyIndicator.E_INDICATOR_PVP_TYPE.ENEMY, actor.JobCfg.JobType);
    }

    /// <summary>
    /// 其他图玩家角色创建完成回调
    /// </summary>
    /// <param name="player"></param>
    public virtual void OnRemotePlayerCreated(Actor actor, int iTeamID = -1)
    {
        // Remote player creation. It also guards against the player leaving while the model was
        // loading, as OnRemoteVariantCreated does.
        RemotePlayer player = actor as RemotePlayer;
        if (player == null)
            return;
        // 缓冲由于异步加载所致的玩家离开晚于角色实例化情况-处理移除bug
        PlayerInfo playerInfo0 = PlayerInfoManager.Instance().GetPlayerInfo(actor.ID);
        if (null == playerInfo0 || playerInfo0.IsLeaved)
        {
            GameObject.Destroy(player.gameObject, 1.0f);
            return;
        }

        // Without a team ID the player joins team 1, the team this class treats as teammate.
        if (iTeamID != -1)
        {
            player.ActorData.TeamID = iTeamID;
        }
        else
        {
            player.ActorData.TeamID = 1;
        }

        // A clone, meaning an actor with a CloneMaster, gets the job-based auto-fight AI.
        if (actor.CloneMaster != null)
        { 
            _UseNoSkillAutoFightAI(actor);
        }

        //例如城里，为了设置默认的Playerlist里的ForcesData;否则在只有1个玩家时候加载模型时会立马设置ForceData
        ActorManager.Instance().AddRemotePlayer(player);

        // Pets are handled only when the player has pet data with a config.
        if (playerInfo0.PetData != null && playerInfo0.PetData.cfg != null)
        {
            Pet pet = ActorManager.Instance().GetPet(playerInfo0.PetInstID);

            if (null != pet)
            {
                pet.Master = player;
                pet.PetOneData = playerInfo0.PetData;
                pet.ID = playerInfo0.PetInstID;
                pet.ActorData.TeamID = player.ActorData.TeamID;
            }
            else
            {
                _SpawnPet(player, playerInfo0);
            }
        }

        // 显示UI
        if (this is GamePolicyCity || this is GamePolicyCrystalLand || this is GamePolicySacredRuins)
        {
            // Add a gui billboard
            UnionManager.Instance().GetUnionName(playerInfo0.UnionID, (data) =>
            {
                // The union name arrives later through a callback, so the actor and its head
                // transform are checked again before the billboard is added.
                if (this is GamePolicyCity || this is GamePolicyCrystalLand||this is GamePolicySacredRuins)
                {
                    if (data.ContainsKey(playerInfo0.UnionID) && actor != null && actor.HeadTransform!=null)
                    {
                        GUIGlobalEvent.Instance().AddPlayerBillboard(Camera.main,
                            actor.HeadTransform, data[playerInfo0.UnionID], playerInfo0.Name, string.Empty, playerInfo0.TitleId);
                    }
                }
            });
        }

        // Escort levels return here, so they skip the PVP indicator, the artifact and the pending
        // death replay below.
        if (GameInfo.Instance().LevelType == ELevelType.Escort) return;

        BattleHUDUI.Ins.ShowPVPIndicator(Camera.main, actor.ID, actor.transform, player.ActorData.TeamID == 1 ? UIEnemyIndicator.E_INDICATOR_PVP_TYPE.TEAMMATE : UIEnemyIndicator.E_INDICATOR_PVP_TYPE.ENEMY, actor.JobCfg.JobType);

        // The artifact is added only for a positive RoleArtifactId, which HandleOnPlayerAppear
        // copied from the message.
        if (playerInfo0.RoleArtifactId > 0)
        {
            BattleHelper.addArtifacttoActor(actor, (uint)playerInfo0.RoleArtifactId, playerInfo0.RoleArtifactRank);
        }


        //角色死亡消息正常，但角色模型创建失败，重连会导致角色死亡消息包发不过来，游戏挂了可能会有角色操作杆没出来的问题
        if (PlayerInfoManager.Instance().DiePlayerList.Contains(actor.ID))
        {
            //这里需要等到currentState被赋值后再做杀死角色，所以直接用协程形式
            GameDirector.Instance().StartCoroutine(DelaySetDiePlayer(actor.ID));
        }

    }

    /// <summary>
    /// 添加战斗界面血条显示
    /// </summary>
    /// <param name="actor"></param>
    protected void _AddRemotePlayerUIInfo(RemotePlayer player)
    {
        // Nothing is added on CrystalLand levels, for a null player, or before PlayerInfo exists
        // for the player.
        if (GameInfo.Instance().LevelType == ELevelType.CrystalLand) return; //水晶副本不显示血条
        if (!player) return;

        PlayerInfo info = PlayerInfoManager.Instance().GetPlayerInfo(player.ID);
        if (info == null) //还没有玩家数据
        {
            return;
        }

        // Team 1 marks the player as a teammate, fills a team panel slot and adds a Friend HUD.
        // Any other team gets an Enemy HUD only.
        if (player.ActorData.TeamID == 1)
        {
            player.IsTeammate = true;
            GUIGlobalEvent.Instance().SetTeamPlayer(
                (int)player.ID, player.gameObject.name,
                (int)player.ActorData.Level, player.ActorCfg.IconAtlas, player.JobCfg.JobType, false);

            GUIGlobalEvent.Instance().AddBattleHUD(Camera.main,
                player.HeadTransform, player.ID, BattleHUDUI.E_HUDColor_Type.Friend, BattleHUDUI.E_HUDFrame_Type.Player, (info != null) ? info.Name : string.Empty);
        }
        else
        {
            player.IsTeammate = false;
            GUIGlobalEvent.Instance().AddBattleHUD(Camera.main,
            player.HeadTransform, player.ID, BattleHUDUI.E_HUDColor_Type.Enemy, BattleHUDUI.E_HUDFrame_Type.Player, (info != null) ? info.Name : string.Empty);
        }

        // The HUD HP slider starts from the actor's current HP.
        GUIGlobalEvent.Instance().RefreshBattleHPslider(player.HeadTransform, player.ActorData.HP, player.ActorData.MaxHP);
    }

    /// <summary>
    /// 玩家角色初始化完成
    /// </summary>
    /// <param name="actor"></param>
    public virtual void OnPlayerInited(Actor actor)
    {
        // Runs for Player actors only, and skips LocalUI copies.
        if (actor.ActorType != EActorType.Player)
            return;

        if (actor.PlayerType == EPlayerType.LocalUI)
            return;

        // Records the actor once. A second init for the same ID keeps the first entry.
        if (!initplayerlist.ContainsKey(actor.ID))
        {
            initplayerlist.Add(actor.ID, actor);
        }


        PlayerInfo playerInfo = null;

        // Remote and AI remote players get HUD entries and their stored PlayerInfo. The local
        // player uses MyPlayerInfo and hides the loading screen if it is showing.
        if ((actor.PlayerType == EPlayerType.Remote) ||
            actor.PlayerType == EPlayerType.AIRemote)
        {
            RemotePlayer remplayer = actor as RemotePlayer;
            _AddRemotePlayerUIInfo(remplayer);
            playerInfo = PlayerInfoManager.Instance().GetPlayerInfo(actor.ID);
        }
        else if (actor.PlayerType == EPlayerType.Local)
        {
            playerInfo = MyPlayerInfo.Instance();
            if (LoadingUI.Ins.IsShow)
            {
                LoadingUI.Ins.Hide(true);
            }
        }

        // A player with no info stops here, before buffs and attachments are applied.
        if (playerInfo == null) 
            return;

        // UInt32.MaxValue means no stored value, so the actor keeps its own HP or MP.
        if (playerInfo.CurrHP != UInt32.MaxValue)
            actor.ActorData.HP = (int)playerInfo.CurrHP;

        if (playerInfo.CurrMP != UInt32.MaxValue)
            actor.ActorData.MP = (int)playerInfo.CurrMP;

        // apply new buffs
        if (playerInfo != null && playerInfo.Buffs != null)
        {
            // Zero entries in the buff array are skipped.
            for (int i = 0; i < playerInfo.Buffs.Length; i++)
            {
                if (playerInfo.Buffs[i] != 0)
                {
                    actor.BuffHandler.AddBuff(playerInfo.Buffs[i], actor);
                }
            }
        }

        // A buff snapshot synced for this actor ID, if any.
        GCNewLogicObjBuffs buffSyncInfo = TManager<UInt32, GCNewLogicObjBuffs>.Instance().Get(actor.ID);

        if (buffSyncInfo != null)
        {
            // Logging only. The log loop stops at the first buffType of 0, but SyncBuffInfo below
            // receives the whole array.
            if (Logger.ms_bEnabled)
            {
                if (Logger.ms_bEnabled)
                    Logger.Log("[Buff] actor syncBuffInfo actorID:" + actor.ID);

                foreach (BuffInfo info in buffSyncInfo.objBuffs)
                {
                    if (info.buffType == 0)
                        break;

                    if (Logger.ms_bEnabled)
                        Logger.Log("[Buff] buff ID:" + info.buffType);
                }
            }

            actor.BuffHandler.SyncBuffInfo(buffSyncInfo.objBuffs);
        }

        // The wing is attached only when its data says it is shown.
        if (playerInfo != null && playerInfo.wingData != null && playerInfo.wingData.refWingData.isShow)
        {
            ActorHelper.BindWing(actor, playerInfo.wingData.cfg, playerInfo.SuperWingID);
        }


        // A guardian is created only when its end time is greater than 0.
        if (playerInfo != null && playerInfo.guardianData != null && playerInfo.guardianData.refData.endAbsoluteTime > 0) //剩余保护时间要大于0
        {
            ActorHelper.CreateGuardian(actor, playerInfo.guardianData);
        }

        // The local player's artifact comes from MyPlayerInfo and a remote player's from
        // RoleArtifactId. AIRemote players get none here.
        if (actor.PlayerType == EPlayerType.Local && MyPlayerInfo.Instance().m_CurArtifact != null)
        {
            BattleHelper.addArtifacttoActor(actor, MyPlayerInfo.Instance().m_CurArtifact.artifactID, MyPlayerInfo.Instance().m_CurArtifact.artifactRank);
        }
        else if (actor.PlayerType == EPlayerType.Remote && playerInfo.RoleArtifactId > 0)
        {
            BattleHelper.addArtifacttoActor(actor, (uint)playerInfo.RoleArtifactId, playerInfo.RoleArtifactRank);
        }

        // On underwater levels a bubble VFX with an unlimited lifetime is attached to the actor.
        if (_Level.Instance() != null && _Level.Instance().Config.UnderWater)
        {
            VFX vfx = BattleHelper.PlayVFX("Prefabs/VFX/common/qipao_02", float.MaxValue, actor.Position, actor.Rotation);
            if (vfx != null)
                vfx.Transform.parent = actor.Transform;
        }

        // In low memory mode, outside the Newbie, WorldBoss and UnionBoss levels, unused animation
        // clips are trimmed. Once every player is spawned, the animation asset bundles are
        // released too.
        if (GameInfo.Instance().LowMemoryMode && GameInfo.Instance().LevelType != ELevelType.Newbie &&
            GameInfo.Instance().LevelType != ELevelType.WorldBoss && GameInfo.Instance().LevelType != ELevelType.UnionBoss)
        {
            BattleHelper.RemoveUnusedClipInBattle(actor.animation);
            if (IsAllPlayerSpawned())
            {
                BattleHelper.ReleaseAssetBundleAnimations();
                AssetBundleDownloader.Instance().clear();
            }
        }
    }

    /// <summary>
    /// True when a local player exists and the remote player count equals the count of stored
    /// PlayerInfo. For example, 3 infos and 3 remote players give true; 3 infos and 2 remote
    /// players give false.
    /// </summary>
    protected bool IsAllPlayerSpawned()
    {
        return ActorManager.Instance().LocalPlayer != null &&
            PlayerInfoManager.Instance().Dict.Count == ActorManager.Instance().RemotePlayers.Count;
    }

    /// <summary>
    /// 宠物初始化完成
    /// </summary>
    /// <param name="actor"></param>
    public virtual void OnPetInited(Actor actor)
    {
        // apply new buffs
        Pet pet = actor as Pet;
        // A pet without a Master gets no buffs and no indicator.
        PlayerInfo playerInfo = null;

        if (pet.Master != null)
        {
            if (null != pet.Master && pet.Master.PlayerType == EPlayerType.Local)
            {
                playerInfo = MyPlayerInfo.Instance();
            }
            else
            {
                playerInfo = PlayerInfoManager.Instance().GetPlayerInfo(pet.Master.ID);
            }

            if (playerInfo != null && playerInfo.Buffs != null)
            {
                for (int i = 0; i < playerInfo.Buffs.Length; i++)
                {
                    if (playerInfo.Buffs[i] != 0)
                    {
                        actor.BuffHandler.AddBuff(playerInfo.Buffs[i], actor);
                    }
                }
            }

            // Pets of remote players outside team 1 get an enemy indicator.
            if (pet.Master is RemotePlayer && pet.Master.ActorData.TeamID != 1)
            {
                BattleHUDUI.Ins.ShowEnemyIndicator(Camera.main, actor.ID, actor.Transform);
            }
        }
    }

    /// <summary>
    /// Builds the skill bar for a transformed player. It scans the config slots until the first 0
    /// or unknown ID. The first normal attack fills the attack slot, other non-burst skills are
    /// listed, and burst skills are ignored. The list is then overwritten from the equipped
    /// transform's skills.
    /// </summary>
    private void RegisterVariantSkillsToUI(Actor m)
    {
        UInt32 _basicSkillId = 0;//最终计入的基础技能
        List<UInt32> _actorBasicSkill = new List<UInt32>();
        UInt32 _actorExSkill = 0;//最终计入的ex技能

        if (m.ActorCfg.SkillSlots == null)
        {
            Logger.LogError("幻化:" + m.ActorCfg.Name +" 没有技能配置!");
            return;
        }
        for (int i = 0; i < m.ActorCfg.SkillSlots.Length; ++i)
        {
            
            UInt32 skillId = m.ActorCfg.SkillSlots[i];
            if (skillId == 0)
            {
                //不应该被执行，0号技能不应该出现在正常技能配置表中
                break;
            }

            ReactSkillConfig cfg = SkillConfigManager.Instance().GetSkillConfig(skillId);

            if (cfg == null)
            {
                //不应该被执行，无效的0号技能不应该出现在正常技能配置表中
                break;
            }
            //攻击技能，是1槽位的
            if (cfg.IsNormalAttack && _basicSkillId == 0)
            {
                _basicSkillId = skillId;
            }
            else if (!cfg.IsNormalAttack && !cfg.IsBurstSkill)//宠物技能，是2/3/4槽位的  
            {
                _actorBasicSkill.Add(skillId);
            }
        }

        // With no equipped transform info, the variant is removed and no skill is registered.
        TransTgtInfo transInfo = VariantManager.Instance().getTransInfobyIndex(VariantManager.Instance().m_myPlayerTransInfo.equipedTransIndex);
        if (transInfo == null)
        {
            VariantManager.Instance().RemoveVariant((uint)m.ID, true);
            return;
        }


        //重新计算可以使用的宠物技能。
        for (int i = 0; i < 3; i++)
        {
            // Only the first three list entries are replaced, and missing ones are appended. For
            // example, a list of 1 config skill gets index 0 replaced and indices 1 and 2
            // appended, so all three come from transSkillInfos[0..2].
            if (i < _actorBasicSkill.Count)
                _actorBasicSkill[i] = transInfo.transSkillInfos[i].transSkillTypeID;
            else
                _actorBasicSkill.Add(transInfo.transSkillInfos[i].transSkillTypeID);

        }

        // Star count and transform index choose whether the fourth transform skill is open as the
        // EX skill. When it is not, the EX button is shown locked and its effect is turned off.
        TransMonsterinfoConfig transConfig = TransConfigManager.Intance().getTransMonsterinfoCfg(VariantManager.Instance().m_myPlayerTransInfo.equipedTransIndex, transInfo.tgtMonsterStarNum);
        //重新计算可使用的EX技能。
        if (transConfig.IsOpenFourSkill)
        {
            _actorExSkill = transInfo.transSkillInfos[3].transSkillTypeID;
        }
        else
        {
            GUIGlobalEvent.Instance().RegisterSkillLock(MainBattleUI.E_SkillSlotID.EX, (int)transInfo.transSkillInfos[3].transSkillTypeID, 0);
            GUIGlobalEvent.Instance().ActiveExFx(false);
        }

        //设置攻击技能。
        if (_basicSkillId != 0)
        {
            // The attack slot uses the config's first normal attack, with a cooldown reduced by
            // _GetSkillCD.
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.Attack, (int)_basicSkillId, _GetSkillCD(_basicSkillId));
        }

        //设置角色EX技能
        if (_actorExSkill != 0)
        {
            // The EX skill is also stored as EquipTempleManager's CustomSkill.
            EquipTempleManager.Instance().CustomSkill = _actorExSkill;
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.EX, (int)_actorExSkill, 0);
        }

        // 设置宠物可使用技能
        if (_actorBasicSkill.Count > 0 && _actorBasicSkill[0] != 0)
        {
            // Slots 1 to 3 are written only for non-zero entries, so a zero leaves the previous
            // slot value in place.
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.Skill_1, (int)_actorBasicSkill[0], _GetSkillCD(_actorBasicSkill[0]));
            m.ActorData.SkillSlots[1] = _actorBasicSkill[0];
        }
        if (_actorBasicSkill.Count > 1 && _actorBasicSkill[1] != 0)
        {
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.Skill_2, (int)_actorBasicSkill[1], _GetSkillCD(_actorBasicSkill[1]));
            m.ActorData.SkillSlots[2] = _actorBasicSkill[1];
        }
        if (_actorBasicSkill.Count > 2 && _actorBasicSkill[2] != 0)
        {
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.Skill_3, (int)_actorBasicSkill[2], _GetSkillCD(_actorBasicSkill[2]));
            m.ActorData.SkillSlots[3] = _actorBasicSkill[2];
        }

        // Slots 0 and 6 are always written, so a zero here clears the attack or EX slot.
        m.ActorData.SkillSlots[0] = _basicSkillId;
        m.ActorData.SkillSlots[6] = _actorExSkill;

    }

    /// <summary>
    /// 注册玩家基础技能
    /// </summary>
    protected virtual void _InitLocalPlayerSkills(LocalPlayer player)
    {
        // Registers the local player's skill buttons from skill data.
        SkillInfo[] skillList = SkillManager.Instance().skillList;

        SkillInfo[] equipedSkills = SkillManager.Instance().activeEquipedSkills;
        // 保存已经培养技能，用于保证如果有技能则将无技能培养状态人工修改为已经培养
        UInt32[] skillIDs = ActorManager.Instance().LocalPlayer.ActorData.SkillSlots;
        // With slots 1 to 3 empty, the full skill list is requested from the server. Registration
        // goes ahead with the data already present.
        if (skillIDs[1] == 0 && skillIDs[2] == 0 && skillIDs[3] == 0)
        {
            CGGetPlayerAllSkillInfo netMsgSkillInfos = new CGGetPlayerAllSkillInfo();
            NetworkProxy.SendMsg(netMsgSkillInfos, false, false);
        }

        // With a skill list present, slots 0 to 4 are cleared first. Skills are then placed at
        // equipmentIndex + 1: index 0 goes to slot 1. Slot 0 is overwritten below by the job's
        // normal attack.
        if (skillList != null && skillList.Length > 0)
        {
            // 初始化
            for (int i = 0; i <= 4; i++)
            {
                skillIDs[i] = 0;
            }



            for (int i = 0; i < skillList.Length; i++)
            {
                SkillInfo skill = skillList[i];
                if (skill == null) continue;
                if (skill.cfg.SkillType == (int)EBattleSkillType.NormalAttack && skill.equipmentIndex > -1)
                {
                    skillIDs[skill.equipmentIndex + 1] = skill.cfg.ID;
                }
            }
        }
        //单机直接按照配置的技能表来
        else if (LevelTester.ms_Instance != null)
        {
            // The level tester copies the config slots across unchanged.
            for (int i = 0; i < player.ActorCfg.SkillSlots.Length; i++)
            {
                skillIDs[i] = player.ActorCfg.SkillSlots[i];
            }
        }

        //策划要求默认的第一个EX技能 葫芦不能由玩家选择，强制玩家使用默认技能
        EquipTempleManager.Instance().CustomSkill = 0;

        // A current EX skill fills slot 6. Otherwise the first gather skill is shown locked, the
        // EX effect is turned off, and slot 6 keeps its earlier value.
        if (EquipTempleManager.Instance().curSkill != 0)
        {
            skillIDs[6] = EquipTempleManager.Instance().curSkill;
        }
        else
        {
            ReactSkillConfig exSkillConfig = GatherConfigManager.Instance().GetFirstSkill();
            if (exSkillConfig != null)
            {
                GUIGlobalEvent.Instance().RegisterSkillLock(MainBattleUI.E_SkillSlotID.EX, (int)exSkillConfig.ID, 0);//葫芦图标先设为未激活状态
            }
            //如果这把没有激活的技能，那么ExFx特效不应该显示
            GUIGlobalEvent.Instance().ActiveExFx(false);
        }



        // 注册普攻
        UInt32 normalSkillID = ActorHelper.GetNormalAtkSkill(player.JobCfg.JobType);
        // The attack slot always holds the job's normal attack, whatever the skill list said.
        skillIDs[0] = normalSkillID;
        if (skillIDs[0] != 0)
        {
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.Attack, (int)skillIDs[0], _GetSkillCD(skillIDs[0]));
        }


        // 注册第1个槽位技能
        if (skillIDs[1] != 0)
        {
            // A non-zero slot decides whether the button is filled. The button's skill ID comes
            // from equipedSkills, while the cooldown comes from the slot's ID.
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.Skill_1, (int)(equipedSkills[0] != null ? equipedSkills[0].cfg.ID : 0), _GetSkillCD(skillIDs[1]));
        }
        else
        {
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.Skill_1, 0, 0);
        }

        // 注册第2个槽位技能
        if (skillIDs[2] != 0)
        {
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.Skill_2, (int)(equipedSkills[1] != null ? equipedSkills[1].cfg.ID : 0), _GetSkillCD(skillIDs[2]));
        }
        else
        {
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.Skill_2, 0, 0);
        }

        // 注册第3个槽位技能
        if (skillIDs[3] != 0)
        {
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.Skill_3, (int)(equipedSkills[2] != null ? equipedSkills[2].cfg.ID : 0), _GetSkillCD(skillIDs[3]));
        }
        else
        {
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.Skill_3, 0, 0);
        }



        // 注册第4个槽位技能
        if (skillIDs[4] != 0)
        {
            // Slot 4 uses its own ID for both the button and the cooldown. When the slot is 0,
            // this button is not reset.
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.Skill_4, (int)skillIDs[4], _GetSkillCD(skillIDs[4]));
        }

        // 注册绝技EX
        if (skillIDs[6] != 0)
        {
            // The EX skill is registered without a cooldown argument.
            GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.EX, (int)skillIDs[6]);
        }

        // 注册血瓶按钮冷却
        GUIGlobalEvent.Instance().RegistSkill(MainBattleUI.E_SkillSlotID.HP, 0, 30);
    }





    /// <summary>
    /// Empty hook for subclasses.
    /// </summary>
    public virtual void HandleOnMonsterSpawned(Actor actor)
    {
    }

    /// <summary>
    /// When the local player dies, time slows to 0.33. WaitForSeconds uses scaled time, so the 1.5
    /// s wait lasts about 4.5 real seconds before the revive UI appears.
    /// </summary>
    public virtual void OnActorDead(Actor actor)
    {
        if (actor.ActorType == EActorType.Player || actor.ActorType == EActorType.Monster)
        {
            if (actor.PlayerType == EPlayerType.Local)
            {
                Time.timeScale = 0.33f;
                _Level.Instance().StartCoroutine(_DelayShowRelifeUI(1.5f));
            }
        }
    }

    /// <summary>
    /// 处理玩家退出
    /// </summary>
    /// <param name="uiPlayerID"></param>
    public virtual void HandleOnPlayerDisappear(UInt32 uiPlayerID, bool bServer)
    {
        // A player's departure is handled in this order: mark them as left, clear their team slot,
        // remove the actor with its pet and clones, then remove the info.
        if (Logger.ms_bEnabled)
            Logger.Log("## PlayerDisappear: " + uiPlayerID);

        PlayerInfo info = PlayerInfoManager.Instance().GetPlayerInfo(uiPlayerID);
        if (info != null)
        {
            // Creation callbacks still in flight destroy the new object when the flag is set or
            // the info is gone.
            info.IsLeaved = true;
        }
        else
        {
            if (Logger.ms_bEnabled)
                Logger.LogWarning("Failed to find Disapper player:" + uiPlayerID);
            return;
        }

        // Clears this player's team panel slot. The job argument is a placeholder value.
        GUIGlobalEvent.Instance().SetTeamPlayer((int)info.ID, null, 0, null, E_JOB_TYPE.WARRIOR, true);

        // Remove Player
        RemotePlayer player = ActorManager.Instance().GetRemotePlayer(uiPlayerID);
        // The pet and clones are removed before the player they depend on.
        if (player != null)
        {
            // remove his pet也就是召唤兽也会立即消失了
            ActorManager.Instance().RemovePetByMaster(player);
            // 移除所有的替身
            ActorManager.Instance().RemoveRemotePlayerByCloneMaster(player);
            ActorManager.Instance().RemoveRemotePlayer(uiPlayerID);
        }

        PlayerInfoManager.Instance().RemovePlayerInfo(uiPlayerID);
    }

    /// <summary>
    /// 延时显示复活界面
    /// </summary>
    /// <returns></returns>
    IEnumerator _DelayShowRelifeUI(float fDelay)
    {
        // The hardest difficulty on PVE levels without server control shows the fail screen.
        // Otherwise, when a play state exists, normal time is restored and the 20 s reborn panel
        // opens with up-to-date costs.
        yield return new WaitForSeconds(fDelay);
        if (GameInfo.Instance().LevelType == ELevelType.PVE
            && GameInfo.Instance().IsServerControl == false
    && GameInfo.Instance().m_eLevelDiffcult == EMobileCopyDiffcult.ECopyDiffcultHardest)
        {
            AbyssVectorUI.Ins.Show();
            AbyssVectorUI.Ins.SetAbyssVectoryType(E_AbyssVectoryType.Fail);
        }
        else if (GameStatePlay.Instance() != null)
        {
            Time.timeScale = 1f;
            RebornUI.Ins.Show();
            RebornUI.Ins.SetRebornType(E_RebornType.Ectype, 20);
            RefreshReboinUIInfo();
        }
    }

    /// <summary>
    /// When the player owns item 134, the reborn panel shows that count at a cost of 1. Otherwise
    /// the cost comes from its mall currency. For example, with blue currency, blue 50 and unit
    /// price 20, the panel shows BlueCrystal with 50/20; with blue 10 it shows NotEnough.
    /// </summary>
    static public void RefreshReboinUIInfo()
    {
        int iNumOfRebornCoin = BagManager.Instance().getItemTotalNum(134);
        if (iNumOfRebornCoin > 0)
        {
            GUIGlobalEvent.Instance().RefreshRebornCoin(E_RebornCost.RebornCoin, iNumOfRebornCoin, 1);
        }
        else
        {
            ItemConfig itemConfig = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)134);
            uint iCount = 0;
            E_RebornCost reCost = E_RebornCost.NotEnough;

            ItemMallConfig mallConfig = ItemMallConfigManager.Instance().GetItemMallConfigByBuyType((int)itemConfig.id);
            if (mallConfig.CurrencyType == (int)ItemMallConfig.Currency.TOTAL_DIAMOND)
            {
                iCount = MyPlayerInfo.Instance().MyAssetProperty.totalCrystal;
                reCost = E_RebornCost.Crystal;
            }
            else if (mallConfig.CurrencyType == (int)ItemMallConfig.Currency.BLUE_DIAMOND)
            {
                iCount = MyPlayerInfo.Instance().MyAssetProperty.blue_crystal;
                reCost = E_RebornCost.BlueCrystal;
            }
            else if (mallConfig.CurrencyType == (int)ItemMallConfig.Currency.RED_DIAMOND)
            {
                iCount = MyPlayerInfo.Instance().MyAssetProperty.red_crystal;
                reCost = E_RebornCost.RedCryStal;
            }
            else
            {
                // Any other currency logs an error and keeps a count of 0 and the NotEnough cost.
                Logger.LogError("复活币不支持非钻石以外货币支付 请检查ItemMall表 ：Index " + mallConfig.Index);
            }

            if (mallConfig != null)
            {
                if (iCount >= mallConfig.UnitPrice)
                {
                    GUIGlobalEvent.Instance().RefreshRebornCoin(reCost, (int)iCount, (int)mallConfig.UnitPrice);
                }
                else
                {
                    GUIGlobalEvent.Instance().RefreshRebornCoin(E_RebornCost.NotEnough, (int)iCount, (int)mallConfig.UnitPrice);
                }
            }
        }
    }

    /// <summary>
    /// 副本完成
    /// </summary>
    public virtual void OnLevelDone()
    {
        // 副本完成，将死亡的本地玩家复活
        LocalPlayer player = ActorManager.Instance().LocalPlayer;
        // A local player who is dead when the level finishes is revived and put into the Born
        // state.
        if (player != null && !player.IsAlive)
        {
            player.Relife(false);
            player.ChangeState(EActorState.Born);
        }
    }

    /// <summary>
    /// 获取技能冷却时间
    /// </summary>
    /// <param name="uiSkillID"></param>
    /// <returns></returns>
    protected float _GetSkillCD(UInt32 uiSkillID)
    {
        // Meditation shortens the cooldown by a fraction clamped to 0..1. For example, CDTime 10
        // with meditation 0.2 gives 8; meditation 1.5 gives 0. An unknown skill returns 0.
        ReactSkillConfig cfg = SkillConfigManager.Instance().GetSkillConfig(uiSkillID);
        if (cfg != null)
        {
            float fRatio = MyPlayerInfo.Instance().Property.getFinalProperty(E_PROPERTY.MEDITATION);
            fRatio = Mathf.Clamp(fRatio, 0, 1);
            return cfg.CDTime * (1f - fRatio);

        }
        return 0f;
    }

    /// <summary>
    /// Server monster entries collected over several batches until the last one arrives.
    /// </summary>
    private Stack<MonsterInfoCliExt> m_stackExistMonsters = null; // 给怪物生成使用，已经怪物ID，那么他就不会再生成了

    /// <summary>
    /// Each batch is pushed onto the stack. On the batch with bEnd, client monsters are reconciled
    /// against all collected entries and the stack is emptied.
    /// </summary>
    private void HandleOnCopyMonsters(MonsterInfoCliExt[] arrMonsters, bool bEnd)
    {
        if (m_stackExistMonsters == null)
        {
            m_stackExistMonsters = new Stack<MonsterInfoCliExt>();
        }

        for (int i = 0; i < arrMonsters.Length; i++)
        {
            m_stackExistMonsters.Push(arrMonsters[i]);
        }


        if (bEnd)
        {
            _CheckAndSyncMonsters();
            m_stackExistMonsters.Clear();
        }

    }

    /// <summary>
    /// 检查和同步怪物状态
    /// </summary>
    private void _CheckAndSyncMonsters()
    {
        //收集客户端的怪物
        Dictionary<uint, Monster> dicMonsters = new Dictionary<uint, Monster>();
        // A copy of the client's monsters, so spawns during reconciliation do not change the
        // collection being read.
        foreach (KeyValuePair<UInt32, Monster> dicItem in ActorManager.Instance().Monsters)
        {
            dicMonsters[dicItem.Key] = dicItem.Value;
        }


        // Entries come off the stack last in, first out, the reverse of the order they arrived.
        while (m_stackExistMonsters.Count > 0)
        {
            //从堆栈里弹出服务器同步过来的怪物
            MonsterInfoCliExt monster0 = m_stackExistMonsters.Peek();
            m_stackExistMonsters.Pop();
            Monster monster = null;

            //取出客户端该怪物
            dicMonsters.TryGetValue(monster0.basicMonsterInfo.monsterInsID, out monster);

            // A monster missing on the client is created at the first spawner whose config ID and
            // region match. With no matching spawner it is skipped.
            if (monster == null) //客户端没有该怪物
            {
                //从其他客户端的出生点创建这只怪
                MonsterSpawner spawner0 = null;
                foreach (MonsterSpawner item in TManager<MonsterSpawner, Monster>.Instance().Dict.Keys)
                {
                    if (item.m_MonsterCfgID == (int)monster0.basicMonsterInfo.monsterTypeID &&
                        item.m_Region == (int)monster0.basicMonsterInfo.monsterRegion)
                    {
                        spawner0 = item;
                        break;
                    }
                }
                if (spawner0 != null)
                {

                    // The server's instance ID and HP are used, so the new monster matches the
                    // server.
                    MonsterSpawner.SpawnMonster(spawner0.m_MonsterCfgID,
                                                monster0.basicMonsterInfo.monsterInsID,
                                                spawner0.transform.position,
                                                spawner0.transform.rotation,
                                                spawner0.m_Team,
                                                spawner0.m_Region, //mapRegion: 副本中怪物属于哪个region
                                                spawner0.m_Mark,//slip:怪物进入战斗标记
                                                true, //big:boss血条不显示在血条管理里
                                                (int)monster0.basicMonsterInfo.monsterHp,
                                                -1,
                                                false);
                }
            }
            else
            {
                // Moves client HP to the server value. For example, server 800 and client 1000
                // subtract 200; server 1200 and client 1000 add 200. Client monsters that are not
                // in the server list are left as they are.
                int iDiffHP = (int)monster0.basicMonsterInfo.monsterHp - (int)monster.ActorData.HP;
                if (iDiffHP > 0)
                {
                    monster.AddHP(iDiffHP);
                }
                else if (iDiffHP < 0)
                {
                    // Server-controlled levels use the Sync variant of the HP subtraction.
                    if (GameInfo.Instance().IsServerControl)
                    {
                        monster.SubtractHPSync(null, -iDiffHP);
                    }
                    else
                    {
                        monster.SubtractHP(null, -iDiffHP);
                    }
                }
            }
        }
    }

    #endregion
}
