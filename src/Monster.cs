/*
 * Drives an enemy actor from spawn to death, and lets one monster act as master over up to sixteen
 * attached part actors. Init resets state, builds properties and states, and leaves reactors and
 * the nav agent disabled. Activation happens later in _FirstVisibled, reached from FixedUpdate
 * once the renderer is visible and the local player is close, from FirstVisibled, or straight from
 * Init for bosses; only then does m_bUpdate let AI, sync and leash logic run. Behaviour-tree
 * coroutines pick a random live part into m_ActivePart and forward commands to it. HP changes feed
 * the HUD, boss bars, death events and hurt reports.
 */
using UnityEngine;
using System;
using React;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Init and _FirstVisibled switch the NavMeshAgent on and off, and part registration disables it,
/// so the attribute keeps one on the object.
/// </summary>
[RequireComponent(typeof(NavMeshAgent))]
public class Monster : Actor
{
	#region Public and Private Member
    #region 部件
    /// <summary>
    /// Set on a part by AI_RegisterPart to the monster whose Parts slot it took; AI_MasterHavePart
    /// reads it and returns false while it is unset.
    /// </summary>
    private Monster m_PartMaster = null;
    /// <summary>
    /// Index is the part ID given at registration and null marks a free slot; the array is created
    /// with 16 slots by the first part that registers.
    /// </summary>
    public Actor[] Parts { get; set; }  // 部件控制
    /// <summary>
    /// Chosen by AI_SelectActivePart; every AI_ActivePart* method does nothing while it is null,
    /// and some also skip it when it is dead.
    /// </summary>
    private Actor m_ActivePart = null;
    #endregion

    /// <summary>
    /// 复活、刷怪相关
    /// </summary>
    protected MonsterSpawner m_Spawner = null;          // 怪物所在的区域
    /// <summary>
    /// MonsterType, SpecialMonsterType, _Init and _InitProperty read this without a null check, so
    /// it has to be assigned before Init runs.
    /// </summary>
    protected MonsterConfig m_MonsterCfg = null;    // 怪物配置信息
    /// <summary>
    /// Init overwrites this with the current transform position; FixedUpdate measures the distance
    /// from it against ActionR to start Return.
    /// </summary>
    protected Vector3  m_InitPosition;                  // 怪物的初始位置
    /// <summary>
    /// Copied from the spawner's m_Mark when Spawner is set, or written directly through Mark.
    /// </summary>
    protected int m_iMark;
    protected int m_iRegion;
    protected bool m_bAdaptByPower = false;        // 是否按玩家战斗力适配怪物的属性.
    /// <summary>
    /// False until _FirstVisibled runs; it gates Update, the leash check in FixedUpdate and
    /// IsActived.
    /// </summary>
    protected bool m_bUpdate = false;
    /// <summary>
    /// Set once Init has run; FirstVisibled calls Init itself when this is still false.
    /// </summary>
    protected bool m_bStarted = false;
    protected bool m_bFirstVisibled = false;
    /// <summary>
    /// First renderer found in the children by Init; FixedUpdate and IsVisible use its isVisible
    /// flag as the activation trigger.
    /// </summary>
    protected Renderer m_Renderer = null;
    /// <summary>
    /// A new receiver is built on every Init, and Update ticks it only after activation.
    /// </summary>
    protected SynchronizerReceiver m_SyncReceiver;

    protected bool m_bPlaySpawnAnim = false;       // 激活时是否播放出生动画.

    /// <summary>
    /// Fetched from the QTEHandler singleton by BeginQTE; LateUpdate ticks it while m_bInQTE is
    /// true.
    /// </summary>
    private QTEHandler m_QTEHandler = null;
    private bool m_bInQTE = false;

    /// <summary>
    /// Tri-state override, so ResistanceDebuff falls back to the config value until a caller pins
    /// it to Yes or No.
    /// </summary>
    private enum EResistanceDebuff
    {
        Unknow = 0,
        Yes,
        No,
    }
    private EResistanceDebuff m_eResistanceDebuff = EResistanceDebuff.Unknow;
    #endregion

    #region 部件
    /// <summary>
    /// Registers this monster as a part of the monster found by iMasterMark. iPartID -1 takes the
    /// first free slot: with slots 0 and 1 taken it lands in slot 2, and with all 16 taken it is
    /// placed nowhere yet still reaches Success. An explicit ID that is out of range or already
    /// taken logs an error and yields Failure. With a bone name, the part copies the bone's pose
    /// and is parented to it.
    /// </summary>
    public IEnumerator<NodeResult> AI_RegisterPart(int iMasterMark, int iPartID, string strAttachBone)
    {
        Monster master = ActorManager.Instance().FindMonsterActorByMark(iMasterMark);
        if (master == null )
        {
            yield return NodeResult.Failure;
        }

        m_PartMaster = master;

        if (master.Parts == null)
        {
            // Created on first registration; the 16 slots match the limit named in the error
            // message below.
            master.Parts = new Actor[16];
        }

        if (iPartID == -1)
        {
            for (int i = 0; i < master.Parts.Length; i++)
            {
                if (master.Parts[i] == null)
                {
                    master.Parts[i] = this;
                    break;
                }
            }
        }
        else if (iPartID >= master.Parts.Length)
        {
            Logger.LogError("最多只支持 16 个部件.");
            yield return NodeResult.Failure;
        }
        else if (master.Parts[iPartID] != null)
        {
            Logger.LogError("部件已经存在: " + iPartID);
            yield return NodeResult.Failure;
        }
        else
        {
            master.Parts[iPartID] = this;
        }

        if (!string.IsNullOrEmpty(strAttachBone))
        {
            // The bone is looked up under the master's transform, not this monster's; when it is
            // not found the part stays where it is and unparented.
            Transform bone = ActorHelper.FindChild(master.Transform, strAttachBone);
            if (bone)
            {
                // The agent is turned off before moving, because an enabled NavMeshAgent drives
                // the transform and would pull the part away from the bone.
                var agent = GetComponent<NavMeshAgent>();
                if (agent)
                    agent.enabled = false;
                Transform.position = bone.position;
                Transform.rotation = bone.rotation;
                // The pose is copied first and the part is then parented, so it keeps the bone's
                // world pose and follows the bone afterwards.
                Transform.SetParent(bone);
            }
        }
        yield return NodeResult.Success;
    }

