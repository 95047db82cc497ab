using UnityEngine;

/// <summary>
/// A bar texture filled to amount (0..1); any value outside that shows it empty.
/// </summary>
public class UITextureAmount : MonoBehaviour
{
    public UITexture m_texture;

    private float m_amount;

    public float amount
    {
        get { return m_amount; }
        set
        {
            m_amount = value;
            bool empty = value < 0f || value > 1f;
            m_texture.fillAmount = empty ? 0f : value;
        }
    }
}
