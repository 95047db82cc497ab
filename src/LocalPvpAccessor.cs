/*
 * Holds the references to the labels, buttons, award-box visitors, match view and roots that a
 * screen's logic reads. It has no behaviour of its own.
 */
using UnityEngine;


public class LocalPvpAccessor : UIAccessorBase
{
    public UISprite m_spHeroPortrait;
    public UnityEngine.Transform m_vipRoot;
    public UILabel m_lblBuffDesc;
    public UILabel m_lblMyName;
    public UILabel m_lblMyForce;
    public UILabel m_lblMyWinCnt;
    public UIButton[] m_btnAwardBoxs;
    public UnityEngine.Transform m_mainUI;
    /// <summary>
    /// Typed as the MatchUI component, so that view is reached directly rather than through a
    /// transform.
    /// </summary>
    public MatchUI m_matchUI;
    public UILabel m_lblDesc;
    public UILabel m_lblChallengeCnt;
    public UIPanel m_awardHintPanel;
    public UIVisitor[] m_awardBoxVis;
    public UIGridCenter m_awardGridCenter;
    public UnityEngine.Transform m_rotateTs;
    public UnityEngine.Transform m_helpButton;
    public UIButton m_btnStartMatch;
    public UILabel m_lblStartMatch;
}
