/*
 * Drives the locally controlled player actor in a Unity scene. Start looks up the job config,
 * creates the local proxy and calls Init, which runs the one-time _Init setup, picks a Born or
 * Move starting state and wires HUD, experience, rage and title events. Every frame, Update clamps
 * HP and MP, runs the shared actor update and pushes movement through the synchronizer. LateUpdate
 * aims a guide arrow at the current enemy or the region's path flag. Combat, HP and MP hooks
 * forward to the base actor and then to the local proxy, while trigger callbacks handle city
 * portals and gatherable items in a static list shared with the crystal-land policy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The NavMeshAgent required here is fetched in _Init and handed to the SynchronizerSender, so the
/// attribute keeps that GetComponent call from returning null.
/// </summary>
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(NavMeshAgent))]
public class LocalPlayer : Actor, HybridControlInterface
{
    public bool InvertCamera { get; set; }

    private SynchronizerSender  m_SyncSender;

    /// <summary>
    /// Static, so it is shared by every LocalPlayer. _Init passes it to camera creation and then
    /// sets it back to true, so a false value affects only the next camera that is created.
    /// </summary>
    public static bool          ms_ActiveTargetFollwoCamera = true;

    protected bool              m_bInitCamFocused = true;
    
    private LocalInputHandler   m_ManualInputHandler;
    private AIInputHandler      m_AIInputHandler;
    private HybridInputHandler  m_HybridInputHandler;
    protected ELocalCtrlType    m_eCtrlType;

    protected Transform         m_ArrowTransform;
    public bool isSkillNewbie { get; set; }

    private uint        m_curClonedId = 0;
    public  uint        ClonedID { get; set; }

    /// <summary>
    /// Reads the flag that _ApplyCtrlType sets on the manual handler, so it needs
    /// _CreateInputHandler to have run first; before that the handler field is null.
    /// </summary>
    public bool IsHybridInput()
    {
        return m_ManualInputHandler.m_InHybrid;
    }

    private void Awake()
    {
        
    }

    /// <summary>
    /// The proxy must exist before Init, because _Init calls CreateCamera and RefreshBattleHUD on
    /// it; the skill-icon MP check runs last so it sees the initialised actor data.
    /// </summary>
    void Start()
    {
        m_bIsLocalControl = true;
        m_bIsLocalControlDead = true;
        m_ePlayerType = EPlayerType.Local;

        m_JobCfg = JobConfigManager.Instance().GetJobConfigByType((E_JOB_TYPE)MyPlayerInfo.Instance().JobType);
        this.m_LocalActorProxy = new LocalActorProxy(this);
        Init();
        this.RefreshSkillIconEnoughMp();
    }

    /// <summary>
    /// _Init runs only while m_bInitialized is false, but everything after that guard runs on every
    /// call, including the HUD add and both delegate subscriptions.
    /// </summary>
    public virtual void Init()
    {
        if (!m_bInitialized)
        {
            _Init();
        }

        if (GameStatePlay.Instance() != null)
        {
            // PVE, PVP, LocalPvp and Abyss levels start in the Born state; every other level type,
            // and the case with no GameStatePlay, starts straight in Move.
            if (GameStatePlay.Instance().GetLevelType() == ELevelType.PVE
             || GameStatePlay.Instance().GetLevelType() == ELevelType.PVP
             || GameStatePlay.Instance().GetLevelType() == ELevelType.LocalPvp
             || GameStatePlay.Instance().GetLevelType() == ELevelType.Abyss)
            {
                ChangeState(EActorState.Born, true);
            }
            else
            {
                ChangeState(EActorState.Move, true);
            }
        }
        else
            ChangeState(EActorState.Move, true);
            

        m_bInitialized = true;

        m_ActorData.Exp = MyPlayerInfo.Instance().Exp;

        _RefreshExp(false);

        GUIGlobalEvent.Instance().AddBattleHUD(Camera.main, HeadTransform, ID, BattleHUDUI.E_HUDColor_Type.Friend, BattleHUDUI.E_HUDFrame_Type.Player, string.Empty);

        // After a transfer, the rage stored in MyPlayerInfo is restored to both the EX gauge and
        // the actor data; otherwise the gauge starts at 0 out of 100.
        if (isBeFromTrans)
        {
            GUIGlobalEvent.Instance().RefreshEXFillAmount(MyPlayerInfo.Instance().m_Rage, 100);
            ActorData.Rage = MyPlayerInfo.Instance().m_Rage;
        }
        else
            GUIGlobalEvent.Instance().RefreshEXFillAmount(0, 100);
        GamePlayEvent.Instance().PlayerInited(this);
        GUIGlobalEvent.Instance().OnRoleTitleIdChangeDelegate += this.NPCBillboardUI_OnRoleTitleIdChangeDelegate;
        GUIGlobalEventHandler.Instance().OnOpenNPCBillboardUIDelegate += LocalPlayer_OnOpenNPCBillboardUIDelegate;
        this.RecheckState();
    }


    /// <summary>
    /// Removes the same two handlers Init added, so the singleton events no longer call into a
    /// destroyed player.
    /// </summary>
    protected override void OnDestroyForChild()
    {
        base.OnDestroyForChild();
        GUIGlobalEvent.Instance().OnRoleTitleIdChangeDelegate -= this.NPCBillboardUI_OnRoleTitleIdChangeDelegate;
        GUIGlobalEventHandler.Instance().OnOpenNPCBillboardUIDelegate -= LocalPlayer_OnOpenNPCBillboardUIDelegate;
    }


    protected override void _Init()
    {
        // Camera creation is skipped when arriving from a transfer, which leaves the existing
        // camera in place.
        if (!isBeFromTrans)
        {
            m_LocalActorProxy.CreateCamera(ms_ActiveTargetFollwoCamera, InvertCamera);
            ms_ActiveTargetFollwoCamera = true;
        }
        base._Init();

        MyPlayerInfo.Instance().isBeFromTrans = false;

        m_eActorType = EActorType.Player;

        // The sender created here is what Update and SetSynchronizeEnabled use, so neither can run
        // before _Init.
        m_SyncSender = new SynchronizerSender(this, GetComponent<NavMeshAgent>(), transform);

        // With no GameStatePlay instance, synchronization is switched off right after the sender
        // is built.
        if (GameStatePlay.Instance() == null)
        {
            SetSynchronizeEnabled(false);
        }

        _CreateIndicateArrow();

        this.m_LocalActorProxy.RefreshBattleHUD();

        this.ShowTitle();
    }

    /// <summary>
    /// The player billboard is added only while the current game state is the city; in other
    /// states, and when there is no GameDirector, nothing is shown.
    /// </summary>
    private void ShowTitle()
    {
        if (GameDirector.Instance() == null)
        {
            return;
        }
        if (GameDirector.Instance().CurGameState is GameStateCity)
        {
            GUIGlobalEvent.Instance().AddPlayerBillboard(Camera.main, HeadTransform, string.Empty, string.Empty, string.Empty, MyPlayerInfo.Instance().TitleId);
        }
    }
    private void NPCBillboardUI_OnRoleTitleIdChangeDelegate()
    {
        this.ShowTitle();
    }
    private void LocalPlayer_OnOpenNPCBillboardUIDelegate()
    {
        this.ShowTitle();
    }

    /// <summary>
    /// The arrow exists only in PVE levels. Any object already carrying the arrow's name is
    /// destroyed first, so at most one arrow instance is left in the scene.
    /// </summary>
    public void _CreateIndicateArrow()
    {
        if (GameInfo.Instance().LevelType != ELevelType.PVE)
            return;
        GameObject goArrow = Resources.Load("Prefabs/VFX/common/jiantou") as GameObject;
        if (goArrow == null)
        {
            Logger.LogError("Failed to find Prefabs/VFX/common/jiantou");
            return;
        }
        GameObject destObj = GameObject.Find("juesejiantou");
        if (destObj != null)
        {
            GameObject.DestroyImmediate(destObj);
        }
        GameObject goInst = GameObject.Instantiate(goArrow, Position, Rotation) as GameObject;
        m_ArrowTransform = goInst.transform;
        goInst.name = "juesejiantou";
    }

    public void SetSynchronizeEnabled(bool bEnabled)
    {
        m_SyncSender.Enabled = bEnabled;
    }

    /// <summary>
    /// Pure AI is logged as an error but is still stored and applied.
    /// </summary>
    public void SwitchCtrlType(ELocalCtrlType eType)
    {
        if (eType == ELocalCtrlType.AI)
        {
            Logger.LogError("LocalPlayer should not be pure AI CtrlType.");
        }

        m_eCtrlType = eType;

        _ApplyCtrlType(eType);
    }

    /// <summary>
    /// Does nothing until both the manual and AI handlers exist. Manual pauses AI, AI pauses manual
    /// input, and Hybrid runs both through the hybrid handler, which wraps the two. Manual and
    /// Hybrid also reset the Move state; AI does not.
    /// </summary>
    protected virtual void _ApplyCtrlType(ELocalCtrlType eType)
    {
        if (m_ManualInputHandler == null || m_AIInputHandler == null)
            return;
        if (eType == ELocalCtrlType.Manual)
        {
            m_ManualInputHandler.SetPause(false);
            m_AIInputHandler.SetPause(true);
            // Clearing the hybrid flag is what makes IsHybridInput report false again after
            // leaving Hybrid mode.
            m_ManualInputHandler.m_InHybrid = false;

            this.m_InputHandler = m_ManualInputHandler;

            ActorStateBase move = null;
            m_dictStates.TryGetValue(EActorState.Move, out move);
            if (move != null && move is PlayerStateMove)
            {
                (move as PlayerStateMove).Reset();
            }
        }
        else if (eType == ELocalCtrlType.AI)
        {
            m_ManualInputHandler.SetPause(true);
            m_AIInputHandler.SetPause(false);

            this.m_InputHandler = m_AIInputHandler;
        }
        else if (eType == ELocalCtrlType.Hybrid)
        {
            m_ManualInputHandler.SetPause(false);
            m_ManualInputHandler.m_InHybrid = true;
            m_AIInputHandler.SetPause(false);

            m_InputHandler = m_HybridInputHandler;

            ActorStateBase move = null;
            m_dictStates.TryGetValue(EActorState.Move, out move);
            if (move != null && move is PlayerStateMove)
            {
                (move as PlayerStateMove).Reset();
            }
        }
    }

    /// <summary>
    /// Resets the Move state on each of the next two frames. Each time it first checks that a local
    /// player is still registered and that this actor is initialised.
    /// </summary>
    private IEnumerator _DelayResetMoveState()
    {
        yield return null;
        if (ActorManager.Instance().LocalPlayer != null && IsInitialized)
        {
            ActorStateBase moveState = null;
            m_dictStates.TryGetValue(EActorState.Move, out moveState);
            if (moveState != null && moveState is PlayerStateMove)
            {
                (moveState as PlayerStateMove).Reset();
            }
        }
        yield return null;
        if (ActorManager.Instance().LocalPlayer != null && IsInitialized)
        {
            ActorStateBase moveState = null;
            m_dictStates.TryGetValue(EActorState.Move, out moveState);
            if (moveState != null && moveState is PlayerStateMove)
            {
                (moveState as PlayerStateMove).Reset();
            }
        }
    }
    
    /// <summary>
    /// Builds all three handlers, wires the manual and AI ones into the hybrid handler, then
    /// chooses the starting mode. For example, a non-city level with a non-default auto-fight type
    /// gets Hybrid, but an Abyss level whose AbyssAutoBattle VIP value is 0 is forced back to
    /// Manual.
    /// </summary>
    protected override InputHandler _CreateInputHandler()
    {
        m_ManualInputHandler        = new LocalInputHandler(this);
        // Invert is copied once here; later changes to InvertCamera do not reach this handler
        // through this class.
        m_ManualInputHandler.Invert = InvertCamera;

        m_AIInputHandler = new AIInputHandler(this, m_ActorEvent);

        m_HybridInputHandler = new HybridInputHandler(m_ActorEvent);

        m_HybridInputHandler.m_InputHandler = m_ManualInputHandler;
        m_HybridInputHandler.m_AI = m_AIInputHandler;

        if (GameInfo.Instance().LevelType != ELevelType.City && GameInfo.Instance().AutoFightType != EAutoFightType.Default)
        {
            m_eCtrlType = ELocalCtrlType.Hybrid;
        }
        else
            m_eCtrlType = ELocalCtrlType.Manual;
        if(GameInfo.Instance().LevelType == ELevelType.Abyss && Helper.GetMyVipValue(VipPlusConfig.Type.AbyssAutoBattle) == 0)
        {
            m_eCtrlType = ELocalCtrlType.Manual;
        }
        _ApplyCtrlType(m_eCtrlType);

        // Returns whichever handler _ApplyCtrlType just assigned to m_InputHandler.
        return m_InputHandler;
    }

    /// <summary>
    /// Reports false while the AI handler has not been created.
    /// </summary>
    protected override bool _IsAIPaused()
    {
        return m_AIInputHandler != null && m_AIInputHandler.IsPaused();
    }

    /// <summary>
    /// Combat states such as Skill, Hit, HitFly and Die are generic actor states, while Move and
    /// Born use player-specific classes. The Skill state is also kept in m_ReactSkillState.
    /// </summary>
    protected override void _InitStates()
    {
        AddState(EActorState.Move, new PlayerStateMove(this));
        // Special Case:
        m_ReactSkillState = new ActorStateReactSkill(this);
        AddState(EActorState.Skill, m_ReactSkillState);
        AddState(EActorState.Hit, new ActorStateHit(this));
        AddState(EActorState.HitFly, new ActorStateHitFly(this));
        AddState(EActorState.Die, new ActorStateDie(this));
        AddState(EActorState.Born, new PlayerStateBorn(this));
        AddState(EActorState.Relife, new ActorStateRelife(this));
        AddState(EActorState.SimpleAnim, new ActorStateSimpleAnim(this));
        AddState(EActorState.Patrol, new ActorStatePatrol(this));
        AddState(EActorState.Gather, new ActorStateGather(this));

        // IsInCity is copied once when the states are built, and the Move state is also exposed
        // through MoveState.
        PlayerStateMove moveState = m_dictStates[EActorState.Move] as PlayerStateMove;
        moveState.IsInCity = MyPlayerInfo.Instance().IsInCity;
        this.MoveState = moveState;
    }
    public PlayerStateMove MoveState { get; set; }

    /// <summary>
    /// Uses the shared property object from MyPlayerInfo, or builds one from job config 0 when none
    /// exists.
    /// </summary>
    protected override void _InitProperty()
    {
        m_Property = MyPlayerInfo.Instance().Property;

        if (m_Property == null)
        {
            m_Property = new PlayerProperty(JobConfigManager.Instance().GetJobConfigFromCSV(0));
        }

        // 为BUFF清空数值
        if (m_Property != null)
        {
            // Zeroes the BUFF layer for property indices 0 through 67 before the level is applied.
            for (int i = 0; i < 68; i++)
            {
                m_Property.setProperty(E_PROPERTY_ITEM_TYPE.BUFF, (E_PROPERTY)i, 0.0f, false);
            }
            m_Property.upgradeLevel(MyPlayerInfo.Instance().Level);

            // A MaxHP of 0 in MyPlayerInfo means no maximum has been stored yet, so the computed
            // final values are saved. Otherwise the stored maximums override the computed ones.
            if (MyPlayerInfo.Instance().MaxHP == 0)
            {
                MyPlayerInfo.Instance().MaxHP = (uint)m_Property.getFinalProperty(E_PROPERTY.MAX_HP);
                MyPlayerInfo.Instance().MaxMP = (uint)m_Property.getFinalProperty(E_PROPERTY.MAX_MP);
            }
            else
            {
                m_Property.setProperty(E_PROPERTY_ITEM_TYPE.FINAL, E_PROPERTY.MAX_HP, (float)MyPlayerInfo.Instance().MaxHP, false);
                m_Property.setProperty(E_PROPERTY_ITEM_TYPE.FINAL, E_PROPERTY.MAX_MP, (float)MyPlayerInfo.Instance().MaxMP, false);
            }

            // Current HP and MP in the FINAL layer always start at the maximum.
            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.FINAL, E_PROPERTY.HP, MyPlayerInfo.Instance().MaxHP, false);
            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.FINAL, E_PROPERTY.MP, MyPlayerInfo.Instance().MaxMP, false);
        }
    }

    protected override void _InitActorData()
    {
        base._InitActorData();

        m_ActorData.Level = MyPlayerInfo.Instance().Level;

        m_ActorData.Meditation = m_Property.getFinalProperty(E_PROPERTY.MEDITATION);

        // Unless the server controls the level or the player came from a transfer, the stored
        // current HP and MP are refilled to maximum before they are copied into the actor data.
        if (!GameInfo.Instance().IsServerControl && !isBeFromTrans)
        {
            MyPlayerInfo.Instance().CurrHP = MyPlayerInfo.Instance().MaxHP;
            MyPlayerInfo.Instance().CurrMP = MyPlayerInfo.Instance().MaxMP;
        }

        // The uint values from MyPlayerInfo are cast to int for the actor data.
        m_ActorData.HP = (int)MyPlayerInfo.Instance().CurrHP;
        m_ActorData.MaxHP = (int)MyPlayerInfo.Instance().MaxHP;
        m_ActorData.MP = (int)MyPlayerInfo.Instance().CurrMP;
        m_ActorData.MaxMP = (int)MyPlayerInfo.Instance().MaxMP;
    }

    /// <summary>
    /// HP and MP are clamped into the range 0 to max before the shared update runs. For example, HP
    /// 1200 with MaxHP 1000 becomes 1000, and -5 becomes 0.
    /// </summary>
    void Update()
    {
        if (ActorData.HP > ActorData.MaxHP)
        {
            ActorData.HP = ActorData.MaxHP;
        }
        else if (ActorData.HP < 0)
        {
            ActorData.HP = 0;
        }

        if (ActorData.MP > ActorData.MaxMP)
        {
            ActorData.MP = ActorData.MaxMP;
        }
        else if (ActorData.MP < 0)
        {
            ActorData.MP = 0;
        }

        _Update();

        m_SyncSender.Update();

        // Clearing these flags every frame limits HP and MP regain from damage to at most one of
        // each per frame in OnAttacked.
        m_bDmgToHPEffected = false;
        m_bDmgToMPEffected = false;
    }

    /// <summary>
    /// m_fAngularSpeed is passed to RotateTowards as degrees per second. Once the player is within
    /// 1 degree of the target it stops turning without snapping, and the speed goes back to 1440.
    /// </summary>
    protected override void _UpdateRotation()
    {
        if (!m_bRotateToTarget)
            return;

        float fAngle = Quaternion.Angle(m_Transform.rotation, m_TargetRotation);
        if (fAngle > 1)
        {
            m_Transform.rotation = Quaternion.RotateTowards(m_Transform.rotation, m_TargetRotation, m_fAngularSpeed * Time.deltaTime);
        }
        else
        {
            m_fAngularSpeed = 1440.0f;
            m_bRotateToTarget = false;
        }
    }

    /// <summary>
    /// The arrow block runs only when the arrow exists, which happens only in PVE. The arrow
    /// follows the player's position every frame.
    /// </summary>
    void LateUpdate()
    {
        if (m_CurrState != null)
        {
            m_CurrState.LateUpdate();
        }

        m_AnimProxy.LateUpdate();

        if (m_ArrowTransform != null && m_ActorData != null && _Level.Instance() != null)
        {
            m_ArrowTransform.position = Position;

            // Only in Manual mode does this code re-pick an enemy within range 1000 when the
            // current one is missing or dead; in Hybrid mode the stored enemy is used as it is.
            if (m_eCtrlType == ELocalCtrlType.Manual)
            {
                if (m_ActorData.Enemy == null || !m_ActorData.Enemy.IsAlive) 
                {
                    m_ActorData.Enemy = BattleHelper.SelectEnemy(this, 1000.0f);
                }
            }

            if (m_ActorData.Enemy != null)
            {
                _ArrowPointToTarget(m_ActorData.Enemy.Position);
            }
            else
            {
                // The path flag is cached and looked up again only when there is none or its
                // region differs from the current one. With neither an enemy nor a flag, the arrow
                // is hidden.
                if (m_CurrFlag == null || m_CurrFlag.m_RegionID != _Level.Instance().GetCurrentRegion())
                {
                    m_CurrFlag = PathFlag.GetPathFlag(_Level.Instance().GetCurrentRegion());
                }

                if (m_CurrFlag)
                {
                    _ArrowPointToTarget(m_CurrFlag.m_Transform.position);
                }
                else
                {
                    m_ArrowTransform.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The arrow is turned horizontally toward the target by flattening the direction to y = 0. The
    /// slerp factor is 180 times Deg2Rad times deltaTime, about 0.052 at 60 fps, so each frame
    /// covers that fraction of the remaining turn.
    /// </summary>
    void _ArrowPointToTarget(Vector3 target)
    {
        m_ArrowTransform.gameObject.SetActive(true);

        Vector3 dir = target - Position;
        dir.y = 0.0f;

        // When the target is within 0.001 units there is no usable direction, so the arrow is
        // shown but its rotation is left unchanged.
        if (Vector3.Distance(target, Position) < 0.001f)
        {
            return;
        }

        dir.Normalize();

        Quaternion target_rot = Quaternion.LookRotation(dir);

        m_ArrowTransform.rotation = Quaternion.Slerp(m_ArrowTransform.rotation, target_rot, 180.0f * Mathf.Deg2Rad * Time.deltaTime);
    }

    void FixedUpdate()
    {
        _FixedUpdate();

        m_LocalActorProxy.FixedUpdate();
    }

    //***************************************
    // 复活等导致位置、动画状态改变应调用此接口
    public override void ResetMoveState()
    {
        ActorStateBase move = null;
        if (m_dictStates.TryGetValue(EActorState.Move, out move))
        {
            var stateMove = move as PlayerStateMove;
            if (stateMove != null)
            {
                stateMove.Reset();
            }
        }
    }

    /// <summary>
    /// After the base revive, the maximums stored in MyPlayerInfo are written back to the property
    /// and actor data, and HP and MP are refilled to those values. The relife voice plays only for
    /// a coin revive.
    /// </summary>
    public override void Relife(bool bCoin = false)
    {
        base.Relife(bCoin);

        var pi = MyPlayerInfo.Instance();
        var propery = pi.Property;
        propery.setProperty(E_PROPERTY_ITEM_TYPE.FINAL, E_PROPERTY.MAX_HP, pi.MaxHP, false);
        propery.setProperty(E_PROPERTY_ITEM_TYPE.FINAL, E_PROPERTY.MAX_MP, pi.MaxMP, false);
        ActorData.HP = (int)pi.MaxHP;
        ActorData.MaxHP = (int)pi.MaxHP;
        ActorData.MP = (int)pi.MaxMP;
        ActorData.MaxMP = (int)pi.MaxMP;

        m_LocalActorProxy.Relife(bCoin);

        if (bCoin)
        {
            BattleHelper.PlayVoice(m_JobCfg.VoiceRelife);
        }
    }

    /// <summary>
    /// If this hit kills the player while rage is active, the rage is ended so the EX button and
    /// gauge are refreshed.
    /// </summary>
    public override void SubtractHP(Actor attacker, int iDamage, int iHP = -1, ECriticalType eCrit = ECriticalType.Default)
    {
        base.SubtractHP(attacker, iDamage, iHP, eCrit);

        m_LocalActorProxy.SubtractHP(iDamage, iHP, eCrit);

        if (!IsAlive && ActorData.InRage)
        {
            EndRage();
        }
    }

    public override void SubtractHPSync(Actor attacker, int iDamage, int iHP = -1, ECriticalType eCrit = ECriticalType.Default)
    {
        base.SubtractHPSync(attacker, iDamage, iHP, eCrit);
        m_LocalActorProxy.SubtractHPSync(iDamage, iHP, eCrit);
    }

    public override void AddHP(int iHP)
    {
        base.AddHP(iHP);
        m_LocalActorProxy.AddHP(iHP);
    }

    public override void AddMP(int iMP)
    {
        base.AddMP(iMP);
        m_LocalActorProxy.AddMP(iMP);
    }

    /// <summary>
    /// Passes the current HP as the amount to the proxy's AddHP.
    /// </summary>
    public void notifyHpChange()
    { 
        m_LocalActorProxy.AddHP(ActorData.HP);
    }

    public override void SubtractMP(int iMP, int iCurrValue = -1)
	{
		base.SubtractMP(iMP, iCurrValue);
		m_LocalActorProxy.SubtractMP(iMP, iCurrValue);
	}

    public void RefreshSkillIconEnoughMp()
    {
        this.m_LocalActorProxy.RefreshSkillIconEnoughMp();
    }

	public override bool HaveEnoughMp(int iSlotID)
	{
		return this.m_LocalActorProxy.HaveEnoughMp(iSlotID);
	}

    /// <summary>
    /// The stored experience becomes the given running total uiCurrExp, which is written to both
    /// the actor data and MyPlayerInfo before the bar is refreshed with its effect.
    /// </summary>
    public override void AddExp(uint uiExp, uint uiCurrExp)
    {
        m_ActorData.Exp = (int)uiCurrExp;
        MyPlayerInfo.Instance().Exp = (int)uiCurrExp;

        _RefreshExp(true);
    }

    /// <summary>
    /// The level-up effect is parented to the player so it moves with them. The new level's maximum
    /// HP and MP also become the current values, so leveling up is a full refill, and the HUD and
    /// HP warning are then updated.
    /// </summary>
    public override void LevelUp(int iLevel)
    {
        m_ActorData.Level = iLevel;

        _RefreshExp(false);

        VFX vfx = BattleHelper.PlayVFX(GamePlayConfig.LEVEL_UP_VFX, 3.0f, Position, Rotation);
        if (vfx != null)
        {
            vfx.Transform.parent = transform;
        }

        MyPlayerInfo pi = MyPlayerInfo.Instance();
        pi.Level = iLevel;
        m_Property.upgradeLevel(iLevel);
        ActorData.HP = ActorData.MaxHP = (int)m_Property.getFinalProperty(E_PROPERTY.MAX_HP);
        ActorData.MP = ActorData.MaxMP = (int)m_Property.getFinalProperty(E_PROPERTY.MAX_MP);
        GUIGlobalEvent.Instance().RefreshBattleHp(ActorData.HP, ActorData.MaxHP);
        BattleHelper.HpWarning (ActorData.HP, ActorData.MaxHP);
        GUIGlobalEvent.Instance().RefreshBattleMp(ActorData.MP, ActorData.MaxMP);

        GUIGlobalEvent.Instance().RefreshHeroInfo((E_JOB_TYPE)pi.JobType, pi.Name, pi.Level);

		// 播放声音
		GUISFXHelper.PlaySFX(E_SfxType.zhanxin_chenggong);
	}

    /// <summary>
    /// MaxExp is taken again from the current level, so callers set the level before calling this.
    /// </summary>
    protected void _RefreshExp(bool showEffect)
    {
        m_ActorData.MaxExp = ActorHelper.CalcLevelExp(m_ActorData.Level);

        GUIGlobalEvent.Instance().RefreshExp(m_ActorData.Exp, m_ActorData.MaxExp, showEffect);
    }

    private uint        m_uiDamageAccum;
    private bool        m_bDmgToHPEffected;
    private bool        m_bDmgToMPEffected;

    /// <summary>
    /// After base handling and statistics, killing a monster while not in rage adds that monster's
    /// rage points, capped at 100. For example, rage 90 plus 15 becomes 100, and the EX button is
    /// enabled unless the server controls the level.
    /// </summary>
    public override void OnAttacked(Actor defender, ReactSkillConfig skill, uint uiDamage, ECriticalType eCrit, bool bBlock, bool bDodge)
    {
        base.OnAttacked(defender, skill, uiDamage, eCrit, bBlock, bDodge);

        if (LevelStatistics.Instance() != null)
        {
            LevelStatistics.Instance().OnDamage(this, defender, uiDamage, eCrit, bBlock, bDodge);
        }

        if (!m_ActorData.InRage && m_ActorData.Rage < 100 && !defender.IsAlive && defender.ActorType == EActorType.Monster)
        {
            m_ActorData.Rage += ((defender as Monster).MonsterCfg.RagePoint);

            GUIGlobalEvent.Instance().PlayEXFVXAnimation(defender.HeadTransform);

            if (m_ActorData.Rage >= 100)
            {
                m_ActorData.Rage = 100;

                if (!GameInfo.Instance().IsServerControl)
                {
                    GUIGlobalEvent.Instance().ActiveEXButton(true);
                }
            }

            GUIGlobalEvent.Instance().RefreshEXFillAmount(m_ActorData.Rage, 100);
        }

        GamePlayEvent.Instance().LocalPlayerMakeDamage(defender, skill, uiDamage);

        // Slow-motion on hit is applied only when the skill gives both a frame count and a nonzero
        // time scale.
        if (skill.HitTimeScaleFrames > 0 && skill.HitTimeScale != 0.0f)
        {
            StartCoroutine(_DelayChangeTimeScale(skill.HitTimeScale, skill.HitTimeScaleFrames));
        }

        if (!GameInfo.Instance().IsServerControl)
        {
            if (!m_bDmgToHPEffected)
            {
                // The chance to regain HP is the DMG_TO_HP property, and the amount is
                // DMG_TO_HP_PER plus 0.05 of the damage. For example, with a chance of 0.2 and a
                // percent of 0.1, a 1000-damage hit that passes the roll restores 150 HP. Zero
                // damage and uint.MaxValue never trigger it.
                float fHpProp = Property.getFinalProperty(E_PROPERTY.DMG_TO_HP);
                float fHpPer = Property.getFinalProperty(E_PROPERTY.DMG_TO_HP_PER) + 0.05f;

                bool bEffect = UnityEngine.Random.value <= fHpProp;
                if (bEffect && uiDamage > 0 && uiDamage != uint.MaxValue)
                {
                    int iHp = (int)(uiDamage * fHpPer);
                    AddHP(iHp);

                    GUIGlobalEvent.Instance().SetPlayerCure(iHp);

                    m_bDmgToHPEffected = true;
                }
            }

            if (!m_bDmgToMPEffected)
            {
                // MP regain works the same way: ATK_MP_RECOVER is the chance, and ATK_TO_MP_PER
                // plus 0.05 is the fraction of the damage restored as MP.
                float fMpProp = Property.getFinalProperty(E_PROPERTY.ATK_MP_RECOVER);
                float fMpPer = Property.getFinalProperty(E_PROPERTY.ATK_TO_MP_PER) + 0.05f;

                bool bEffect = UnityEngine.Random.value <= fMpProp;
                if (bEffect && uiDamage > 0 && uiDamage != uint.MaxValue)
                {
                    int iMp = (int)(uiDamage * fMpPer);
                    AddMP(iMp);

                    m_bDmgToMPEffected = true;
                }
            }
        }


        // This is a uint running total and is never reset by the code shown; in C#'s default
        // unchecked context it wraps past uint.MaxValue.
        m_uiDamageAccum += uiDamage;

        if (Logger.ms_bEnabled) Logger.Log("造成伤害:" + uiDamage);
        if (Logger.ms_bEnabled) Logger.Log("累计伤害:" + m_uiDamageAccum);
    }

    /// <summary>
    /// A hurt record is added only when the client controls the level, the attacker is a monster
    /// and reporting is on. With the all-hurt or random-hurt options every monster hit is recorded;
    /// with any other option only boss hits are.
    /// </summary>
    public override MobileHurtInfo BeAttacked(Actor attacker, ReactSkillConfig skill, uint uiDamage, ECriticalType eCrit, bool bBlock, bool bDodge)
    {
        MobileHurtInfo hurtInfo = base.BeAttacked(attacker, skill, uiDamage, eCrit, bBlock, bDodge);

        if (!GameInfo.Instance().IsServerControl && attacker.ActorType == EActorType.Monster
            && GameInfo.Instance().ReportOption != EMobileSoloReportOption.SOLO_REPORT_OPTION_NONE)
        {
            Monster monster = attacker as Monster;

            if (GameInfo.Instance().ReportOption == EMobileSoloReportOption.SOLO_REPORT_STATICTIC_ALLHURT
            || GameInfo.Instance().ReportOption == EMobileSoloReportOption.SOLO_REPORT_STATISTIC_RANDOMHURT
            || monster && monster.MonsterType == EMonsterType.Boss)
            {

                if(LevelStatistics.Instance().ReportHurtInfoList == null)
                    LevelStatistics.Instance().ReportHurtInfoList = new List<ReportHurtInfo>();


                ReportHurtInfo st = new ReportHurtInfo();
                st.atkerID = attacker != null ? attacker.ID : 0;
                st.damage = (int)uiDamage;
                st.defenderID = ID;

                // The flags start from the base hurt info. Critical sets bit 0 (value 1),
                // ExCritical sets bit 3 (value 8), and a block sets bit 2 (value 4).
                st.infoFlag = hurtInfo.infoFlag;

                if (eCrit == ECriticalType.Critical)
                {
                    st.infoFlag |= (1 << 0x000);
                }

                if (eCrit == ECriticalType.ExCritical)
                {
                    st.infoFlag |= (1 << 0x003);
                }

                if (bBlock)
                {
                    st.infoFlag |= (1 << 0x002);
                }
                // With no skill, the hit counts as a normal attack with skill ID 0.
                st.isNormalSkill = skill != null ? skill.IsNormalAttack : true;

                if (attacker.ActorType == EActorType.Monster)
                {
                    st.resMonsterTypeID = (uint)(attacker as Monster).MonsterCfg.ID;
                }
                st.skillTypeID = skill != null ? skill.ID : 0;

                LevelStatistics.Instance().AddReportHurtInfo(st);
            }

        }

        return hurtInfo;
    }
    
    /// <summary>
    /// Waits for the given number of end-of-frame points before restoring a time scale of 1. It
    /// restores only if the scale is still the one it set, so a newer slow-motion set in between is
    /// kept.
    /// </summary>
    private IEnumerator _DelayChangeTimeScale(float fScale, int iFrames)
    {
        Time.timeScale = fScale;

        int iWait = 0;
        while (iWait < iFrames)
        {
            yield return new WaitForEndOfFrame();
            ++iWait;
        }

        if (Time.timeScale == fScale)
        {
            Time.timeScale = 1.0f;
        }
    }

    /// <summary>
    /// Only the first live pet owned by this player, in dictionary order, is moved along with it.
    /// </summary>
    public override void OnTeleport(Vector3 position)
    {
        base.OnTeleport(position);

        // 相关宠物也被传送
        foreach (Pet petObj in ActorManager.Instance().Pets.Values)
        {
            if (petObj.IsAlive && petObj.Master == this)
            {
                petObj.OnTeleport(position);
                break;
            }
        }

        // When this player is the AI controller, every live AI-controlled remote player is
        // teleported to the same spot.
        if (ID == GameInfo.Instance().AIControllerID)
        {
            foreach (RemotePlayer remoteObj in ActorManager.Instance().RemotePlayers.Values)
            {
                if (remoteObj.PlayerType == EPlayerType.AIRemote && remoteObj.IsAlive)
                {
                    remoteObj.OnTeleport(position);
                }
            }
        }

        // Clearing the trigger flag stops OpenWorldMapIfInTrigger from acting on a trigger left
        // behind by the teleport.
        m_bIsInTrigger = false;

        BattleHelper.PlaySFX("Teleporter");
    }

    /// <summary>
    /// Registers a callback that hides the loading UI, then reports the elapsed fraction each
    /// frame. Because time is added after each yield, the last value sent can go past 1; with an
    /// elapsed time of 0 the loop never runs.
    /// </summary>
    private IEnumerator _DelayCloseLoadingUI(float fElapsed)
    {
        float fT = 0.0f;
        ComponentSingleton<LoadingUI>.Ins.AttachEndCallbackEvent(() =>
        {
            ComponentSingleton<LoadingUI>.Ins.Hide();
        });

        while (fT < fElapsed)
        {
            yield return null;
            fT += Time.deltaTime;

            GUIGlobalEvent.Instance().RefreshLoadingSlider(fT / fElapsed);
        }
    }

    public bool         m_bIsInTrigger;
    public Collider     m_TriggerCollider;

    /// <summary>
    /// Any trigger sets the in-trigger flag and collider, whatever the object is. The branches that
    /// follow depend on whether the player is in the city, in a SacredRuins level, or somewhere
    /// else.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        m_bIsInTrigger = true;
        m_TriggerCollider = other;

        if (MyPlayerInfo.Instance().IsInCity && other.gameObject.name == "portal")
        {
            // The world map opens only when it is not already showing and no global cooldown is
            // running; the cooldown is toggled right away so a second enter does not open it
            // twice. The sound, the delayed move and the path-finding reset happen in every case.
            if (!ComponentSingleton<WorldMapUI>.Ins.IsShowAndActive() && !GUIHelper.InGCD())
            {
                GUIHelper.ToggleGCD();
                ComponentSingleton<NewbieUI>.Ins.Hide();

                WorldMapManager.Instance().OnEnter();
            }

            GUISFXHelper.PlaySFX(E_SfxType.chuansongmen);
            StartCoroutine(_DelayTeleportToSafePos());

            TaskHandler.Instance(true).ResetPathFinding();
        }
        else if (GameInfo.Instance().LevelType == ELevelType.SacredRuins)
        {
            SacredRuinsGatherableItem item = other.GetComponent<SacredRuinsGatherableItem>();
            if (item)
            {
                item.ShowGatherButton(true);
            }
        }
        else
        {
            // Gather once each time.
            // Change : Server have change the gather times, so we need to check the time to show the interface.
            if(MyPlayerInfo.Instance().CrystalGatherLeftTimes> 0)
            {
                GatherableItem item = other.GetComponent<GatherableItem>();
                if (item)
                {
                    item.ShowGatherButton(true);
                    item.SetTriggerState(true);
                    if (GamePolicyCrystalLand.m_GatherItem == null)
                    {
                        GamePolicyCrystalLand.m_GatherItem = new List<GatherableItem>();
                    }
                    GamePolicyCrystalLand.m_GatherItem.Add(item);
                }
            }
        }
    }
   

    /// <summary>
    /// Called at the end of Init. In CrystalLand it hides the button and trigger state of every
    /// listed item still in the Idle state, but it leaves those items in the list.
    /// </summary>
    void RecheckState()
    {
        if(GameInfo.Instance().LevelType == ELevelType.CrystalLand)
        {
            if(GamePolicyCrystalLand.m_GatherItem != null)
            {
                for(int i = 0;i < GamePolicyCrystalLand.m_GatherItem.Count;i++)
                {
                    if(GamePolicyCrystalLand.m_GatherItem[i]!= null && GamePolicyCrystalLand.m_GatherItem[i].m_state == GatherableItem.EState.Idle)
                    {
                        GamePolicyCrystalLand.m_GatherItem[i].ShowGatherButton(false);
                        GamePolicyCrystalLand.m_GatherItem[i].SetTriggerState(false);
                    }
                }
            }            
        }
    }

    /// <summary>
    /// After half a second the player is moved to fixed coordinates away from the portal, and the
    /// trigger state is cleared.
    /// </summary>
    private IEnumerator _DelayTeleportToSafePos()
    {
        yield return new WaitForSeconds(0.5f);
        Position = new Vector3(0.145f, 0.123f, 10.4f);

        m_bIsInTrigger = false;
        m_TriggerCollider = null;
    }

    /// <summary>
    /// In the city, leaving a trigger only clears the flags. Elsewhere the item's button is hidden
    /// whatever the number of gather attempts left, and crystal items are also taken out of the
    /// shared list.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        m_bIsInTrigger = false;
        m_TriggerCollider = null;
        if (!MyPlayerInfo.Instance().IsInCity)
        {
            if (GameInfo.Instance().LevelType == ELevelType.SacredRuins)
            {
                SacredRuinsGatherableItem item = other.GetComponent<SacredRuinsGatherableItem>();
                if (item)
                {
                    item.ShowGatherButton(false);
                }
            }
            else
            {
                GatherableItem item = other.GetComponent<GatherableItem>();
                if (item)
                {
                    item.ShowGatherButton(false);
                    item.SetTriggerState(false);

                    if (GamePolicyCrystalLand.m_GatherItem != null)
                    {
                        GamePolicyCrystalLand.m_GatherItem.Remove(item);
                    }
                }
            }
        }
    }
    
	/// <summary>
	/// Works for any trigger the player is standing in, not only portals, because OnTriggerEnter
	/// sets the flag for every collider.
	/// </summary>
	public void OpenWorldMapIfInTrigger()
	{
		if (m_bIsInTrigger)
		{
			WorldMapManager.Instance().OnEnter();
		}
	}

    /// <summary>
    /// A second call while rage is already active is ignored, so the base rage setup is not run
    /// again.
    /// </summary>
    public override void BeginRage(float fElapsed)
    {
        if (ActorData.InRage)
        {
            return;
        }

        base.BeginRage(fElapsed);

        GUIGlobalEvent.Instance().ActiveEXButton(false);
    }

    /// <summary>
    /// Besides ending rage, this disables the EX button and redraws the gauge from the rage value
    /// left after the base call.
    /// </summary>
    public override void EndRage()
    {
        base.EndRage();

        GUIGlobalEvent.Instance().ActiveEXButton(false);
        GUIGlobalEvent.Instance().RefreshEXFillAmount(ActorData.Rage, 100);
    }
}
