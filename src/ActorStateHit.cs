/*
 * Entry picks a duration (the skill's if above 0, else DefaultDuration), a speed, and a flat
 * direction away from the enemy, or backward from the facing when there is no enemy. Each frame
 * pushes along that direction and asks for Move once time is up. Subclasses change the clip, the
 * default time and the skill fields through the virtual members.
 */
using UnityEngine;

/// <summary>Staggered by a hit: pushed back at the skill's speed for its time, then back to Move.</summary>
public class ActorStateHit : ActorStateBase
{
    public ActorStateHit(Actor owner) : base(owner)
    {
    }

    public override EActorState GetActorState()
    {
        return EActorState.Hit;
    }

    protected virtual float DefaultDuration { get { return 0.3f; } }
    protected virtual string AnimName { get { return "hit"; } }
    protected virtual float SkillDuration(ReactSkillConfig skill) { return skill.HitBackDuration; }
    protected virtual float SkillSpeed(ReactSkillConfig skill) { return skill.HitBackSpeed; }

    private float m_fElapsed;
    private float m_fDuration;
    private float m_fSpeed;
    private Vector3 m_Direction;

    /// <summary>param: the ReactSkillConfig that hit.</summary>
    public override void OnEnter(object param)
    {
        ReactSkillConfig skill = param as ReactSkillConfig;
        m_fElapsed = 0f;
        m_fDuration = DefaultDuration;
        m_fSpeed = 0f;
        if (skill != null)
        {
            // Example: a HitBackDuration of 0 keeps the 0.3 default, while 0.5 replaces it.
            if (SkillDuration(skill) > 0f)
                m_fDuration = SkillDuration(skill);
            m_fSpeed = SkillSpeed(skill);
        }
        Actor enemy = m_OwnerActor.ActorData.Enemy;
        m_Direction = enemy != null ? m_OwnerActor.Position - enemy.Position : -m_OwnerActor.Transform.forward;
        m_Direction.y = 0f;
        m_Direction = m_Direction.sqrMagnitude > 0.0001f ? m_Direction.normalized : Vector3.zero;
        m_AnimProxy.PlayAnimation(AnimName, true, 0.05f);
    }

    public override bool CanChangeToState(EActorState eState, object param)
    {
        // Die, HitFly and Relife cut in at any time. Anything else waits until the stagger time
        // has run out.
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
