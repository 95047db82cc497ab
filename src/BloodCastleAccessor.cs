/*
 * Holds the references for a match screen: buttons to start a match, run one challenge, sweep,
 * cancel or exit; labels for open time, counts, sweep cost and open conditions; and the player
 * slots, rolling animations, fade tween and timer slider of the matchmaking view. It has no logic
 * of its own, only public fields.
 */
using UnityEngine;

public class BloodCastleAccessor : UIAccessorBase
{
	public GameObject m_StartMatchBtn;

	public GameObject m_OneChallengeBtn;

	public GameObject m_SweptButton;

	public GameObject m_ExitBtn;

	public UILabel m_OpenTimeLabel;

	public UILabel m_CurrentCount;

	public UILabel m_ChallengCount;

	/// <summary>
	/// Root of the matchmaking view; the fields down to the timer label belong to it.
	/// </summary>
	public GameObject m_MatchUINode;

	public GameObject m_CancelMatchBtn;

	public TweenAlpha m_MatchUIAnim;

	public RollingAnimation m_rollAnim1;

	public RollingAnimation m_rollAnim2;

	public UIVisitor m_myplayer;

	public UIVisitor m_player1;

	public UIVisitor m_player2;

	public UIVisitor m_playerMainScroll1;

	public UIVisitor m_playerMainScroll2;

	public UISlider m_match_TimeSlider;

	public UILabel m_match_timeLabel;

	public GameObject m_biaotigo;

	public GameObject m_MatchPlay1BlackBoard;

	public GameObject m_MatchPlay2BlackBoard;

	public GameObject[] m_AnimWidgetlist;

	public GameObject m_Itemico1;

	public GameObject m_Itemico2;

	public Transform m_TipsTf;

	public Transform m_helpButton;

	public Transform raidItemTipRoot;

	public LevelRewardUI raidReward;

	public UILabel m_SweptButtonLabel;

	public UILabel m_SweptneedValueLabel;

	public UILabel m_OpenConditionLabel;

	public UISprite m_NeedVipSprite;
}
