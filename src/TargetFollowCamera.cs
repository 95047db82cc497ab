using UnityEngine;

/// <summary>
/// The level's follow camera (on "TargetFollowCameraNode", the main camera under it): it keeps
/// Offset away from its target and looks at it, easing to a new target or offset over the time
/// given.
/// </summary>
public class TargetFollowCamera : MonoBehaviour
{
    public bool m_active = true;

    private Transform m_Target;
    private Vector3 m_Offset = new Vector3(0f, 10f, -10f);
    private Vector3 m_FromPos;
    private float m_fInterpolateTime;
    private float m_fElapsed;

    public Transform Target
    {
        get { return m_Target; }
    }

    public Vector3 Offset
    {
        get { return m_Offset; }
        set { m_Offset = value; }
    }

    // The fog range this level's camera sets (start and end distance).
    public float FogStart { get; private set; }
    public float FogEnd { get; private set; }

    public void SetTarget(Transform target, Vector3 offset, float fInterpolateTime)
    {
        m_Target = target;
        m_Offset = offset;
        m_FromPos = transform.position;
        m_fInterpolateTime = fInterpolateTime;
        m_fElapsed = 0f;
        if (fInterpolateTime <= 0f)
            _Place(1f);
    }

    /// <summary>Behind the target: fDistance back along its facing, fHeight up.</summary>
    public void SetBehindCamera(Transform target, float fDistance, float fHeight)
    {
        Vector3 back = target != null ? -target.forward * fDistance : new Vector3(0f, 0f, -fDistance);
        SetTarget(target, new Vector3(back.x, fHeight, back.z), 0f);
    }

    public void SetFogStartEnd(float fStart, float fEnd)
    {
        FogStart = fStart;
        FogEnd = fEnd;
        RenderSettings.fogStartDistance = fStart;
        RenderSettings.fogEndDistance = fEnd;
    }

    void LateUpdate()
    {
        if (!m_active || m_Target == null)
            return;
        m_fElapsed += Time.deltaTime;
        _Place(m_fInterpolateTime > 0f ? Mathf.Clamp01(m_fElapsed / m_fInterpolateTime) : 1f);
    }

    private void _Place(float t)
    {
        if (m_Target == null)
            return;
        Vector3 dest = m_Target.position + m_Offset;
        transform.position = Vector3.Lerp(m_FromPos, dest, t);
        Vector3 dir = m_Target.position - transform.position;
        if (dir.sqrMagnitude > 0.0001f)
            transform.rotation = Quaternion.LookRotation(dir);
    }
}
