using UnityEngine;

/// <summary>
/// The battle state: entered from GameStateLoading with the level's config, it builds the game
/// policy for the level type and hands it the players as they are created.
/// </summary>
public class GameStatePlay : GameStateBase
{
    private static GameStatePlay ms_Instance = null;

    private LevelConfig m_LevelConfig = null;
    private GamePolicyBase m_GamePolicy = null;
    private float m_fTimeElapsed = 0f;
    private bool m_bLevelDone = false;
    private bool m_bLevelStarted = false;

    // What the level's bosses dropped, and what they could have dropped: the clearing draw.
    public UIItem[] bossDropItems;
    public UIItem[] bossUnpickedItems;

    /// <summary>The play state while it is the current state, else null.</summary>
    public static GameStatePlay Instance()
    {
        return ms_Instance;
    }

    public GamePolicyBase GamePolicy
    {
        get { return m_GamePolicy; }
    }

    public float TimeElapsed
    {
        get { return m_fTimeElapsed; }
    }

    public bool IsServerControl
    {
        get { return GameInfo.Instance().IsServerControl; }
    }

    public float LevelLeftTime
    {
        get { return GameInfo.Instance().LevelLeftTime; }
    }

    public override EGameState GetGameState()
    {
        return EGameState.Play;
    }

    public ELevelType GetLevelType()
    {
        return m_LevelConfig != null ? m_LevelConfig.Type : GameInfo.Instance().LevelType;
    }

    /// <summary>The prefab of a dropped item; 65535 is the money drop.</summary>
    public static string GetDropItemPrefab(int iItemID)
    {
        if (iItemID == 65535)
        {
            return "Prefabs/Item/Drop_Money";
        }
        return "Prefabs/Item/Drop_Item";
    }

    public override void OnEnter(object param = null)
    {
        ms_Instance = this;
        m_LevelConfig = param as LevelConfig;
        m_fTimeElapsed = 0f;
        m_bLevelDone = false;
        m_bLevelStarted = false;
        bossDropItems = null;
        bossUnpickedItems = null;

        GamePlayEvent.Instance().OnPlayerCreated += HandleOnPlayerCreated;

        m_GamePolicy = _CreateGamePolicy(m_LevelConfig);
        if (m_GamePolicy != null)
        {
            m_GamePolicy.OnEnter();
            m_GamePolicy.SpawnLoalPlayer();
            m_GamePolicy.SpawnRemotePlayers();
        }

        // After the policy's own handlers, so a mode that revives its players itself goes first.
        GlobalEvent.Instance().OnSwitchLevel += HandleOnSwitchLevel;
        GlobalEvent.Instance().OnRebirthResult += HandleOnRebirthResult;
        GUIGlobalEventHandler.Instance().OnConfirmReborn += HandleOnConfirmReborn;
        GUIGlobalEventHandler.Instance().OnExitLevelAfterDead += HandleOnExitLevel;
        GUIGlobalEventHandler.Instance().OnExitLevel += HandleOnExitLevel;
        GamePlayEvent.Instance().OnDropPickableItems += HandleOnDropPickableItems;
        GamePlayEvent.Instance().OnActorDead += HandleOnActorDead;
        GamePlayEvent.Instance().OnPickItem += HandleOnPickItem;
        GlobalEvent.Instance().OnMobileCopyScore += HandleOnMobileCopyScore;
    }

    public override void Update()
    {
        if (!m_bLevelDone)
        {
            m_fTimeElapsed += Time.deltaTime;
        }
        if (m_GamePolicy != null)
        {
            m_GamePolicy.Update();
        }
        // The level's script starts once, after the level reports its Start call.
        if (!m_bLevelStarted && _Level.Instance() != null && _Level.Instance().IsStartCall)
        {
            m_bLevelStarted = true;
            _Level.Instance().RunReactor();
        }
    }

    public override void OnExit()
    {
        ms_Instance = null;
        GamePlayEvent.Instance().OnPlayerCreated -= HandleOnPlayerCreated;
        GlobalEvent.Instance().OnSwitchLevel -= HandleOnSwitchLevel;
        GlobalEvent.Instance().OnRebirthResult -= HandleOnRebirthResult;
        GUIGlobalEventHandler.Instance().OnConfirmReborn -= HandleOnConfirmReborn;
        GUIGlobalEventHandler.Instance().OnExitLevelAfterDead -= HandleOnExitLevel;
        GUIGlobalEventHandler.Instance().OnExitLevel -= HandleOnExitLevel;
        GamePlayEvent.Instance().OnDropPickableItems -= HandleOnDropPickableItems;
        GamePlayEvent.Instance().OnActorDead -= HandleOnActorDead;
        GamePlayEvent.Instance().OnPickItem -= HandleOnPickItem;
        GlobalEvent.Instance().OnMobileCopyScore -= HandleOnMobileCopyScore;
        if (m_GamePolicy != null)
        {
            m_GamePolicy.OnExit();
            m_GamePolicy = null;
        }
        // The battle screens the policy showed go with the level.
        ComponentSingleton<MainBattleUI>.Ins.Hide(true);
        ComponentSingleton<BattleHUDUI>.Ins.Hide(true);
        ComponentSingleton<ClearingDrawUI>.Ins.Hide(true);
        m_LevelConfig = null;
    }

    /// <summary>The level is cleared: the clock stops and the policy ends the fight.</summary>
    public void LeveDone()
    {
        if (m_bLevelDone)
        {
            return;
        }
        m_bLevelDone = true;
        if (m_GamePolicy != null)
        {
            m_GamePolicy.OnLevelDone();
        }
    }

