/*
 * Drives every fighting actor. _Init builds the helper objects, then calls the virtual steps for
 * states, property and actor data, and creates the input handler, and only after that does _Update
 * begin ticking input, the current state, buffs and rotation each frame. States are stored by kind
 * and switched through ChangeState, which lets the current state veto a change and runs exit
 * before enter. HP changes go through SubtractHP for local hits and SubtractHPSync for server
 * values; both mark the actor dead only once and move it to the Die state. ActorData, the
 * blackboard and ActorEvent are shared with the AI partial, the states and the input handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Everything that stands and fights in a level: players, monsters, pets, NPCs. It holds the
/// actor's config, battle data and property, runs a state machine of ActorStateBase states
/// (Move, Skill, Hit, Die, ...) and takes its requests from an InputHandler (touch, AI or sync).
/// Subclasses fill the states, property and data in the _Init* steps.
/// </summary>
public partial class Actor : MonoBehaviour
{
    #region Members
    protected uint m_uiID;
    protected ulong m_ulRoleID;
    protected ActorConfig m_ActorConfig;
    protected JobConfig m_JobCfg;
    /// <summary>
    /// Created along with the object, so ActorData is non-null even before _Init.
    /// </summary>
    protected ActorData m_ActorData = new ActorData();
    /// <summary>
    /// Nothing in this class assigns it; a subclass sets it in _InitProperty, and _InitActorData
    /// does nothing while it is null.
    /// </summary>
    protected ActorProperty m_Property;
    protected ActorEvent m_ActorEvent;
    protected InputHandler m_InputHandler;
    protected ActorAnimProxy m_AnimProxy;
    protected ActorLocomotion m_Locomotion;
    /// <summary>
    /// One state per kind. AddState overwrites an existing entry and ChangeState fails for kinds
    /// that were never added.
    /// </summary>
    protected Dictionary<EActorState, ActorStateBase> m_dictStates = new Dictionary<EActorState, ActorStateBase>();
    /// <summary>
    /// Null until the first successful ChangeState, so the first change skips the veto and OnExit.
    /// </summary>
    protected ActorStateBase m_CurrState;
    protected ActorStateReactSkill m_ReactSkillState;
    protected BlackBoard m_BlackBoard = new BlackBoard();
    protected BuffHandler m_BuffHandler;
    protected HitHandler m_HitHandler;
    public LinkEffect m_LinkEffect;
    protected GameObject m_HeadDummy;
    protected Transform m_Transform;
    protected PathFlag m_CurrFlag;

    protected EActorType m_eActorType = EActorType.Unknow;
    protected EPlayerType m_ePlayerType = EPlayerType.Unknow;
    protected bool m_bIsLocalControl;
    /// <summary>
    /// Read only in SubtractHP, where it decides whether a local death is reported to the server.
    /// </summary>
    protected bool m_bIsLocalControlDead;
    protected bool m_bInitialized;
    /// <summary>
    /// Starts true. It is cleared only by the two HP-subtract paths on death, and set again by
    /// AddHP when HP ends up positive and by Relife.
    /// </summary>
    protected bool m_bIsAlive = true;

    protected bool m_bRotateToTarget;
    protected Quaternion m_TargetRotation = Quaternion.identity;
    /// <summary>
    /// Degrees per second. At 60 frames per second and time scale 1 a turn advances 24 degrees per
    /// frame, so a 180 degree turn takes 8 frames.
    /// </summary>
    protected float m_fAngularSpeed = 1440.0f;

    public LocalActorProxy m_LocalActorProxy;

    /// <summary>
    /// Multiplies DeltaTime, which in turn scales the unbeatable countdown and the rotation speed.
    /// </summary>
    private float m_fTimeScale = 1.0f;
    private float m_fUnbeatableElapsed;
    /// <summary>
    /// Kept even when there is no input handler, so IsInputPaused still reports the pause.
    /// </summary>
    private bool m_bInputPaused;
    #endregion

    #region Properties
    public uint ID
    {
        get { return m_uiID; }
        set { m_uiID = value; }
    }

    public ulong RoleID
    {
        get { return m_ulRoleID; }
        set { m_ulRoleID = value; }
    }

    public ActorConfig ActorCfg
    {
        get { return m_ActorConfig; }
        set { m_ActorConfig = value; }
    }

    public JobConfig JobCfg
    {
        get { return m_JobCfg; }
        set { m_JobCfg = value; }
    }

    public ActorData ActorData
    {
        get { return m_ActorData; }
    }

    public ActorProperty Property
    {
        get { return m_Property; }
    }

    public ActorEvent ActorEvent
    {
        get
        {
            // Created lazily here, and _Init reuses the same instance, so anything that subscribed
            // before _Init stays subscribed.
            if (m_ActorEvent == null)
                m_ActorEvent = new ActorEvent();
            return m_ActorEvent;
        }
    }

    public ActorAnimProxy AnimationProxy
    {
        get { return m_AnimProxy; }
    }

    public ActorLocomotion Locomotion
    {
        get { return m_Locomotion; }
    }

    public BuffHandler BuffHandler
    {
        get { return m_BuffHandler; }
    }

    public HitHandler HitHandler
    {
        get { return m_HitHandler; }
    }

    public BlackBoard BlackBoard
    {
        get { return m_BlackBoard; }
    }

    public EActorType ActorType
    {
        get { return m_eActorType; }
    }

    public EPlayerType PlayerType
    {
        get { return m_ePlayerType; }
        set { m_ePlayerType = value; }
    }

    public bool LocalControl
    {
        get { return m_bIsLocalControl; }
        set { m_bIsLocalControl = value; }
    }

    public bool LocalControlDead
    {
        get { return m_bIsLocalControlDead; }
    }

    public bool IsInitialized
    {
        get { return m_bInitialized; }
    }

    public bool IsAlive
    {
        get { return m_bIsAlive; }
        set { m_bIsAlive = value; }
    }

    public ActorStateBase CurrState
    {
        get { return m_CurrState; }
    }

    /// <summary>The current state's kind, Unknow before the first state.</summary>
    public EActorState State
    {
        get { return m_CurrState != null ? m_CurrState.GetActorState() : EActorState.Unknow; }
    }

    public Transform Transform
    {
        get
        {
            // Caches Unity's transform on first use.
            if (m_Transform == null)
                m_Transform = transform;
            return m_Transform;
        }
    }

    public Vector3 Position
    {
        get { return Transform.position; }
        set { Transform.position = value; }
    }

    public Quaternion Rotation
    {
        get { return Transform.rotation; }
        set { Transform.rotation = value; }
    }

    /// <summary>Where the HUD (HP bar, name, hints) hangs: a dummy at the config height.</summary>
    public Transform HeadTransform
    {
        get
        {
            // The dummy is created on demand if this is read before _Init; _Init's own call then
            // returns early.
            if (m_HeadDummy == null)
                _CreateHeadDummy();
            return m_HeadDummy.transform;
        }
    }

    /// <summary>Rotation the actor turns to over the next frames at its angular speed.</summary>
    public Quaternion TargetRotation
    {
        get { return m_TargetRotation; }
        set
        {
            // Setting a target also starts the turn; _UpdateRotation clears the flag once the
            // target is reached.
            m_TargetRotation = value;
            m_bRotateToTarget = true;
        }
    }

    public bool RotateToTarget
    {
        get { return m_bRotateToTarget; }
        set { m_bRotateToTarget = value; }
    }

    public float TimeScale
    {
        get { return m_fTimeScale; }
        set { m_fTimeScale = value; }
    }

    /// <summary>This actor's frame time: the world's, scaled by the actor's own time scale.</summary>
    public float DeltaTime
    {
        // For example, a frame of 0.02 s at time scale 0.5 gives 0.01 s.
        get { return Time.deltaTime * m_fTimeScale; }
    }

    public float Speed
    {
        // The config speed is used only if the data object is null, and 0 if the config is missing
        // too.
        get { return m_ActorData != null ? m_ActorData.Speed : (m_ActorConfig != null ? m_ActorConfig.Speed : 0f); }
    }

    /// <summary>Move clips play faster as the speed grows over the config's speed.</summary>
    public float MoveAnimSpeed
    {
        get
        {
            // Guards against dividing by zero. A data speed of 6 over a config speed of 4 gives
            // 1.5, and any missing piece gives 1.
            if (m_ActorConfig == null || m_ActorConfig.Speed <= 0f || m_ActorData == null)
                return 1f;
            return m_ActorData.Speed / m_ActorConfig.Speed;
        }
    }

    private string m_strReactableAI;

    /// <summary>The AI script (Reactable) the actor runs: its config's unless one is set.</summary>
    public string ReactableAI
    {
        // Setting null falls back to the config's script again.
        get { return m_strReactableAI ?? (m_ActorConfig != null ? m_ActorConfig.ReactableAI : null); }
        set { m_strReactableAI = value; }
    }

    public string SpawnAnim { get; set; }
    public bool isBeFromTrans { get; set; }
    public Wing Wing { get; set; }
    public Actor CloneMaster { get; set; }
    public float CloneDuration { get; set; }
    public float CloneFactor { get; set; }
    public Actor SummonBy { get; set; }
    public bool Special { get; set; }

    // Immortal: HP never drops below 1. Unbeatable: hits are ignored, for UnbeatableElapsed
    // seconds when that is set.
    public bool Immortal { get; set; }
    public bool Unbeatable { get; set; }

    public float UnbeatableElapsed
    {
        get { return m_fUnbeatableElapsed; }
        set { m_fUnbeatableElapsed = value; }
    }

    /// <summary>The point the camera follows on this actor: its root.</summary>
    public Transform CamFocus
    {
        get { return Transform; }
    }
    #endregion

    #region Init
    /// <summary>
    /// Order matters. Helpers come first, _InitActorData must follow _InitProperty because it reads
    /// m_Property, and m_bInitialized is set last, so _Update and IsActived stay off until every
    /// step has run.
    /// </summary>
    protected virtual void _Init()
    {
        m_Transform = transform;
        if (m_ActorData == null)
            m_ActorData = new ActorData();
        if (m_ActorEvent == null)
            m_ActorEvent = new ActorEvent();
        // The animation proxy and locomotion are always replaced, while the buff and hit handlers
        // keep any instance that already exists.
        m_AnimProxy = new ActorAnimProxy(this);
        m_Locomotion = new ActorLocomotion(this);
        if (m_BuffHandler == null)
            m_BuffHandler = new BuffHandler(this);
        if (m_HitHandler == null)
            m_HitHandler = new HitHandler(this);

        _InitStates();
        _InitProperty();
        _InitActorData();
        m_InputHandler = _CreateInputHandler();
        _CreateHeadDummy();
        m_bInitialized = true;
    }

    private void _CreateHeadDummy()
    {
        if (m_HeadDummy != null)
            return;
        m_HeadDummy = new GameObject("HeadDummy");
        // Parented to the actor so it follows movement. The position is set in world space after
        // parenting: an actor at y = 0 with height 2 gets its dummy at y = 2.
        m_HeadDummy.transform.parent = Transform;
        // A height of 2 is used when there is no config.
        float fHeight = m_ActorConfig != null ? m_ActorConfig.Height : 2.0f;
        m_HeadDummy.transform.position = Transform.position + new Vector3(0, fHeight, 0);
    }

    protected virtual InputHandler _CreateInputHandler()
    {
        // The base actor has no input. While this is null, _Update skips input and SetInputPaused
        // only records the flag.
        return null;
    }

    protected virtual void _InitStates()
    {
    }

    protected virtual void _InitProperty()
    {
    }

    /// <summary>HP, MP and speed from the property's final values.</summary>
    protected virtual void _InitActorData()
    {
        if (m_Property == null)
            return;
        // The cast truncates, so a final MAX_HP of 1234.9 becomes 1234. HP and MP both start full.
        m_ActorData.MaxHP = (int)m_Property.getFinalProperty(E_PROPERTY.MAX_HP);
        m_ActorData.HP = m_ActorData.MaxHP;
        m_ActorData.MaxMP = (int)m_Property.getFinalProperty(E_PROPERTY.MAX_MP);
        m_ActorData.MP = m_ActorData.MaxMP;
        m_ActorData.Speed = m_Property.getFinalProperty(E_PROPERTY.SPEED);
        // A zero or negative property speed falls back to the config speed, which
        // ActorConfigManager leaves at its default when the Speed cell is blank.
        if (m_ActorData.Speed <= 0f && m_ActorConfig != null)
            m_ActorData.Speed = m_ActorConfig.Speed;
    }

    protected virtual bool _IsAIPaused()
    {
        // Returns false when there is no input handler.
        return m_InputHandler != null && m_InputHandler.IsPaused();
    }

    public virtual bool IsActived()
    {
        return m_bInitialized;
    }

    void OnDestroy()
    {
        // Subclasses override OnDestroyForChild; an override that skips the base call leaves the
        // buffs unreset.
        OnDestroyForChild();
    }

    protected virtual void OnDestroyForChild()
    {
        if (m_BuffHandler != null)
            m_BuffHandler.Reset();
    }
    #endregion

    #region States
    protected void AddState(EActorState eState, ActorStateBase state)
    {
        m_dictStates[eState] = state;
    }

    public ActorStateBase GetState(EActorState eState)
    {
        ActorStateBase state = null;
        // TryGetValue leaves state null for an unknown kind, so callers get null rather than an
        // exception.
        m_dictStates.TryGetValue(eState, out state);
        return state;
    }

    /// <summary>
    /// Leaves the current state for eState if the actor has it and the current state allows it;
    /// a dead actor only goes to Die or Relife.
    /// </summary>
    public bool ChangeState(EActorState eState, object param = null)
    {
        ActorStateBase next = null;
        if (!m_dictStates.TryGetValue(eState, out next))
            return false;
        // A dead actor may enter only Die, Relife or Born. Any other request is refused before the
        // current state is asked.
        if (!m_bIsAlive && eState != EActorState.Die && eState != EActorState.Relife && eState != EActorState.Born)
            return false;

        EActorState eFrom = EActorState.Unknow;
        if (m_CurrState != null)
        {
            // The current state can veto the move, including a move back into itself. If it allows
            // it, the same object gets OnExit and then OnEnter.
            if (!m_CurrState.CanChangeToState(eState, param))
                return false;
            eFrom = m_CurrState.GetActorState();
            m_CurrState.OnExit();
        }
        // Set to Unknow when this is the actor's first state.
        next.FromState = eFrom;
        // m_CurrState points to the new state before OnEnter runs, so a ChangeState called from
        // inside OnEnter treats the new state as the current one.
        m_CurrState = next;
        next.OnEnter(param);
        return true;
    }

    public virtual void ResetMoveState()
    {
    }

    /// <summary>Pauses the input (AI, touch) that drives this actor; bReset restarts it too.</summary>
    public void SetInputPaused(bool bPause, bool bReset = false)
    {
        m_bInputPaused = bPause;
        if (m_InputHandler == null)
            return;
        if (bReset)
            m_InputHandler.Reset();
        m_InputHandler.SetPause(bPause);
        if (bPause)
            m_ActorEvent.RequestMove(Vector3.zero, 0f);
    }

    public bool IsInputPaused()
    {
        return m_bInputPaused || _IsAIPaused();
    }

    protected void _Update()
    {
        if (!m_bInitialized)
            return;
        // The countdown runs on actor time, so 3 seconds at time scale 0.5 lasts 6 real seconds.
        // Reaching 0 clamps the value and ends the countdown.
        if (m_fUnbeatableElapsed > 0f)
        {
            m_fUnbeatableElapsed -= DeltaTime;
            if (m_fUnbeatableElapsed <= 0f)
            {
                m_fUnbeatableElapsed = 0f;
                // Clones keep Unbeatable after the timer runs out; only actors without a
                // CloneMaster lose it here.
                if (CloneMaster == null)
                    Unbeatable = false;
            }
        }
        // Input is handled before the state updates, so requests posted this frame reach the state
        // in the same frame. Rotation is applied last.
        if (m_InputHandler != null)
            m_InputHandler.Update();
        if (m_CurrState != null)
            m_CurrState.Update();
        if (m_BuffHandler != null)
            m_BuffHandler.Update();
        _UpdateRotation();
    }

    protected void _FixedUpdate()
    {
    }

    protected virtual void _UpdateRotation()
    {
        if (!m_bRotateToTarget)
            return;
        // Beyond 1 degree the actor turns by at most its angular speed times DeltaTime. Within 1
        // degree it snaps to the target and stops turning.
        if (Quaternion.Angle(Transform.rotation, m_TargetRotation) > 1f)
        {
            Transform.rotation = Quaternion.RotateTowards(Transform.rotation, m_TargetRotation, m_fAngularSpeed * DeltaTime);
        }
        else
        {
            Transform.rotation = m_TargetRotation;
            m_bRotateToTarget = false;
        }
    }
    #endregion

    #region HP, MP, exp
    public virtual void AddHP(int iHP)
    {
        // HP is capped at MaxHP with no lower bound: 90 plus 20 with a maximum of 100 gives 100.
        // Positive HP sets the alive flag again without changing state.
        m_ActorData.HP = Mathf.Min(m_ActorData.HP + iHP, m_ActorData.MaxHP);
        if (m_ActorData.HP > 0)
            m_bIsAlive = true;
    }

    public virtual void AddMP(int iMP)
    {
        m_ActorData.MP = Mathf.Min(m_ActorData.MP + iMP, m_ActorData.MaxMP);
    }

    /// <summary>iCurrMP, when given, is the MP the server says is left.</summary>
    public virtual void SubtractMP(int iMP, int iCurrMP = -1)
    {
        // MP is clamped at 0, then replaced by the server value whenever one other than -1 is
        // given.
        m_ActorData.MP = Mathf.Max(0, m_ActorData.MP - iMP);
        if (iCurrMP != -1)
            m_ActorData.MP = iCurrMP;
    }

    /// <summary>
    /// A local hit: iHP, when given, is the HP left. At 0 HP the actor dies, unless Immortal.
    /// </summary>
    public virtual void SubtractHP(Actor attacker, int iDamage, int iHP = -1, ECriticalType eCrit = ECriticalType.None)
    {
        // HP may go negative here. A given iHP overrides the subtraction before the death check
        // runs.
        m_ActorData.HP -= iDamage;
        if (iHP != -1)
            m_ActorData.HP = iHP;
        if (m_ActorData.HP <= 0)
        {
            // Immortal actors are held at 1 HP and never enter the death path.
            if (Immortal)
            {
                m_ActorData.HP = 1;
            }
            else
            {
                m_ActorData.HP = 0;
                // The death path runs only on the change from alive to dead, so the dead event,
                // the report and the Die state happen once per death.
                if (m_bIsAlive)
                {
                    m_bIsAlive = false;
                    GamePlayEvent.Instance().ActorDead(this);
                    if (m_bIsLocalControlDead)
                        SendActorDie(attacker);
                    ChangeState(EActorState.Die, attacker);
                }
            }
        }
    }

    /// <summary>A hit the server reported: the HP is taken as given and nothing is reported back.</summary>
    public virtual void SubtractHPSync(Actor attacker, int iDamage, int iHP = -1, ECriticalType eCrit = ECriticalType.None)
    {
        // A server-given HP wins; otherwise damage is clamped at 0. The Immortal check is not
        // applied on this path.
        m_ActorData.HP = iHP != -1 ? iHP : Mathf.Max(0, m_ActorData.HP - iDamage);
        if (m_ActorData.HP <= 0 && m_bIsAlive)
        {
            m_ActorData.HP = 0;
            m_bIsAlive = false;
            GamePlayEvent.Instance().ActorDead(this);
            ChangeState(EActorState.Die, attacker);
        }
    }

    /// <summary>Tells the server this actor was killed (by attacker, when known).</summary>
    public void SendActorDie(Actor attacker)
    {
        NetworkProxy.SendActorDie(attacker, this);
    }

    public virtual bool HaveEnoughMp(int iSlotID)
    {
        // Slot ids outside the slot array fail, for example id 3 with three slots.
        if (iSlotID < 0 || iSlotID >= m_ActorData.SkillSlots.Length)
            return false;
        ReactSkillConfig cfg = SkillConfigManager.Instance().GetSkillConfig(m_ActorData.SkillSlots[iSlotID]);
        // A slot whose skill has no config counts as affordable.
        return cfg == null || m_ActorData.MP >= cfg.MP;
    }

    public virtual void AddExp(uint uiExp, uint uiCurrExp)
    {
        // The server's current total is stored as is, truncated to int; uiExp is not added.
        m_ActorData.Exp = (int)uiCurrExp;
    }

    public virtual void LevelUp(int iLevel)
    {
        m_ActorData.Level = iLevel;
    }

    /// <summary>Back to life at full HP and MP, in the Relife state.</summary>
    public virtual void Relife(bool bCoin = false)
    {
        m_bIsAlive = true;
        m_ActorData.HP = m_ActorData.MaxHP;
        m_ActorData.MP = m_ActorData.MaxMP;
        // HP, MP and the alive flag are restored before entering Relife, and bCoin is passed as
        // the state parameter.
        ChangeState(EActorState.Relife, bCoin);
    }

    public virtual void BeginRage(float fElapsed)
    {
        m_ActorData.InRage = true;
        // The timer uses WaitForSeconds, which follows Unity's global time scale rather than this
        // actor's TimeScale.
        StartCoroutine(_RageTimer(fElapsed));
    }

    private IEnumerator _RageTimer(float fElapsed)
    {
        yield return new WaitForSeconds(fElapsed);
        // The check skips EndRage when the rage has already ended.
        if (m_ActorData.InRage)
            EndRage();
    }

    public virtual void EndRage()
    {
        m_ActorData.InRage = false;
        m_ActorData.Rage = 0;
    }
    #endregion

    #region Battle
    /// <summary>This actor's skill hit defender for uiDamage.</summary>
    public virtual void OnAttacked(Actor defender, ReactSkillConfig skill, uint uiDamage, ECriticalType eCrit, bool bBlock, bool bDodge)
    {
    }

    /// <summary>A plain hit of uiDamage with no skill behind it.</summary>
    public virtual MobileHurtInfo BeAttacked(Actor attacker, uint uiDamage)
    {
        return BeAttacked(attacker, null, uiDamage, ECriticalType.Normal, false, false);
    }

    /// <summary>
    /// attacker's skill hit this actor: the damage is taken (unless Unbeatable or dodged) and the
    /// hurt info to report is returned.
    /// </summary>
    public virtual MobileHurtInfo BeAttacked(Actor attacker, ReactSkillConfig skill, uint uiDamage, ECriticalType eCrit = ECriticalType.Normal, bool bBlock = false, bool bDodge = false)
    {
        MobileHurtInfo info = new MobileHurtInfo();
        // Dead, unbeatable or dodging targets return an empty info, and their HP stays unchanged.
        if (!m_bIsAlive || Unbeatable || bDodge)
        {
            return info;
        }
        // Flags combine as bits: critical sets 1, block sets 4 and extra critical sets 8, so a
        // blocked critical hit reports 5.
        if (eCrit == ECriticalType.Critical)
            info.infoFlag |= 1;
        if (bBlock)
            info.infoFlag |= 4;
        if (eCrit == ECriticalType.ExCritical)
            info.infoFlag |= 8;
        SubtractHP(attacker, (int)uiDamage, -1, eCrit);
        // The attacker is told only about skill hits; plain hits pass a null skill.
        if (attacker != null && skill != null)
            attacker.OnAttacked(this, skill, uiDamage, eCrit, bBlock, bDodge);
        // Random.value is in [0, 1], so a HitFlyRate of 0.3 sends about 30% of surviving skill
        // hits into HitFly and the rest into Hit.
        if (m_bIsAlive && skill != null && skill.HitFlyRate > 0f && Random.value < skill.HitFlyRate)
            ChangeState(EActorState.HitFly, skill);
        else if (m_bIsAlive && skill != null)
            ChangeState(EActorState.Hit, skill);
        else if (!m_bIsAlive)
            ChangeState(EActorState.Die, attacker);
        return info;
    }

    public virtual void OnTeleport(Vector3 position)
    {
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        // An enabled NavMeshAgent is warped first; then the transform is set and any nav target is
        // cleared, so the actor does not walk back toward its old goal.
        if (agent != null && agent.enabled)
            agent.Warp(position);
        Position = position;
        if (m_Locomotion != null)
            m_Locomotion.ClearNavTarget();
    }

    public bool MeshHided { get; private set; }

    /// <summary>Only shown, not fought: actors of other players in the boss fights.</summary>
    public bool OnlyForPerform { get; set; }

    public void SetTeamID(int iTeamID)
    {
        m_ActorData.TeamID = iTeamID;
    }

    public void HideMeshes(bool bHide)
    {
        MeshHided = bHide;
        // GetComponentsInChildren without arguments skips inactive children, so their renderers
        // keep their current state.
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
            r.enabled = !bHide;
    }
    #endregion
}
