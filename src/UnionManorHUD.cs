using UnityEngine;

/// <summary>The union manor fight bar: both sides' player icons, scores and the time left.</summary>
public class UnionManorHUD : MonoBehaviour
{
    public UITableEX m_leftIconEX;
    public UITableEX m_rightIconEX;
    public UILabel m_myScore;
    public UILabel m_oppScore;
    public GameObject m_timecounter;
}
