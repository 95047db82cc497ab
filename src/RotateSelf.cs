using UnityEngine;

/// <summary>Spins its object about its z axis at m_rotationSpeed degrees a second.</summary>
public class RotateSelf : MonoBehaviour
{
    public float m_rotationSpeed = 0f;

    public static RotateSelf Get(GameObject go)
    {
        RotateSelf rs = go.GetComponent<RotateSelf>();
        if (rs == null)
            rs = go.AddComponent<RotateSelf>();
        return rs;
    }

    void Update()
    {
        if (m_rotationSpeed != 0f)
            transform.Rotate(Vector3.forward, m_rotationSpeed * Time.deltaTime);
    }
}