    /// <summary>
    /// Every non-null part switches to SimpleAnim with one shared parameter object; unlike the
    /// active-part methods, dead parts are not skipped here.
    /// </summary>
    public IEnumerator<NodeResult> AI_AllPartsPlayAnim(string strAnim, bool bLoop) 
    {
        if (ActorType != EActorType.Monster)
        {
            yield return NodeResult.Failure;
        }

        ActorStateSimpleAnim.SimplaAnimParam param = new ActorStateSimpleAnim.SimplaAnimParam();
        param.m_bLoop = bLoop;
        param.m_strAnim = strAnim;

        for (int i = 0; i < Parts.Length; ++i)
        {
            if (Parts[i])
            {
                Parts[i].ChangeState(EActorState.SimpleAnim, param);
            }
        }

        yield return NodeResult.Success;
    }

    /// <summary>
    /// Pauses or resumes input on every non-null part, passing bReset through unchanged.
    /// </summary>
    public IEnumerator<NodeResult> AI_AllPartsPauseAI(bool bPause, bool bReset)
    {
        if (ActorType != EActorType.Monster)
        {
            yield return NodeResult.Failure;
        }
        for (int i = 0; i < Parts.Length; ++i)
        {
            if (Parts[i])
            {
                Parts[i].SetInputPaused(bPause, bReset);
            }
        }
        yield return NodeResult.Success;
    }

