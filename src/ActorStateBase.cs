/// <summary>
/// One state of an actor's state machine. Actor.ChangeState asks the current state
/// CanChangeToState, calls its OnExit, then the new state's OnEnter with the param; the actor
/// calls Update/LateUpdate of the current state each frame.
/// </summary>
public abstract class ActorStateBase
{
    protected Actor m_OwnerActor;
    protected ActorEvent m_ActorEvent;
    protected ActorAnimProxy m_AnimProxy;
    protected ActorLocomotion m_Locomotion;
    protected ActorConfig m_ActorCfg;
    protected EActorState m_eFromState = EActorState.Unknow;

    public ActorStateBase(Actor owner)
    {
        m_OwnerActor = owner;
        m_ActorEvent = owner.ActorEvent;
        m_AnimProxy = owner.AnimationProxy;
        m_Locomotion = owner.Locomotion;
        m_ActorCfg = owner.ActorCfg;
    }

    public abstract EActorState GetActorState();

    /// <summary>True while this is the owner's current state.</summary>
    public bool IsActived
    {
        get { return m_OwnerActor.CurrState == this; }
    }

    public EActorState FromState
    {
        get { return m_eFromState; }
        set { m_eFromState = value; }
    }

    public virtual bool CanChangeToState(EActorState eState, object param)
    {
        return true;
    }

    public virtual void OnEnter(object param)
    {
    }

    public virtual void OnExit()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void LateUpdate()
    {
    }

    protected bool ChangeState(EActorState eState, object param = null)
    {
        return m_OwnerActor.ChangeState(eState, param);
    }

    /// <summary>A skill request while in this state starts the skill state.</summary>
    protected virtual void _HandleOnRequestUseSkill(UseSkillParam param)
    {
        if (!m_OwnerActor.ActorData.CanUseSkill)
        {
            return;
        }
        ChangeState(EActorState.Skill, param);
    }
}
