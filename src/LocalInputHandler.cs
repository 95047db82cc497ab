using UnityEngine;

/// <summary>
/// The player's own hands: each frame it reads the stick direction and the pressed skill button
/// from the battle screen (through GUIGlobalEvent) and turns them into move and skill requests.
/// The stick is read in camera space (reversed when Invert is on).
/// </summary>
public class LocalInputHandler : InputHandler
{
    private Actor m_Owner;
    private Vector3 m_LastDir = Vector3.zero;

    public bool Invert;

    // In hybrid control the AI acts too; the stick then only steers when it is pushed.
    public bool m_InHybrid;

    public LocalInputHandler(Actor owner)
        : base(owner.ActorEvent)
    {
        m_Owner = owner;
    }

    /// <summary>Whether the player is pushing the stick or pressing a skill this frame.</summary>
    public bool HaveInput { get; private set; }

    public override void Update()
    {
        if (m_bPaused)
            return;
        GUIGlobalEvent.Instance().UpdateMoveAndSkillID();

        Vector3 dir = Vector3.zero;
        bool bMove = GUIGlobalEvent.Instance().GetMoveDir(ref dir);
        int iSlot = GUIGlobalEvent.Instance().GetIssureSkillSlotID();
        HaveInput = bMove || iSlot >= 0;

        if (bMove)
        {
            dir = _ToWorld(dir);
        }
        else
        {
            dir = Vector3.zero;
        }
        if (dir != m_LastDir && (!m_InHybrid || bMove || m_LastDir != Vector3.zero))
        {
            m_LastDir = dir;
            m_ActorEvent.RequestMove(dir, m_Owner.ActorData.Speed);
        }

        if (iSlot >= 0)
        {
            if (m_Owner.ActorData.Enemy == null || !m_Owner.ActorData.Enemy.IsAlive)
                m_Owner.ActorData.Enemy = BattleHelper.SelectEnemy(m_Owner, 10.0f);
            m_ActorEvent.RequestUseSkill(new UseSkillParam(iSlot, m_Owner.ActorData.Enemy, 0f, false));
        }
    }

    private Vector3 _ToWorld(Vector3 dir)
    {
        if (Invert)
            dir = -dir;
        Camera cam = Camera.main;
        if (cam == null)
            return dir.normalized;
        Vector3 forward = cam.transform.forward;
        forward.y = 0f;
        if (forward.sqrMagnitude < 0.0001f)
            return dir.normalized;
        forward.Normalize();
        Vector3 right = new Vector3(forward.z, 0f, -forward.x);
        return (right * dir.x + forward * dir.z).normalized;
    }

    public override void Reset()
    {
        m_LastDir = Vector3.zero;
    }
}
