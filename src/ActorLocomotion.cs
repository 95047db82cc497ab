using UnityEngine;

/// <summary>
/// Moves an actor: by a velocity each frame, or toward a target through its NavMeshAgent. With
/// no agent (or a disabled one) the transform is moved straight.
/// </summary>
public class ActorLocomotion
{
    private Actor m_Owner;
    private NavMeshAgent m_Agent;
    private bool m_bHasTarget;
    private Vector3 m_Target;
    private float m_fTargetSpeed;

    public ActorLocomotion(Actor owner)
    {
        m_Owner = owner;
        m_Agent = owner.GetComponent<NavMeshAgent>();
    }

    public NavMeshAgent Agent
    {
        get { return m_Agent; }
    }

    public void NavigationMove(Vector3 velocity)
    {
        if (velocity == Vector3.zero)
        {
            return;
        }
        m_Owner.Position = m_Owner.Position + velocity * m_Owner.DeltaTime;
    }

    public void NavigationTargetMove(Vector3 target, float fSpeed)
    {
        m_bHasTarget = true;
        m_Target = target;
        m_fTargetSpeed = fSpeed;
        if (m_Agent != null && m_Agent.enabled)
        {
            m_Agent.speed = fSpeed;
            m_Agent.SetDestination(target);
        }
    }

    /// <summary>Steps toward the target; true once it is reached (or there is none).</summary>
    public bool IsAchieveTarget()
    {
        if (!m_bHasTarget)
        {
            return true;
        }
        Vector3 pos = m_Owner.Position;
        Vector3 delta = m_Target - pos;
        delta.y = 0f;
        float fStep = m_fTargetSpeed * m_Owner.DeltaTime;
        if (delta.magnitude <= fStep || delta.magnitude < 0.01f)
        {
            m_Owner.Position = new Vector3(m_Target.x, pos.y, m_Target.z);
            return true;
        }
        m_Owner.Position = pos + delta.normalized * fStep;
        m_Owner.TargetRotation = Quaternion.LookRotation(delta.normalized);
        return false;
    }

    public Vector3 GetDestination()
    {
        return m_bHasTarget ? m_Target : m_Owner.Position;
    }

    public void ClearNavTarget()
    {
        m_bHasTarget = false;
        if (m_Agent != null && m_Agent.enabled)
        {
            m_Agent.ResetPath();
        }
    }
}