    /// <summary>A dropped item picked up goes into the bag slot the server names.</summary>
    void HandleOnPickItem(bool bSucceed, int iRgnSrc, int iRgnTgt, BagType bagType, byte bySlotTgt, ItemInMsg_CSharp itemSrc, ItemInMsg_CSharp itemTgt)
    {
        if (bSucceed && itemTgt != null)
        {
            BagManager.Instance().addItemToBag(bagType, bySlotTgt, itemTgt);
        }
    }

    void HandleOnActorDead(Actor actor)
    {
        if (m_GamePolicy != null)
        {
            m_GamePolicy.OnActorDead(actor);
        }
    }

    /// <summary>The server's score of the cleared copy goes to the policy, which shows the clearing.</summary>
    void HandleOnMobileCopyScore(ref GlobalEvent.stLevelPrizeParam param)
    {
        if (m_GamePolicy != null)
        {
            m_GamePolicy.HandleOnMobileCopyScore(ref param);
        }
    }

    /// <summary>The server moves the player on (back to the city after leaving the copy).</summary>
    void HandleOnSwitchLevel(int iLevelID)
    {
        GameDirector.Instance().ChangeGameState(EGameState.Loading, iLevelID);
    }

    /// <summary>The reborn screen's revive button asks the server to revive the local player.</summary>
    void HandleOnConfirmReborn(bool bCost)
    {
        NetworkProxy.SendRebirthRequest(ERebirthType.E_REBIRTH_FREE);
    }

    /// <summary>The exit buttons (battle screen, reborn screen after death) leave the copy.</summary>
    void HandleOnExitLevel()
    {
        if (ComponentSingleton<RebornUI>.Ins.IsShowAndActive())
        {
            ComponentSingleton<RebornUI>.Ins.Hide(true);
        }
        NetworkProxy.SendLeaveCopyRequest();
    }

    /// <summary>The server revived an actor: one still dead comes back to life.</summary>
    void HandleOnRebirthResult(uint uiActorID, bool bCoin)
    {
        Actor actor = ActorManager.Instance().FindActor(uiActorID);
        if (actor == null || actor.IsAlive)
        {
            return;
        }
        actor.Relife(bCoin);
        if (actor.PlayerType == EPlayerType.Local && ComponentSingleton<RebornUI>.Ins.IsShowAndActive())
        {
            ComponentSingleton<RebornUI>.Ins.Hide(true);
        }
    }

    /// <summary>Items the server dropped lie on the ground to be picked up; a boss's drops are
    /// also the cards of the clearing draw.</summary>
    void HandleOnDropPickableItems(uint uiMonsterID, MobilePickableItem[] items, Vector3 pos)
    {
        Monster monster = ActorManager.Instance().FindActor(uiMonsterID) as Monster;
        bool bBoss = monster != null && monster.MonsterType == EMonsterType.Boss;
        System.Collections.Generic.List<UIItem> drops = new System.Collections.Generic.List<UIItem>(bossDropItems ?? new UIItem[0]);
        foreach (MobilePickableItem it in items)
        {
            if (it == null || it.resItemInfo.itemType == 0)
            {
                continue;
            }
            PickableItem item = BattleHelper.CreatePickableItem(GetDropItemPrefab((int)it.resItemInfo.itemType), pos);
            if (item != null)
            {
                item.ItemInst = it;
                item.Init();
            }
            if (bBoss)
            {
                UIItem ui = new UIItem();
                ui.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(it.resItemInfo.itemType);
                ui.Count = (int)it.resItemInfo.itemDurableOrNum;
                drops.Add(ui);
            }
        }
        if (bBoss)
        {
            bossDropItems = drops.ToArray();
        }
    }

    void HandleOnPlayerCreated(Actor actor, bool bLocal)
    {
        if (m_GamePolicy == null || actor.PlayerType == EPlayerType.LocalUI)
        {
            return;
        }
        if (bLocal)
        {
            m_GamePolicy.OnLocalPlayerCreated(actor);
        }
        else
        {
            m_GamePolicy.OnRemotePlayerCreated(actor);
        }
    }

    GamePolicyBase _CreateGamePolicy(LevelConfig cfg)
    {
        if (cfg == null)
        {
            return null;
        }
        switch (cfg.Type)
        {
            case ELevelType.Newbie:
                return new GamePolicyNewbie(cfg);
            case ELevelType.WorldBoss:
            case ELevelType.DungeonBoss:
                return new GamePolicyGlobalBoss(cfg);
            case ELevelType.UnionBoss:
                return new GamePolicyUnionBoss(cfg);
            case ELevelType.GoldenCastle:
                return new GamePolicyGoldenCastle(cfg);
            case ELevelType.CrystalLand:
                return new GamePolicyCrystalLand(cfg);
            case ELevelType.SacredRuins:
                return new GamePolicySacredRuins(cfg);
            case ELevelType.UnionFight:
                return new GamePolicyUnionFight(cfg);
            case ELevelType.PVP:
            case ELevelType.LocalPvp:
                return new GamePolicyPVP(cfg);
            case ELevelType.AutoPVP:
                return new GamePolicyAutoPVP(cfg);
            case ELevelType.DevilSquare:
                return new GamePolicyDevilSquare(cfg);
            default:
                return new GamePolicyPVE(cfg);
        }
    }
}
