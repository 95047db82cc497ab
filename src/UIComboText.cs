using UnityEngine;

/// <summary>
/// The combo counter of the battle screen: each hit adds to the count shown; ResetVal starts over.
/// </summary>
public class UIComboText : MonoBehaviour
{
    public UILabel m_countLabel;

    private int m_count;

    public void Add(int value, Color color, float stayDuration)
    {
        m_count += value;
        m_countLabel.text = m_count.ToString();
        m_countLabel.color = color;
    }

    public void ResetVal()
    {
        m_count = 0;
        m_countLabel.text = string.Empty;
    }
}