    /// <summary>
    /// Picks one live part uniformly in two passes: count the live parts, then walk to the iIdx-th
    /// one. With live parts in slots 0, 3 and 7, iNumParts is 3, and Random.Range(0, 3) returning 2
    /// selects slot 7. With no live part m_ActivePart keeps its previous value and Success is still
    /// yielded.
    /// </summary>
    public IEnumerator<NodeResult> AI_SelectActivePart()
    {
        if (ActorType != EActorType.Monster)
        {
            yield return NodeResult.Failure;
        }

        int iNumParts = 0;
        for (int i = 0; i < Parts.Length; ++i)
        {
            if (Parts[i] && Parts[i].IsAlive)
            {
                ++iNumParts;
            }
        }
        if (iNumParts > 0)
        {

            // The int overload of Random.Range excludes its maximum, so iIdx lies in
            // 0..iNumParts-1.
            int iIdx = UnityEngine.Random.Range(0, iNumParts);
            // The counter is reused as the rank of each live part during the second pass.
            iNumParts = 0;

            for (int i = 0; i < Parts.Length; ++i)
            {
                if (Parts[i] && Parts[i].IsAlive)
                {
                    if (iIdx == iNumParts)
                    {
                        m_ActivePart = Parts[i];
                        break;
                    }
                    ++iNumParts;
                }
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> AI_ActivePartPlayAnim(string strAnim, bool bLoop)
    {
        if (m_ActivePart && m_ActivePart.IsAlive)
        {
            ActorStateSimpleAnim.SimplaAnimParam param = new ActorStateSimpleAnim.SimplaAnimParam();
            param.m_bLoop = bLoop;
            param.m_strAnim = strAnim;
            m_ActivePart.ChangeState(EActorState.SimpleAnim, param);
        }
        yield return NodeResult.Success;
    }

    /// <summary>
    /// The part's coroutine runs on this monster's StartCoroutine, so its result is not awaited and
    /// this node yields Success at once; the select-enemy, attack and idle methods below work the
    /// same way.
    /// </summary>
    public IEnumerator<NodeResult> AI_ActivePartChangeWeakPoint(string strBone, float fRadius)
    {
        if (m_ActivePart && m_ActivePart.IsAlive)
        {
            StartCoroutine(m_ActivePart.AI_ChangeWeakPoint(strBone, fRadius));
        }
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> AI_ActivePartPauseAI(bool bPause, bool bReset)
    {
        if (m_ActivePart && m_ActivePart.IsAlive)
        {
            m_ActivePart.SetInputPaused(bPause, bReset);
        }
        yield return NodeResult.Success;
    }

    public int AI_PartCount()
    {
        int iCount = 0;
        for (int i = 0; i < Parts.Length; ++i)
        {
            if (Parts[i] && Parts[i].IsAlive)
            {
                ++iCount;
            }
        }
        return iCount;
    }

    /// <summary>
    /// iPart has to lie within 0..15 once Parts exists; before any part has registered this returns
    /// false.
    /// </summary>
    public bool AI_HavePart(int iPart)
    {
        return Parts != null 
            && Parts[iPart] 
            && Parts[iPart].IsAlive;
    }

    /// <summary>
    /// Same test against the master's slots, for use from a part; false when this monster is not
    /// registered as a part.
    /// </summary>
    public bool AI_MasterHavePart(int iPart)
    {
        if (!m_PartMaster)
        {
            return false;
        }
        return m_PartMaster.Parts != null
            && m_PartMaster.Parts[iPart] 
            && m_PartMaster.Parts[iPart].IsAlive;
    }

    /// <summary>
    /// bSelectOther switches from AI_SelectEnemy to AI_SelectOtherEnemy on the active part, with
    /// the same range.
    /// </summary>
    public IEnumerator<NodeResult> AI_ActivePartSelectEnemy(float fRange, bool bSelectOther)
    {
        if (m_ActivePart)
        {
            if (!bSelectOther)
            {
                StartCoroutine(m_ActivePart.AI_SelectEnemy(fRange));
            }
            else
            {
                StartCoroutine(m_ActivePart.AI_SelectOtherEnemy(fRange));
            }
        }
        yield return NodeResult.Success;
    }

    public bool AI_ActivePartIsEnemyInRange(float fRange)
    {
        if (!m_ActivePart)
        {
            return false;
        }
        return m_ActivePart.AI_IsEnemyInRange(fRange);
    }

    public IEnumerator<NodeResult> AI_ActivePartAttackEnemy(int iSlotID)
    {
        if (m_ActivePart)
        {
            StartCoroutine(m_ActivePart.AI_AttackEnemy(iSlotID));
        }
        yield return NodeResult.Success;
    }

    public bool AI_IsActivePartAvaiable()
    {
        return m_ActivePart != null && m_ActivePart.IsAlive;
    }

    /// <summary>
    /// True only when the active part has an enemy and that enemy is still alive.
    /// </summary>
    public bool AI_ActivePartHaveEnemyTarget()
    {
        if (m_ActivePart)
        {
            return m_ActivePart.ActorData.Enemy != null && m_ActivePart.ActorData.Enemy.IsAlive;
        }
        return false;
    }

    public IEnumerator<NodeResult> AI_ActivePartChangeToIdle()
    {
        if (m_ActivePart)
        {
            StartCoroutine(m_ActivePart.AI_ChangeToIdleState());
        }
        yield return NodeResult.Success;
    }

    /// <summary>
    /// Raises the escort car event only in Escort levels; in every other level type it yields
    /// Success without effect.
    /// </summary>
    public IEnumerator<NodeResult> EscortChangeCarActorCfg()
    {
        if (GameInfo.Instance().LevelType == ELevelType.Escort)
        {
            GamePlayEvent.Instance().EscortChangeCar();
        }
        yield return NodeResult.Success;
    }
    #endregion

    /// <summary>
    /// When greater than zero, Init writes it into the base, static and final MAX_HP layers and
    /// sets HP to InitCurrHP.
    /// </summary>
    public int InitMaxHP
    {
        set;
        get;
    }

    /// <summary>
    /// Applied only when InitMaxHP is greater than zero.
    /// </summary>
    public int InitCurrHP
    {
        set;
        get;
    }

    public string ShaderName
    {
        set;
        get;
    }

    /// <summary>
    /// False until Init has found a renderer; Unity's isVisible is true while any camera renders
    /// it.
    /// </summary>
    public bool IsVisible() 
    {
        return m_Renderer != null && m_Renderer.isVisible;
    }

    public bool InQTE
    {
        set { m_bInQTE = value; }
        get { return m_bInQTE; }
    }

    /// <summary>
    /// The setter reads m_Mark from the new spawner, so the value must not be null.
    /// </summary>
    public MonsterSpawner Spawner
    {
        set { m_Spawner = value; m_iMark = m_Spawner.m_Mark; }
        get { return m_Spawner; }
    }

    public bool AdaptByPower 
    { 
        set { m_bAdaptByPower = value; }
        get { return m_bAdaptByPower; }
    }

    /// <summary>
    /// Write-only; Init reads it to start in Born instead of Move.
    /// </summary>
    public bool PlaySpawnAnim
    {
        set { m_bPlaySpawnAnim = value; }
    }

    /// <summary>
    /// Setting pins the answer to Yes or No; while it is Unknow the getter returns
    /// m_MonsterCfg.ResistanceDebuff, and ResetResistanceDebuff restores that fallback.
    /// </summary>
    public bool ResistanceDebuff
    {
        set 
        {
            if (value)
            {
                m_eResistanceDebuff = EResistanceDebuff.Yes;
            }
            else
            {
                m_eResistanceDebuff = EResistanceDebuff.No;
            }
        }
        get
        {
            if (m_eResistanceDebuff == EResistanceDebuff.Unknow)
            {
                return m_MonsterCfg.ResistanceDebuff;
            }
            else if (m_eResistanceDebuff == EResistanceDebuff.Yes)
            {
                return true;
            }
            return false;
        }
    }

    public void ResetResistanceDebuff()
    {
        m_eResistanceDebuff = EResistanceDebuff.Unknow;
    }

    /// <summary>
    /// Update forces the Die state only for dead monsters whose IsInUse is true.
    /// </summary>
    public bool IsInUse { set; get; }

    /// <summary>
    /// Stops the AI, returns a linked VFX to the pool, removes the enemy indicator, battle HUD and
    /// minimap entry, and resets buffs. For bosses and world bosses it also reports a drop from 1
    /// to 0 HP to the middle HP bar.
    /// </summary>
    void OnDestroy()
    {
        _AIEnd();
        // When a linked effect exists, its VFX is returned to the pool before the HUD, minimap
        // and buff cleanup below runs.
        if (m_LinkEffect != null && m_LinkEffect.VFX != null)
        {
            TSingleton<VFXPool>.Instance(true, false).ReleaseVFX(m_LinkEffect.VFX, false);
            m_LinkEffect = null;
        }
        {
            if (ComponentSingleton<BattleHUDUI>.Ins)
            {
                ComponentSingleton<BattleHUDUI>.Ins.RemoveEnemyIndicator(ID);
            }

            GUIGlobalEvent.Instance().DeleteBattleHUD(ID, HeadTransform);
            GUIGlobalEvent.Instance().RemoveMiniMapMonster(transform);
            if(m_BuffHandler != null ) m_BuffHandler.Reset();
        }
        if (MonsterType == EMonsterType.Boss || MonsterType == EMonsterType.WorldBoss )
        {
            GUIGlobalEvent.Instance().RefreshMiddleHp(ID, 1, 0, m_ActorData.MaxHP, MonsterCfg.Name, m_MonsterCfg.Level, MonsterType);
        }
    }

    #region 刷怪相关
    public int Mark
    {
        set { m_iMark = value; }
        get { return m_iMark; }
    }

    public int Region
    {
        set { m_iRegion = value; }
        get { return m_iRegion; }
    }

    public Vector3 InitPosition
    {
        set { m_InitPosition = value; }
        get { return m_InitPosition; }
    }
    #endregion

    #region 战报上传
    public bool HaveShowExcalmatory
    {
        set;
        get;
    }
    #endregion

    /// <summary>
    /// True only after _FirstVisibled has run.
    /// </summary>
    public override bool IsActived()
    {
        return m_bUpdate;
    }

    public MonsterConfig MonsterCfg
    {
        get { return m_MonsterCfg; }
        set { m_MonsterCfg = value; }
    }

    public EMonsterType MonsterType
    {
        get { return m_MonsterCfg.MonsterType; }
    }

    public ESpecialMonsterType SpecialMonsterType
    {
        get { return m_MonsterCfg.MonsterType2; }
    }

    public bool AIPaused { set; get; }

    #region Unity Callback
    /// <summary>
    /// Clears m_bInitialized so the first Init, from Start or earlier from FirstVisibled, does its
    /// full work.
    /// </summary>
    void Awake()
    {
        m_bInitialized = false;
    }

	public void Start() 
    {
        Init();
    }

    /// <summary>
    /// Without bForce it runs once and later calls return at once; bForce makes a reused monster
    /// initialise again. Order: flags reset, control mode chosen, _Init, starting state, reactors
    /// and agent disabled, leash centre captured, bosses activated, HP override, then the
    /// MonsterInited event.
    /// </summary>
    public void Init(bool bForce = false)
    {
        if (bForce)
        {
            m_bInitialized = false;
        }
        if (m_bInitialized)
        {
            return;
        }

        m_bFirstVisibled = false;
        m_bInQTE = false;
        m_bIsAlive = true;
        m_bUpdate = false;

        StartCoroutine(AI_ResetTimer());

        // Local control comes from GameInfo.AIController, except world bosses in CrystalLand,
        // which are never locally controlled.
        m_bIsLocalControl = GameInfo.Instance().AIController;

		if (MonsterType == EMonsterType.WorldBoss && GameInfo.Instance().LevelType == ELevelType.CrystalLand)
		{
			m_bIsLocalControl = false;
		}

        // Death of world bosses and world monsters is never decided locally; for other types it
        // follows local control.
        if (MonsterType == EMonsterType.WorldBoss || MonsterType == EMonsterType.WorldMonster)
        {
            m_bIsLocalControlDead = false;
        }
        else
        {
            m_bIsLocalControlDead = m_bIsLocalControl;
        }
        m_SyncReceiver = new SynchronizerReceiver(this, Transform);

        _Init();
        // The Born state gets the extra true argument; without a spawn animation the monster
        // starts in Move.
        if (m_bPlaySpawnAnim)
        {
            ChangeState(EActorState.Born, true);
        }
        else
        {
            ChangeState(EActorState.Move);
        }

        if (GameInfo.Instance().InBulletTime)
        {
            TimeScale = GameInfo.Instance().BulletTimeScale;
        }

        m_Renderer = gameObject.GetComponentInChildren<Renderer>();

        // Reactors are disabled, their tasks reset and logic paused so no AI runs before
        // activation; _FirstVisibled turns them back on.
        var reactors = this.gameObject.GetComponents(typeof(Reactor));
        foreach (var obj in reactors)
        {
            var reactor = obj as Reactor;
            reactor.enabled = false;
            reactor.ResetTask();
            reactor.logicPause = true;
        }

        var agent = GetComponent<NavMeshAgent>();
        if (agent != null) 
        {
            agent.enabled = false;
        }

        // Captured after _Init and the first state change, so the leash centre is where the
        // monster stands during Init.
        m_InitPosition = Transform.position;

        m_BlackBoard.Clear();

        m_bStarted = true;

        // Bosses and world bosses activate here without waiting for the visibility check in
        // FixedUpdate.
        if (m_bFirstVisibled || MonsterType == EMonsterType.Boss || MonsterType == EMonsterType.WorldBoss)
        {
            if (!m_bUpdate)
            {
                _FirstVisibled();
            }
        }

        if (InitMaxHP > 0)
        {
            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.MAX_HP, InitMaxHP, true);
            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.STATIC, E_PROPERTY.MAX_HP, InitMaxHP, true);
            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.FINAL, E_PROPERTY.MAX_HP, InitMaxHP, true);
            m_ActorData.HP = InitCurrHP;
            m_ActorData.MaxHP = InitMaxHP;
        }

        AIPaused = false;

        m_bInitialized = true;

        // 通知怪物被初始化好了
        GamePlayEvent.Instance().MonsterInited(this);
    }

    /// <summary>
    /// The actor type is set before base._Init runs. Elites and bosses get a ring VFX parented to
    /// the monster and uniformly scaled by RingScale; other types get none.
    /// </summary>
    protected override void _Init()
    {
        m_eActorType = EActorType.Monster;
        base._Init();

        string strMark = null;
        if (MonsterCfg.MonsterType == EMonsterType.Elite)
        {
            strMark = GamePlayConfig.ELITE_MARK;
        }
        else if (MonsterCfg.MonsterType == EMonsterType.Boss)
        {
            strMark = GamePlayConfig.BOSS_MARK;
        }
        if (strMark != null)
        {
            // float.MaxValue is passed as the duration of the ring effect.
            VFX vfx = BattleHelper.PlayVFX(strMark, float.MaxValue, Position, Rotation, true);
            if (vfx != null)
            {
                vfx.gameObject.name = "VFX_RING";
                vfx.Transform.parent = Transform;
                float fScale = MonsterCfg.RingScale;
                vfx.Transform.localScale = new Vector3(fScale, fScale, fScale);
            }
        }
    }

    /// <summary>
    /// The first call builds an AIInputHandler with the config's tick duration and steps per frame;
    /// later calls reset and return the existing handler.
    /// </summary>
    protected override InputHandler _CreateInputHandler()
    {
        if (m_InputHandler == null)
        {
            return new AIInputHandler(this, m_ActorEvent, MonsterCfg.AITickDuration, MonsterCfg.AIStepsInFrame);
        }
        m_InputHandler.Reset();
        return m_InputHandler;
    }

    /// <summary>
    /// States are built once; a reused monster keeps its existing dictionary. EscortCar monsters
    /// use DartCarStateMove for Move.
    /// </summary>
    protected override void _InitStates()
    {
        if (m_dictStates.Count > 0)
        {
            return;
        }
        if (MonsterType == EMonsterType.EscortCar)
        {
            AddState(EActorState.Move, new DartCarStateMove(this));
        }
        else
        {
            AddState(EActorState.Move, new ActorStateMove(this));
        }
        AddState(EActorState.Hit, new ActorStateHit(this));
        AddState(EActorState.HitFly, new ActorStateHitFly(this));
        AddState(EActorState.Skill, new ActorStateReactSkill(this));
        AddState(EActorState.Die, new ActorStateDie(this));
        AddState(EActorState.Born, new ActorStateBorn(this));
        AddState(EActorState.SimpleAnim, new ActorStateSimpleAnim(this));
        AddState(EActorState.Patrol, new ActorStatePatrol(this));
        AddState(EActorState.Return, new ActorStateReturn(this));
        AddState(EActorState.Relife, new ActorStateRelife(this));

        // The QTE state exists only when QteID > 0, and BeginQTE depends on switching to it.
        if (m_MonsterCfg.QteID > 0)
        {
            AddState(EActorState.QTE, new MonsterStateQTE(this));
        }
    }

    /// <summary>
    /// Without AdaptByPower the config values stand. With it, base stats scale with
    /// HighFightYesterday * AdaptPowerFactor * min(1, playerLevel / 50); a level 25 player gives
    /// 0.5. Attack and max HP are also multiplied by max(1, 1 + (monsterLevel - playerLevel) *
    /// OverLevelFactorAttack): 10 levels above with a factor of 0.05 gives 1.5, and a monster below
    /// the player stays at 1.
    /// </summary>
    protected override void _InitProperty()
    {
        m_Property = new MonsterProperty(m_MonsterCfg);

		const int iLevelFactor = 50;
		// The level is cast to float first, so level 25 gives 0.5 instead of the integer result 0.
		float fLevelFactor = Mathf.Min(1, MyPlayerInfo.Instance().Level/(float)iLevelFactor);

		float fBaseAttackPowerToMonster = AbyssLevelManager.Instance().HighFightYesterday * GameInfo.Instance().AdaptPowerFactor * fLevelFactor;

        float fLevelFactorOfAttack = Mathf.Max(1.0f, 1 + (MonsterCfg.Level - MyPlayerInfo.Instance().Level) * GameInfo.Instance().OverLevelFactorAttack);
        if (m_bAdaptByPower)
        {
            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.ATK_FINAL, fBaseAttackPowerToMonster * MonsterCfg.AttackFactor * fLevelFactorOfAttack, true);
            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.DEF_FINAL, fBaseAttackPowerToMonster * MonsterCfg.DefenceFactor, true);

            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.ATK, fBaseAttackPowerToMonster * MonsterCfg.AttackFactor * fLevelFactorOfAttack, true);
            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.DEF, fBaseAttackPowerToMonster * MonsterCfg.DefenceFactor, true);
            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.DODGE, fBaseAttackPowerToMonster * MonsterCfg.DodgeFactor, true);
            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.TOUGH, fBaseAttackPowerToMonster * MonsterCfg.ToughFactor, true);

            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.MAX_HP, fBaseAttackPowerToMonster * MonsterCfg.HPFactor * fLevelFactorOfAttack, true);     
        }
        ((MonsterProperty)m_Property).recalcuAll();


        // init hp
        m_Property.setProperty(E_PROPERTY_ITEM_TYPE.FINAL, E_PROPERTY.HP, m_Property.getFinalProperty(E_PROPERTY.MAX_HP), false);
        // HP and MP start full, read after recalcuAll so they use the final maxima.
        m_Property.setProperty(E_PROPERTY_ITEM_TYPE.FINAL, E_PROPERTY.MP, m_Property.getFinalProperty(E_PROPERTY.MAX_MP), false);
    }

    /// <summary>
    /// Same scaling as _InitProperty, but the power factor is supplied directly and the level
    /// factors are dropped; TOUGH and current HP are left unchanged, and nothing happens unless
    /// AdaptByPower is set.
    /// </summary>
    public void ResetPower(float fPowerFactor)
    {
        float fBaseAttackPowerToMonster = AbyssLevelManager.Instance().HighFightYesterday * fPowerFactor;

        if (m_bAdaptByPower)
        {
            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.ATK_FINAL, fBaseAttackPowerToMonster * MonsterCfg.AttackFactor, true);
            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.DEF_FINAL, fBaseAttackPowerToMonster * MonsterCfg.DefenceFactor, true);

            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.ATK, fBaseAttackPowerToMonster * MonsterCfg.AttackFactor, true);
            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.DEF, fBaseAttackPowerToMonster * MonsterCfg.DefenceFactor, true);
            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.DODGE, fBaseAttackPowerToMonster * MonsterCfg.DodgeFactor, true);

            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.MAX_HP, fBaseAttackPowerToMonster * MonsterCfg.HPFactor, true);

            ((MonsterProperty)m_Property).recalcuAll();
        }
    }


