/*
 * Holds the team match screen's widget references: the level map pages and drop list; the two
 * player slots with their scrolls, rolling animations and wait markers; the match timer and cancel
 * button; the wipe and invite cost labels; and the crystal and fight count labels. The screen
 * logic reads and drives them. Nothing here sets or checks a field, so a reference the prefab
 * leaves empty stays null.
 */
using UnityEngine;

/// <summary>
/// Widgets of the TeamMatch screen's prefab, as its screen logic reads them.
/// </summary>
public class TeamMatchAccessor : UIAccessorBase
{
    public LevelRewardUI raidReward;
    public SliderPage m_CopyMapSliderPage;
    public UISprite[] stars;
    public GameObject m_mapLoadMask;
    public UILabel m_LblMapName;
    public UIVisitor m_playerMainScroll1;
    public UIVisitor m_playerMainScroll2;
    public Transform m_TransDropItems;
    /// <summary>
    /// Slot one and slot two each have their own visitor, scroll visitor, wait root and rolling
    /// animation. This class does not tie them together, so code that fills one slot picks the
    /// matching fields by their 1 or 2 suffix.
    /// </summary>
    public UIVisitor m_player1;
    public UIVisitor m_player2;
    public Transform m_mainRoot;
    public UIVisitor m_unionBtn;
    public UIVisitor m_match_myInfo;
    public UILabel m_copy_LockHint;
    public Transform m_waitPlayer1;
    public Transform m_waitPlayer2;
    public Transform m_matchRoot;
    public UILabel m_level_name;
    public UILabel m_level_RFP;
    public UISprite m_level_nameBG;
    public UISprite m_copy_lockSprite;
    public ChatGrid m_levelChatGrid;
    public RollingAnimation m_rollAnim1;
    public RollingAnimation m_rollAnim2;
    public UIVisitor m_worldBtn;
    public UILabel m_wipeDesLabel;
    public UITags m_rightTags;
    public UIAnchor m_topRight;
    public UITableEX m_CopyMapEx;
    public UISprite m_level_RFPSprite;
    public UITableEX m_dropEx;
    public UILabel m_lblCancel;
    public UIPanel m_TransArrowPanel;
    public Transform m_TransRightBGS;
    public UIPanel m_TransRTPanel;
    public UIButton m_TransMatchTeamBtn;
    public UILabel m_rmbVipHint;
    public Transform m_radomMatchRoot;
    public Transform m_inviteMatchRoot;
    public UIButton m_wipeButton;
    public UILabel m_invitePCCost;
    public GameObject m_boosRoot;
    public PopupUIAnim m_popupUIAnim;
    public Transform m_TransInvitePlayerBtn;
    public UILabel m_match_LevelName;
    public Transform m_ShowRoot;
    public Transform m_TMLeftArrow;
    public Transform m_TMRightArrow;
    public UIVisitor m_cancelMatchBtn;
    public UILabel m_match_timeLabel;
    public UISlider m_match_TimeSlider;
    public UILabel m_blueCrystalCount;
    public UILabel m_redCrystalCount;
    public UILabel m_FihgtCount;
    public UILabel m_FightCount_TI;
    public Transform raidItemTipRoot;
    public UILabel m_wipeCost;
}
