/*
 * A pet actor that takes its team and level from Master, and its properties and HP from PetOneData
 * when that is given, otherwise from PetCfg. Start settles control once. AI input drives the pet
 * when its master is locally controlled, or when there is no master and GameInfo's AIController
 * flag is set. Otherwise a SynchronizerReceiver moves it. Master, PetCfg and PetOneData must be
 * assigned before Start runs, because _Init reads them. Every frame the base update runs first,
 * and then the pet is forced into Die once it is no longer alive.
 */
using UnityEngine;

/// <summary>
/// A player's pet in battle: it fights on its master's team with its own properties (from its
/// pet data) and is driven by AI where its master is, by sync elsewhere.
/// </summary>
[RequireComponent(typeof(NavMeshAgent))]
public class Pet : Actor
{
    public Actor Master { get; set; }
    public PetConfig PetCfg { get; set; }
    public PetOneData PetOneData { get; set; }

    // Called once the pet is set up, and once it is gone.
    public System.Action OnInitEnd;
    public System.Action OnDestroyEnd;

    void Start()
    {
        // A pet with a remote master is never locally controlled, whatever the AIController flag
        // says.
        bool bMasterLocal = Master != null && Master.LocalControl;
        m_bIsLocalControl = bMasterLocal || (Master == null && GameInfo.Instance().AIController);
        m_bIsLocalControlDead = m_bIsLocalControl;
        _Init();
        ChangeState(EActorState.Born, true);
        GamePlayEvent.Instance().PetInited(this);
        if (OnInitEnd != null)
            OnInitEnd();
    }

    protected override void OnDestroyForChild()
    {
        base.OnDestroyForChild();
        if (OnDestroyEnd != null)
            OnDestroyEnd();
    }

    protected override void _Init()
    {
        m_eActorType = EActorType.Pet;
        // A masterless pet is treated as Remote.
        m_ePlayerType = Master != null ? Master.PlayerType : EPlayerType.Remote;
        base._Init();
    }

    protected override InputHandler _CreateInputHandler()
    {
        if (m_bIsLocalControl)
            return new AIInputHandler(this, m_ActorEvent);
        return new SynchronizerReceiver(this, transform);
    }

    protected override void _InitStates()
    {
        AddState(EActorState.Move, new ActorStateMove(this));
        AddState(EActorState.Skill, new ActorStateReactSkill(this));
        AddState(EActorState.Hit, new ActorStateHit(this));
        AddState(EActorState.HitFly, new ActorStateHitFly(this));
        AddState(EActorState.Die, new ActorStateDie(this));
        AddState(EActorState.Born, new ActorStateBorn(this));
        AddState(EActorState.Relife, new ActorStateRelife(this));
    }

    protected override void _InitProperty()
    {
        if (PetOneData != null && PetOneData.property != null)
        {
            // Properties from the pet data take priority. Only when they are absent is a
            // PetProperty built from the config.
            m_Property = PetOneData.property;
        }
        else if (PetCfg != null)
        {
            // If the master's Property is not a PlayerProperty, the cast yields null and the pet
            // property is built without master stats. If both PetOneData.property and PetCfg are
            // missing, m_Property is left as it was.
            PlayerProperty masterProperty = Master != null ? Master.Property as PlayerProperty : null;
            m_Property = new PetProperty(PetCfg, null, masterProperty);
        }
    }

    /// <summary>The pet's team is its master's; its HP is the pet data's when that is given.</summary>
    protected override void _InitActorData()
    {
        // The base runs first so the team, level, HP and skill values set below are not
        // overwritten by it.
        base._InitActorData();
        if (Master != null)
        {
            m_ActorData.TeamID = Master.ActorData.TeamID;
            m_ActorData.Level = Master.ActorData.Level;
        }
        if (PetOneData != null && PetOneData.maxHp > 0)
        {
            m_ActorData.MaxHP = (int)PetOneData.maxHp;
            // A current HP of 0 or less counts as full. With maxHp 500, currHp 0 gives HP 500, and
            // currHp 120 gives HP 120.
            m_ActorData.HP = PetOneData.currHp > 0 ? (int)PetOneData.currHp : m_ActorData.MaxHP;
        }
        if (PetCfg != null)
        {
            // Slot 0 holds the normal attack, and pet skills are shifted up by one slot. With 4
            // slots and 5 skills, skills 0–2 fill slots 1–3 and the rest are dropped. A null skill
            // entry leaves its slot unchanged.
            m_ActorData.SkillSlots[0] = PetCfg.attack_id;
            if (PetOneData != null && PetOneData.skillCfgList != null)
            {
                for (int i = 0; i < PetOneData.skillCfgList.Length && i + 1 < m_ActorData.SkillSlots.Length; ++i)
                {
                    if (PetOneData.skillCfgList[i] != null)
                        m_ActorData.SkillSlots[i + 1] = PetOneData.skillCfgList[i].ID;
                }
            }
        }
    }

    void Update()
    {
        _Update();
        // The state check keeps Die from being entered again on every frame after death.
        if (!IsAlive && State != EActorState.Die)
            ChangeState(EActorState.Die);
    }

    void FixedUpdate()
    {
        _FixedUpdate();
    }
}
