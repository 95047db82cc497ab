/*
 * Points are added or cleared from outside and are kept across entries. Each entry restarts at the
 * first point and moves there at the param speed, and each arrival heads for the next point. With
 * no points it asks for Move at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>Walks round its patrol points, in order, over and over.</summary>
public class ActorStatePatrol : ActorStateBase
{
    public ActorStatePatrol(Actor owner) : base(owner)
    {
    }

    public override EActorState GetActorState()
    {
        return EActorState.Patrol;
    }

    private List<Vector3> m_listPoints = new List<Vector3>();
    private int m_iCurrPoint;
    private float m_fSpeed;

    public void AddPatrolPoint(Vector3 point)
    {
        m_listPoints.Add(point);
    }

    public void ClearPatrolPoints()
    {
        m_listPoints.Clear();
    }

    /// <summary>param: the patrol speed (the actor's own speed if none).</summary>
    public override void OnEnter(object param)
    {
        // Only a boxed float counts as a speed. Any other param, an int included, falls back to
        // ActorData.Speed.
        m_fSpeed = param is float ? (float)param : m_OwnerActor.ActorData.Speed;
        m_iCurrPoint = 0;
        if (m_listPoints.Count == 0)
        {
            ChangeState(EActorState.Move);
            return;
        }
        m_Locomotion.NavigationTargetMove(m_listPoints[0], m_fSpeed);
        m_AnimProxy.PlayAnimation(m_ActorCfg.MoveAnim, false, 0.3f, m_OwnerActor.MoveAnimSpeed);
    }

    public override void Update()
    {
        if (m_listPoints.Count == 0)
        {
            return;
        }
        if (m_Locomotion.IsAchieveTarget())
        {
            // Example with three points: 0, 1, 2, then back to 0.
            m_iCurrPoint = (m_iCurrPoint + 1) % m_listPoints.Count;
            m_Locomotion.NavigationTargetMove(m_listPoints[m_iCurrPoint], m_fSpeed);
        }
    }

    public override void OnExit()
    {
        m_Locomotion.ClearNavTarget();
    }
}
