/*
 * Entering death zeroes HP, marks the actor not alive, drops any navigation target and switches
 * off its NavMeshAgent, so nothing paths it while the die clip plays. Leaving turns the agent back
 * on.
 */
using UnityEngine;

/// <summary>Dead: stops moving and waits for Relife (or Born after a teleport).</summary>
public class ActorStateDie : ActorStateBase
{
    public ActorStateDie(Actor owner) : base(owner)
    {
    }

    public override EActorState GetActorState()
    {
        return EActorState.Die;
    }

    public override bool CanChangeToState(EActorState eState, object param)
    {
        // Every other request is refused, so hits or move orders cannot pull a dead actor out of
        // this state.
        return eState == EActorState.Relife || eState == EActorState.Born;
    }

    public override void OnEnter(object param)
    {
        m_OwnerActor.IsAlive = false;
        m_OwnerActor.ActorData.HP = 0;
        m_Locomotion.ClearNavTarget();
        NavMeshAgent agent = m_OwnerActor.GetComponent<NavMeshAgent>();
        if (agent != null)
        {
            agent.enabled = false;
        }
        m_AnimProxy.PlayAnimation("die", true, 0.1f);
    }

    public override void OnExit()
    {
        NavMeshAgent agent = m_OwnerActor.GetComponent<NavMeshAgent>();
        if (agent != null)
        {
            agent.enabled = true;
        }
    }
}
