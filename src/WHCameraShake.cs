using UnityEngine;

/// <summary>Shakes the camera it is on: random offsets between min and max that die away by the
/// damping factor each frame.</summary>
public class WHCameraShake : MonoBehaviour
{
    private float m_fStrength;
    private float m_fMin;
    private float m_fDamping;
    private Vector3 m_Origin;
    private bool m_bShaking;

    public bool IsShaking
    {
        get { return m_bShaking; }
    }

    public void doRandomShake(float fMin, float fMax, float fDamping)
    {
        if (!m_bShaking)
            m_Origin = transform.localPosition;
        m_fMin = fMin;
        m_fStrength = fMax;
        m_fDamping = Mathf.Clamp(fDamping, 0.01f, 0.99f);
        m_bShaking = true;
    }

    void LateUpdate()
    {
        if (!m_bShaking)
            return;
        m_fStrength *= m_fDamping;
        if (m_fStrength <= m_fMin)
        {
            m_bShaking = false;
            transform.localPosition = m_Origin;
            return;
        }
        transform.localPosition = m_Origin + Random.insideUnitSphere * m_fStrength;
    }
}
