using UnityEngine;

/// <summary>
/// Drives the cut of a bar or stone texture: amount 0 shows it whole, 1 hides it, values between
/// show the rest (1 - amount); any value outside 0..1 shows it empty.
/// </summary>
public class UITexUpdate : MonoBehaviour
{
    private float m_amount;

    public float amount
    {
        get { return m_amount; }
        set
        {
            m_amount = value;
            UITexture texture = GetComponent<UITexture>();
            if (texture != null)
            {
                texture.fillAmount = value < 0f || value > 1f ? 0f : 1f - value;
            }
        }
    }
}
