/*
 * Relays movement, stop, skill and sync requests from whatever drives the actor to the states that
 * subscribe. Each Request method raises its event synchronously, in subscription order, and does
 * nothing when there are no subscribers. Exceptions thrown by subscribers propagate to the caller.
 */
using UnityEngine;

/// <summary>
/// The requests an input handler (manual, AI or sync) sends to its actor; the actor's states
/// subscribe to them.
/// </summary>
public class ActorEvent
{
    public delegate void RequestMoveHandler(Vector3 direction, float fSpeed);
    /// <summary>
    /// iEventID is passed through unchanged; the AI's move toward an enemy uses -1.
    /// </summary>
    public delegate void RequestMoveTargetHandler(Vector3 target, float fSpeed, int iEventID);
    public delegate void RequestStopHandler();
    public delegate void RequestUseSkillHandler(UseSkillParam param);
    public delegate void RequestSyncMoveHandler();

    public event RequestMoveHandler OnRequestMove;
    public event RequestMoveTargetHandler OnRequestMoveTarget;
    public event RequestStopHandler OnRequestStop;
    public event RequestUseSkillHandler OnRequestUseSkill;
    public event RequestSyncMoveHandler OnRequestSyncMove;

    public void RequestMove(Vector3 direction, float fSpeed)
    {
        // The null check is needed because raising an event that has no subscribers throws a
        // NullReferenceException.
        if (OnRequestMove != null)
            OnRequestMove(direction, fSpeed);
    }

    public void RequestMoveToTarget(Vector3 target, float fSpeed, int iEventID)
    {
        if (OnRequestMoveTarget != null)
            OnRequestMoveTarget(target, fSpeed, iEventID);
    }

    public void RequestStop()
    {
        if (OnRequestStop != null)
            OnRequestStop();
    }

    public void RequestUseSkill(UseSkillParam param)
    {
        if (OnRequestUseSkill != null)
            OnRequestUseSkill(param);
    }

    public void RequestSyncMove()
    {
        if (OnRequestSyncMove != null)
            OnRequestSyncMove();
    }
}
