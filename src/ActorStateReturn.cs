/*
 * Entry picks home (a Monster's InitPosition, otherwise the current spot), clears the enemy, turns
 * Unbeatable on and navigates there at double ActorData.Speed. On arrival HP is topped up and Move
 * is asked for. OnExit turns Unbeatable off whichever way the state ends.
 */
using UnityEngine;

/// <summary>A monster going home.</summary>
public class ActorStateReturn : ActorStateBase
{
    public ActorStateReturn(Actor owner) : base(owner)
    {
    }

    public override EActorState GetActorState()
    {
        return EActorState.Return;
    }

    private Vector3 m_Home;

    /// <summary>Too far from its post: it drops its enemy and walks back, healed on arrival.</summary>
    public override void OnEnter(object param)
    {
        Monster monster = m_OwnerActor as Monster;
        m_Home = monster != null ? monster.InitPosition : m_OwnerActor.Position;
        m_OwnerActor.ActorData.Enemy = null;
        m_OwnerActor.Unbeatable = true;
        m_Locomotion.NavigationTargetMove(m_Home, m_OwnerActor.ActorData.Speed * 2f);
        m_AnimProxy.PlayAnimation(m_ActorCfg.MoveAnim, true, 0.3f, m_OwnerActor.MoveAnimSpeed);
    }

    public override void Update()
    {
        if (m_Locomotion.IsAchieveTarget())
        {
            // Adds exactly the missing HP: 400 of 1000 adds 600.
            m_OwnerActor.AddHP(m_OwnerActor.ActorData.MaxHP - m_OwnerActor.ActorData.HP);
            ChangeState(EActorState.Move);
        }
    }

    public override void OnExit()
    {
        m_Locomotion.ClearNavTarget();
        m_OwnerActor.Unbeatable = false;
    }
}