#region Update
	/// <summary>
	/// After activation it runs the actor update and network sync, then forces Die on a dead in-use
	/// monster not already in that state.
	/// </summary>
	void Update()
    {
        if (m_bUpdate)
        {
            _Update();
            m_SyncReceiver.Update();
            if (!IsAlive && IsInUse)
            {
                if (State != EActorState.Die)
                {
                    ChangeState(EActorState.Die);
                }
            }
        }

    }

    /// <summary>
    /// Runs whether or not the monster is activated, so state, animation and QTE late updates
    /// continue before first sight.
    /// </summary>
    void LateUpdate() 
    {
        if (m_CurrState != null)
        {
            // 客户端逻辑更新
            m_CurrState.LateUpdate();
        }
        m_AnimProxy.LateUpdate();
        if (m_bInQTE)
        {
            m_QTEHandler.Update();
        }
    }

	/// <summary>
	/// Activation check before the normal update. Non-boss monsters wait until the squared distance
	/// to the local player is at most 225 + radius² * 4; with radius 2 that is 241, about 15.5
	/// units. Bosses and world bosses activate as soon as they are visible, as does any monster
	/// when no local player exists.
	/// </summary>
	void FixedUpdate() 
    {
        if (!m_bUpdate)
        {
            if (m_Renderer != null && m_Renderer.isVisible)
            {
                LocalPlayer LP = ActorManager.Instance().LocalPlayer;
                if (LP != null)
                {
                    Vector3 fDistance = LP.Transform.position - Position;
                    // Squared values are compared so no square root is needed.
                    const float fDB_RANGE = 15 * 15;
                    const float fBoss_RANGE = 2 * 2;
                    if (MonsterCfg.MonsterType != EMonsterType.Boss && MonsterCfg.MonsterType != EMonsterType.WorldBoss
                        && (fDistance.sqrMagnitude > fDB_RANGE + m_ActorConfig.Radius * m_ActorConfig.Radius * fBoss_RANGE))
                    {
                        return ;
                    }
                }
                _FirstVisibled();
            }
        }

        if (m_bUpdate)
        {
            // The leash applies only when the server does not control the monster: moving farther
            // than ActionR from InitPosition starts Return.
            if (!GameInfo.Instance().IsServerControl && State != EActorState.Return &&
                ActorHelper.SimpleVec3Distance(Position, InitPosition) > MonsterCfg.ActionR)
            {
                ChangeState(EActorState.Return);
            }
            _FixedUpdate();

        }
    }
