/*
 * Reveals its label's starting text one character at a time and then removes itself from the
 * object.
 */
using UnityEngine;

/// <summary>Types its label's text out a few characters at a time (charsPerSecond), as a
/// dialogue speaks.</summary>
[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;

    private UILabel m_Label;
    private string m_strFull;
    private float m_fShown;

    public bool IsFinished
    {
        get { return m_strFull != null && m_Label != null && m_Label.text.Length >= m_strFull.Length; }
    }

    void Start()
    {
        m_Label = GetComponent<UILabel>();
        // The full text is captured before the label is blanked; any text set on the label later
        // is overwritten by the next Update.
        m_strFull = m_Label != null ? m_Label.text : string.Empty;
        m_fShown = 0f;
        if (m_Label != null)
            m_Label.text = string.Empty;
    }

    void Update()
    {
        if (m_Label == null || m_strFull == null)
            return;
        // Progress builds up in fractions: at 20 per second and a 0.016 s frame it grows by 0.32,
        // so a new character appears about every third or fourth frame. The Max turns a zero or
        // negative rate into 1 per second.
        m_fShown += Mathf.Max(1, charsPerSecond) * Time.deltaTime;
        int iCount = Mathf.Min(m_strFull.Length, (int)m_fShown);
        m_Label.text = m_strFull.Substring(0, iCount);
        if (iCount >= m_strFull.Length)
            Destroy(this);
    }
}
