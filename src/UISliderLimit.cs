using UnityEngine;

/// <summary>
/// A slider whose value stays between m_minValue and m_maxValue (both within 0..1); dragging past
/// them is pulled back.
/// </summary>
public class UISliderLimit : UISlider
{
    public float m_minValue = 0f;
    public float m_maxValue = 1f;

    void Awake()
    {
        EventDelegate.Add(onChange, Limit);
    }

    private void Limit()
    {
        float limited = Mathf.Clamp(value, m_minValue, m_maxValue);
        if (limited != value)
        {
            value = limited;
        }
    }
}