#endregion

    /// <summary>
    /// Entry for callers that decide the monster has been seen; it runs Init first when Start has
    /// not yet done so.
    /// </summary>
    public void FirstVisibled()
    {
        if (!m_bStarted)
        {
            Init();
        }
        m_bFirstVisibled = true;
        if (!m_bUpdate)
        {
            _FirstVisibled();
        }
    }

    /// <summary>
    /// Special monsters get no HUD. The bar is green for a teammate of the local control player and
    /// red otherwise, including when no such player exists.
    /// </summary>
    public virtual void ShowBattleHUD()
    {
        if (Special)            
        {
            return;
        }
        bool isEnemyHUD = true;
        Actor player = ActorManager.Instance().GetLocalControlPlayer();
        if (player != null)
        {
            isEnemyHUD = player.ActorData.TeamID != ActorData.TeamID;
        }
        GUIGlobalEvent.Instance().AddBattleHUD(Camera.main, HeadTransform, ID, isEnemyHUD ? BattleHUDUI.E_HUDColor_Type.ERed : BattleHUDUI.E_HUDColor_Type.EGreen, BattleHUDUI.E_HUDFrame_Type.Moster, m_MonsterCfg.Name);
    }

    /// <summary>
    /// Marks the monster active, starts reactors that have a reactable and resumes their logic,
    /// enables the agent, shows the HUD and shadow, and tells the server. Special monsters keep
    /// reactors and agent off and send no message. The HUD goes to non-item monsters and to the two
    /// BloodCastle types even when they are items.
    /// </summary>
    protected virtual void _FirstVisibled() 
    {
        m_bUpdate = true;
        m_bFirstVisibled = true;

        if (!Special)
        {
            var reactors = this.gameObject.GetComponents(typeof(Reactor));
            foreach (var obj in reactors)
            {
                var reactor = obj as Reactor;
                reactor.enabled = true;
                if (reactor.reactable != null)
                {
                    reactor.Run();
                }
                reactor.logicPause = false;
            }
        }

        var agent = GetComponent<NavMeshAgent>();
        if (agent != null)
        {
            agent.enabled = !Special;
        }

		if (!m_MonsterCfg.Isitem || m_MonsterCfg.MonsterType2 == ESpecialMonsterType.BloodCastleBoss
			|| m_MonsterCfg.MonsterType2 == ESpecialMonsterType.BloodCastleCoffin )
        {
            ShowBattleHUD();
        }
        
        if (m_ActorConfig.HaveShadow && !Special)
        {
            var shadow = ActorHelper.CreateShadow(Transform);
            shadow.transform.localScale = new Vector3(MonsterCfg.RingScale, 1, MonsterCfg.RingScale);
        }

        // The head dummy is raised to the config height above the root, where the HUD and hints
        // attach through HeadTransform.
        m_HeadDummy.transform.position = Transform.position + new Vector3(0, m_ActorConfig.Height, 0); 

        if (!Special)
        {
            NetworkProxy.SendMonsterFirstVisibled(ID);
        }
    }

    /// <summary>
    /// Skill slots are copied by index, so ActorData.SkillSlots must hold at least as many entries
    /// as the config's.
    /// </summary>
    protected override void _InitActorData()
    {
        base._InitActorData();

        m_ActorData.Enemy = null;

        if (m_ActorConfig.SkillSlots != null)
        {
            for (int i = 0; i < m_ActorConfig.SkillSlots.Length; ++i)
            {
                m_ActorData.SkillSlots[i] = m_ActorConfig.SkillSlots[i];
            }
        }
    }

    /// <summary>
    /// HP before the change is kept so the elite and boss middle bar receives both the old and new
    /// values.
    /// </summary>
    public override void AddHP(int iHP)
    {
        int iPreHP = this.ActorData.HP;
        base.AddHP(iHP);

        GUIGlobalEvent.Instance().RefreshBattleHPslider(HeadTransform, this.ActorData.HP, this.ActorData.MaxHP);

        if (MonsterType == EMonsterType.Elite || MonsterType == EMonsterType.Boss || MonsterType == EMonsterType.WorldBoss)
        {
            GUIGlobalEvent.Instance().RefreshMiddleHp(ID, iPreHP, m_ActorData.HP, m_ActorData.MaxHP, MonsterCfg.Name, m_MonsterCfg.Level ,MonsterType);
        }
    }

    /// <summary>
    /// HP is pinned to 1 before the switch; on success QTE input starts, otherwise a warning is
    /// logged and HP remains 1.
    /// </summary>
    public void BeginQTE()
    {
        m_ActorData.HP = 1;
        if (ChangeState(EActorState.QTE))
        {
            m_bInQTE = true;
            m_QTEHandler = TSingleton<QTEHandler>.Instance(true, false);
            m_QTEHandler.QTEBegin(this);
        }
        else
        {
            if (Logger.ms_bEnabled)
            {
                Logger.LogWarning("Failed to change to qte state, curr state:" + m_CurrState.GetActorState());
            }
        }
    }

    /// <summary>
    /// Local-mode damage; it is rejected under server control and ignored during QTE. A non -1 iHP
    /// replaces the computed value: HP 100, damage 30 and iHP 50 leaves 50. On reaching zero,
    /// Immortal refills to MaxHP, a QTE config starts the QTE, and otherwise the monster dies.
    /// </summary>
    public override void SubtractHP(Actor attacker, int iDamage, int iHP = -1, ECriticalType eCrit = ECriticalType.Normal)
    {
        if (GameInfo.Instance().IsServerControl)
        {
            Logger.LogError("Should not sync subtract hp in not server control mode.");
            return;
        }

        if (m_bInQTE)
        {
            return;
        }

        int iPreHP = m_ActorData.HP;
        
        m_ActorData.HP -= iDamage;
        if (iHP != -1)
        {
            m_ActorData.HP = iHP;
        }

        if (m_ActorData.HP <= 0)
        {
            if (!Immortal)
            {
                m_ActorData.HP = 0;

                if (MonsterCfg.QteID > 0)
                {
                    BeginQTE();
                }
                else
                {
					// PVE bosses raise ActorDead and send the die message here, and IsAlive is not
					// cleared on this path.
					if (GameInfo.Instance ().LevelType == ELevelType.PVE && ActorType == EActorType.Monster && MonsterType == EMonsterType.Boss)
					{
						GamePlayEvent.Instance().ActorDead(this);
						SendActorDie(attacker);
					}
					else
					{
                    IsAlive = false;
					}
                }
            }
            else
            {
                m_ActorData.HP = m_ActorData.MaxHP;
            }
        }

        // Fires whenever IsAlive is false after the update, which includes the ordinary lethal
        // branch above.
        if (!IsAlive)
        {
			GamePlayEvent.Instance().ActorDead(this);
        }

        if (iDamage > 0)
        {
            GUIGlobalEvent.Instance().RefreshBattleHPslider(HeadTransform, this.ActorData.HP, this.ActorData.MaxHP);

			// Critical maps to the Crit hint and ExCritical to ExcellenceBlow; anything else shows
			// a normal hint.
			EHintType hintType = EHintType.Normal;
			if(eCrit == ECriticalType.Critical)
				hintType = EHintType.Crit;
			else if( eCrit == ECriticalType.ExCritical)
				hintType = EHintType.ExcellenceBlow;

			EActorType attackerType = EActorType.Unknow;
			if( attacker != null )
				attackerType = attacker.ActorType;

            GUIGlobalEvent.Instance().ShowHUDHint(HeadTransform, iDamage.ToString(), hintType, attackerType);

            if (MonsterType == EMonsterType.Elite || MonsterType == EMonsterType.Boss || MonsterType == EMonsterType.WorldBoss)
            {
                GUIGlobalEvent.Instance().RefreshMiddleHp(ID, iPreHP, m_ActorData.HP, m_ActorData.MaxHP, MonsterCfg.Name, m_MonsterCfg.Level, MonsterType);
            }
        }
    }

    /// <summary>
    /// The base class applies the synced damage; this override only adds the middle HP bar refresh
    /// for elites and bosses.
    /// </summary>
    public override void SubtractHPSync(Actor attacker, int iDamage, int iHP = -1, ECriticalType eCrit = ECriticalType.Normal)
    {
        int iPreHP = this.ActorData.HP;

        base.SubtractHPSync(attacker, iDamage, iHP, eCrit);

        if (iDamage > 0)
        {
            if (MonsterType == EMonsterType.Elite || MonsterType == EMonsterType.Boss || MonsterType == EMonsterType.WorldBoss)
            {
                GUIGlobalEvent.Instance().RefreshMiddleHp(ID, iPreHP, m_ActorData.HP, m_ActorData.MaxHP, MonsterCfg.Name, m_MonsterCfg.Level, MonsterType);
            }
        }
    }

    public void SendHurtRecord()
    {
        
    }

    /// <summary>
    /// In local mode a hit that leaves the monster dead raises MonsterDead with -1.
    /// </summary>
    public override MobileHurtInfo BeAttacked(Actor attacker, uint uiDamage)
    {
        MobileHurtInfo info = base.BeAttacked(attacker, uiDamage);

        if (!GameInfo.Instance().IsServerControl && !IsAlive)
        {
            if (Logger.ms_bEnabled)
            {
                string strLog = string.Format("Monster BeAttacked and Dead. type:{0}, id:{1}", MonsterCfg.ID, ID);
                if (Logger.ms_bEnabled)
                {
                    Logger.Log(strLog);
                }
            }
            GamePlayEvent.Instance().MonsterDead(this, -1);
        }
        return info;
    }

    /// <summary>
    /// In local mode the hit is recorded when the report option collects all or random hurt, or
    /// when the monster is a boss, and a death raises MonsterDead with 0. Under server control,
    /// hits on a world boss from a non-local attacker get damage computed only for the floating
    /// text, and null is returned in place of the base result.
    /// </summary>
    public override MobileHurtInfo BeAttacked(Actor attacker, ReactSkillConfig skill, uint uiDamage, ECriticalType eCrit = ECriticalType.Normal, bool bBlock = false, bool bDodge = false)
    {
        // 怪物死亡在 GamePlayEvent 中处理
        MobileHurtInfo info = base.BeAttacked(attacker, skill, uiDamage, eCrit, bBlock, bDodge);
        if (!GameInfo.Instance().IsServerControl)
        {
            if (GameInfo.Instance().ReportOption == EMobileSoloReportOption.SOLO_REPORT_STATICTIC_ALLHURT ||
                GameInfo.Instance().ReportOption == EMobileSoloReportOption.SOLO_REPORT_STATISTIC_RANDOMHURT ||
                MonsterType == EMonsterType.Boss)
            {
                ReportHurtInfo reportInfo = new ReportHurtInfo();
                reportInfo.atkerID = attacker != null ? attacker.ID : 0;
                reportInfo.damage = (int)uiDamage;
                reportInfo.defenderID = ID;
                reportInfo.infoFlag = info.infoFlag;
                // Critical sets flag 1, ExCritical flag 8 and a block flag 4, on top of the flags
                // from the base result.
                if (eCrit == ECriticalType.Critical)
                    reportInfo.infoFlag |= 1;
                if (eCrit == ECriticalType.ExCritical)
                    reportInfo.infoFlag |= 8;
                if (bBlock)
                    reportInfo.infoFlag |= 4;
                // A null skill counts as a normal attack with skill ID 0.
                reportInfo.isNormalSkill = skill != null ? skill.IsNormalAttack : true;
                reportInfo.resMonsterTypeID = (uint)MonsterCfg.ID;
                reportInfo.skillTypeID = skill != null ? skill.ID : 0;
                LevelStatistics.Instance().AddReportHurtInfo(reportInfo);
            }
        }
        if (!GameInfo.Instance().IsServerControl)
        {
            if (!IsAlive)
            {
                if (Logger.ms_bEnabled)
                {
                    string strLog = string.Format("Monster BeAttacked and Dead. type:{0}, id:{1}", MonsterCfg.ID, ID);
                    if (Logger.ms_bEnabled)
                    {
                        Logger.Log(strLog);
                    }
                }
                GamePlayEvent.Instance().MonsterDead(this, 0);
            }
        }
        else
        {
            // A pet counts as the local player's when its master is the local player; such hits
            // keep the base result.
            bool isPlayerPet = false;
            if (attacker != null && attacker.ActorType == EActorType.Pet)
            {
                Pet p = attacker as Pet;
                if (p.Master != null && p.Master.PlayerType == EPlayerType.Local)
                {
                    isPlayerPet = true;
                }
            }

            if (MonsterType == EMonsterType.WorldBoss && attacker != null && attacker.PlayerType != EPlayerType.Local && !isPlayerPet)
            {
                if (attacker.PlayerType == EPlayerType.AIRemote)
                {
                    // An AI clone of the local player also keeps the base result.
                    AIRemotePlayer aiPlayer = attacker as AIRemotePlayer;
                    if (aiPlayer.CloneMaster != null && aiPlayer.CloneMaster.PlayerType == EPlayerType.Local)
                    {
                        return info;
                    }
                }
                // Without a skill nothing can be computed, so null is returned and no hint is
                // shown.
                if (skill == null)
                {
                    return null;
                }
                // The result drives only the hint or the Miss label; the monster's HP is not
                // changed here.
                DamageResult result;
                if (skill.IsNormalAttack)
                {
                    result = DamageCalculator.CalculateAttackDamage(attacker, this, skill);
                }
                else
                {
                    result = DamageCalculator.CalculateSkillDamage(attacker.Property, Property, skill);
                }

				EActorType attackerType = EActorType.Unknow;
				if( attacker != null )
					attackerType = attacker.ActorType;

				if (result.bHit && result.uiDamage > 0)
				{
					// 显示伤害飘字
					GUIGlobalEvent.Instance().ShowHUDHint(HeadTransform, result.uiDamage.ToString(),
					                                      (result.eCritical != ECriticalType.Normal) ? EHintType.Crit : EHintType.Normal,
					                                      attackerType);
				}
				else
				{
					GUIGlobalEvent.Instance().ShowBattleRoleDB(Camera.main, HeadTransform, EBattleRoleDB.Miss);
				}
	
                return null;
            }
        }
        return info;
    }
    #endregion
}
