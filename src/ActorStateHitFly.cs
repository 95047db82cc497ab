using UnityEngine;

/// <summary>Knocked flying by a hit: carried away at the skill's speed for its time, then back to Move.</summary>
public class ActorStateHitFly : ActorStateBase
{
    public ActorStateHitFly(Actor owner) : base(owner)
    {
    }

    public override EActorState GetActorState()
    {
        return EActorState.HitFly;
    }

    private const float DURATION = 0.8f;

    private float m_fElapsed;
    private float m_fDuration;
    private float m_fSpeed;
    private Vector3 m_Direction;

    /// <summary>param: the ReactSkillConfig that hit.</summary>
    public override void OnEnter(object param)
    {
        ReactSkillConfig skill = param as ReactSkillConfig;
        m_fElapsed = 0f;
        m_fDuration = DURATION;
        m_fSpeed = 0f;
        if (skill != null)
        {
            if (skill.HitFlyDuration > 0f)
                m_fDuration = skill.HitFlyDuration;
            m_fSpeed = skill.HitFlySpeed;
        }
        Actor enemy = m_OwnerActor.ActorData.Enemy;
        m_Direction = enemy != null ? m_OwnerActor.Position - enemy.Position : -m_OwnerActor.Transform.forward;
        m_Direction.y = 0f;
        m_Direction = m_Direction.sqrMagnitude > 0.0001f ? m_Direction.normalized : Vector3.zero;
        m_AnimProxy.PlayAnimation("hitfly", true, 0.05f);
    }

    public override bool CanChangeToState(EActorState eState, object param)
    {
        return eState == EActorState.Die || eState == EActorState.HitFly || eState == EActorState.Relife || m_fElapsed >= m_fDuration;
    }

    public override void Update()
    {
        m_fElapsed += m_OwnerActor.DeltaTime;
        if (m_fSpeed > 0f)
        {
            m_Locomotion.NavigationMove(m_Direction * m_fSpeed);
        }
        if (m_fElapsed >= m_fDuration)
        {
            ChangeState(EActorState.Move);
        }
    }
}
