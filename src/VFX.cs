using UnityEngine;

/// <summary>
/// A visual effect instance: it lives for fLifetime seconds, then goes back to the VFXPool (or
/// is destroyed when bUsePool is off). Effects load as placeholders and draw nothing.
/// </summary>
public class VFX : MonoBehaviour
{
    public string strPath;
    public float fLifetime = float.MaxValue;
    public bool bUsePool = true;

    private Transform m_Transform;

    public Transform Transform
    {
        get
        {
            if (m_Transform == null)
                m_Transform = transform;
            return m_Transform;
        }
    }

    void Update()
    {
        if (fLifetime == float.MaxValue)
            return;
        fLifetime -= Time.deltaTime;
        if (fLifetime <= 0f)
        {
            VFXPool.Instance().ReleaseVFX(this);
        }
    }
}
