/*
 * Holds the inspector-assigned widgets of an activity screen, grouped under m_Entrance and m_Metch
 * with a chain-animation array for each; it has no logic of its own, since Start is empty.
 */
using UnityEngine;


/// <summary>
/// 活动部分UI
/// </summary>
public class SacredRuinsAccessor : UIAccessorBase
{
    public Transform m_Entrance;
    public Transform m_Metch;
    public UILabel m_lblTips;
    public UIWrapContentAssist m_TeamWrapAssist;
    public GameObject m_HeadElement;
    public UISlider m_MetchSlider;
    public UILabel m_lblMetchTime;
    public ChainWheelAnim[] m_entranceChains;
    public ChainWheelAnim[] m_metchChains;
    public UIButton m_MetchBtn;
    public UILabel m_openTime;
    public UILabel m_lblMetchTips;

    void Start()
    {
    }
}
