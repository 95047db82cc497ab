using UnityEngine;

/// <summary>
/// The guide arrow at the local player's feet, turned toward a monster or a place the level
/// script names. There is one at a time (Instance).
/// </summary>
public class GuideArrow : MonoBehaviour
{
    private static GuideArrow ms_Instance;

    private Transform m_Target;
    private Vector3 m_TargetPos;

    public static GuideArrow Instance()
    {
        return ms_Instance;
    }

    void Awake()
    {
        if (ms_Instance != null && ms_Instance != this)
            Destroy(ms_Instance.gameObject);
        ms_Instance = this;
    }

    void OnDestroy()
    {
        if (ms_Instance == this)
            ms_Instance = null;
    }

    public void PointToMonster(Transform monster)
    {
        m_Target = monster;
    }

    public void PointToPosition(Vector3 position)
    {
        m_Target = null;
        m_TargetPos = position;
    }

    void LateUpdate()
    {
        LocalPlayer player = ActorManager.Instance().LocalPlayer;
        if (player == null)
            return;
        transform.position = player.Position;
        Vector3 dir = (m_Target != null ? m_Target.position : m_TargetPos) - player.Position;
        dir.y = 0f;
        if (dir.sqrMagnitude > 0.0001f)
            transform.rotation = Quaternion.LookRotation(dir.normalized);
    }
}
