using UnityEngine;

/// <summary>
/// Drives an actor from the moves the server relays for it: each synced position becomes a move
/// to that point at the synced speed (a jump when it is far off).
/// </summary>
public class SynchronizerReceiver : InputHandler
{
    private const float TELEPORT_DISTANCE = 10.0f;

    private Actor m_Owner;
    private Transform m_Transform;

    public SynchronizerReceiver(Actor owner, Transform transform)
        : base(owner.ActorEvent)
    {
        m_Owner = owner;
        m_Transform = transform;
        GamePlayEvent.Instance().OnSyncPlayerMove += HandleOnSyncPlayerMove;
    }

    private void HandleOnSyncPlayerMove(uint uiPlayerID, Vector3 pos, float fYaw, float fSpeed)
    {
        if (m_Owner == null)
        {
            GamePlayEvent.Instance().OnSyncPlayerMove -= HandleOnSyncPlayerMove;
            return;
        }
        if (uiPlayerID != m_Owner.ID || m_bPaused || m_Owner.LocalControl)
            return;
        if (Vector3.Distance(pos, m_Transform.position) > TELEPORT_DISTANCE)
        {
            m_Owner.OnTeleport(pos);
        }
        else if (fSpeed > 0f)
        {
            m_ActorEvent.RequestMoveToTarget(pos, fSpeed, -1);
        }
        else
        {
            m_ActorEvent.RequestStop();
            m_Owner.TargetRotation = Quaternion.Euler(0f, fYaw, 0f);
        }
    }
}
