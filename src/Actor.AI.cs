/*
 * Gives the actor's AI scripts their actions and tests. Each IEnumerator<NodeResult> action does
 * its work on the first step and yields exactly one Success or Failure, while the bool methods are
 * plain conditions. The select actions write m_ActorData.Enemy, which the attack, range and move
 * actions then read, so a script has to select an enemy before it uses them. Actions only post
 * requests on ActorEvent; the actor's states decide whether they run. The timer and blackboard
 * values stay stored on the actor between calls.
 */
using System.Collections.Generic;
using React;
using UnityEngine;

/// <summary>
/// The actions and tests the actor's AI scripts (Reactables) call: choosing and attacking an
/// enemy, moving, and the actor's own blackboard values.
/// </summary>
public partial class Actor
{
    /// <summary>
    /// Time.time at the last AI_ResetTimer call. Its default is 0, so before any reset the elapsed
    /// time equals the time since the game started.
    /// </summary>
    private float m_fAITimer;

    /// <summary>Stops the actor's AI scripts for good (the actor is going away).</summary>
    protected void _AIEnd()
    {
        // GetComponents with a Type returns Component[], so each element is cast to Reactor before
        // use.
        foreach (Component c in GetComponents(typeof(Reactor)))
        {
            Reactor reactor = c as Reactor;
            if (reactor != null)
            {
                reactor.Stop();
                // Stop halts the running script, and disabling the component keeps Unity from
                // calling its update messages again.
                reactor.enabled = false;
            }
        }
    }

    public IEnumerator<NodeResult> AI_ResetTimer()
    {
        m_fAITimer = Time.time;
        yield return NodeResult.Success;
    }

    /// <summary>Seconds since the AI timer was last reset.</summary>
    public float AI_TimerElapsed()
    {
        return Time.time - m_fAITimer;
    }

    public IEnumerator<NodeResult> AI_SelectEnemy(float fRange)
    {
        // The result is stored even when it is null, so a failed selection also clears the
        // previous enemy.
        m_ActorData.Enemy = BattleHelper.SelectEnemy(this, fRange);
        yield return m_ActorData.Enemy != null ? NodeResult.Success : NodeResult.Failure;
    }

    /// <summary>Another enemy than the current one, when there is one in range.</summary>
    public IEnumerator<NodeResult> AI_SelectOtherEnemy(float fRange)
    {
        Actor curr = m_ActorData.Enemy;
        Actor best = null;
        // Squared distances are compared to avoid square roots. With range 5 the limit is 25, so
        // an actor offset by (3, 0, 4) is exactly 25 away and still counts.
        float fBest = fRange * fRange;
        foreach (Actor other in ActorManager.Instance().Actors)
        {
            // The current enemy and anyone BattleHelper rejects as an enemy are skipped. The loop
            // can pass over this actor as well, which the shown code does not exclude.
            if (other == curr || !BattleHelper.CanBeEnemy(this, other))
                continue;
            float fDist = (other.Position - Position).sqrMagnitude;
            // Using <= means that when two actors are equally near, the later one in the manager's
            // list wins, and each match narrows the limit to its own distance.
            if (fDist <= fBest)
            {
                fBest = fDist;
                best = other;
            }
        }
        // On failure the current enemy is kept, unlike AI_SelectEnemy, which overwrites it with
        // null.
        if (best != null)
            m_ActorData.Enemy = best;
        yield return best != null ? NodeResult.Success : NodeResult.Failure;
    }

    public bool AI_IsEnemyInRange(float fRange)
    {
        Actor enemy = m_ActorData.Enemy;
        // This uses the true distance and includes the boundary. A dead enemy counts as out of
        // range.
        return enemy != null && enemy.IsAlive && Vector3.Distance(enemy.Position, Position) <= fRange;
    }

    public IEnumerator<NodeResult> AI_AttackEnemy(int iSlotID)
    {
        // The action fails without posting anything when the enemy is missing or dead, when MP is
        // short, or when the slot index is out of range (HaveEnoughMp returns false for that).
        if (m_ActorData.Enemy == null || !m_ActorData.Enemy.IsAlive || !HaveEnoughMp(iSlotID))
        {
            yield return NodeResult.Failure;
            yield break;
        }
        // Success only means the request was posted. Whether the skill actually starts depends on
        // the subscribed state.
        ActorEvent.RequestUseSkill(new UseSkillParam(iSlotID, m_ActorData.Enemy, 0f, false));
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> AI_ChangeToIdleState()
    {
        // ChangeState may refuse the change, but the stop request is posted regardless and the
        // action always reports Success.
        ChangeState(EActorState.Move);
        ActorEvent.RequestStop();
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> AI_MoveToPosition(float fX, float fY, float fZ, int iEventID)
    {
        // The actor moves at its current ActorData speed, and iEventID is passed unchanged to the
        // subscribers.
        ActorEvent.RequestMoveToTarget(new Vector3(fX, fY, fZ), m_ActorData.Speed, iEventID);
        yield return NodeResult.Success;
    }

    /// <summary>Walks toward the current enemy.</summary>
    public IEnumerator<NodeResult> AI_MoveToEnemy()
    {
        Actor enemy = m_ActorData.Enemy;
        if (enemy == null || !enemy.IsAlive)
        {
            yield return NodeResult.Failure;
            yield break;
        }
        // The target is the enemy's position at the moment of the call, and -1 is passed as the
        // event id. A moving enemy needs the action to be run again to be followed.
        ActorEvent.RequestMoveToTarget(enemy.Position, m_ActorData.Speed, -1);
        yield return NodeResult.Success;
    }

    /// <summary>Moves the weak point (where hits count) to another bone, with a new radius.</summary>
    public IEnumerator<NodeResult> AI_ChangeWeakPoint(string strBone, float fRadius)
    {
        // When the child bone name is not found, the action fails and the current weak point and
        // radius stay unchanged.
        Transform bone = ActorHelper.FindChild(Transform, strBone);
        if (bone == null)
        {
            yield return NodeResult.Failure;
            yield break;
        }
        WeakPoint = bone;
        WeakPointRadius = fRadius;
        yield return NodeResult.Success;
    }

    /// <summary>
    /// Null until AI_ChangeWeakPoint succeeds; nothing in this partial sets it otherwise.
    /// </summary>
    public Transform WeakPoint { get; private set; }
    public float WeakPointRadius { get; private set; }

    public IEnumerator<NodeResult> AI_AddBoolValue(string strName, bool bValue)
    {
        // The blackboard's boolean result is turned into the node result, so a failed add makes
        // the script branch fail.
        yield return m_BlackBoard.AddBoolValue(strName, bValue) ? NodeResult.Success : NodeResult.Failure;
    }

    public IEnumerator<NodeResult> AI_SetBoolValue(string strName, bool bValue)
    {
        // Set has no result to report, so the action always returns Success.
        m_BlackBoard.SetBoolValue(strName, bValue);
        yield return NodeResult.Success;
    }

    public bool AI_GetBoolValue(string strName)
    {
        return m_BlackBoard.GetBoolValue(strName);
    }

    public IEnumerator<NodeResult> AI_AddIntValue(string strName, int iValue)
    {
        yield return m_BlackBoard.AddIntValue(strName, iValue) ? NodeResult.Success : NodeResult.Failure;
    }

    public IEnumerator<NodeResult> AI_SetIntValue(string strName, int iValue)
    {
        m_BlackBoard.SetIntValue(strName, iValue);
        yield return NodeResult.Success;
    }

    public int AI_GetIntValue(string strName)
    {
        return m_BlackBoard.GetIntValue(strName);
    }
}
