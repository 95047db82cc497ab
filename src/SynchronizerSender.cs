using UnityEngine;

/// <summary>
/// Watches the local player's movement for the sync to other clients: a sync is due when the
/// player has moved or turned enough since the last one, or a second has passed while moving.
/// </summary>
public class SynchronizerSender
{
    private const float SYNC_DISTANCE = 0.5f;
    private const float SYNC_INTERVAL = 1.0f;

    private Actor m_Owner;
    private NavMeshAgent m_Agent;
    private Transform m_Transform;
    private Vector3 m_LastPos;
    private float m_fLastYaw;
    private float m_fElapsed;

    public bool Enabled { get; set; }

    /// <summary>Syncs due so far (each one a move report for the server).</summary>
    public int SyncCount { get; private set; }

    public SynchronizerSender(Actor owner, NavMeshAgent agent, Transform transform)
    {
        m_Owner = owner;
        m_Agent = agent;
        m_Transform = transform;
        m_LastPos = transform.position;
        m_fLastYaw = transform.eulerAngles.y;
        Enabled = true;
    }

    public void Update()
    {
        if (!Enabled || m_Transform == null)
            return;
        m_fElapsed += Time.deltaTime;
        Vector3 pos = m_Transform.position;
        float fYaw = m_Transform.eulerAngles.y;
        bool bMoved = (pos - m_LastPos).sqrMagnitude > SYNC_DISTANCE * SYNC_DISTANCE;
        bool bTurned = Mathf.Abs(Mathf.DeltaAngle(fYaw, m_fLastYaw)) > 15f;
        if (bMoved || bTurned || (m_fElapsed >= SYNC_INTERVAL && pos != m_LastPos))
        {
            m_LastPos = pos;
            m_fLastYaw = fYaw;
            m_fElapsed = 0f;
            ++SyncCount;
        }
    }
}
