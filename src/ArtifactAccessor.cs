/*
 * Holds references only, with no logic of its own. It has arrays for the repeated widgets
 * (artifacts, signet slots, signet icons) and single fields for the buttons, labels, slider,
 * panels, sprites and info tip that the artifact screen code reads.
 */
using UnityEngine;

/// <summary>
/// Widgets of the Artifact screen's prefab, as its screen logic reads them.
/// </summary>
public class ArtifactAccessor : UIAccessorBase
{
    /// <summary>
    /// Nothing here checks that a field is set, so an unassigned one stays null.
    /// </summary>
    public GameObject[] m_Artifacts;
    public GameObject[] m_SignetSlots;
    public GameObject m_AddExpBtn;
    public UISlider m_SignetSlider;
    public UILabel m_SliderLabel;
    public GameObject m_needItem1;
    public artifactInfoTipui m_artifactinfotips;
    public GameObject m_needItem2;
    public Transform m_ArtifactInsPanel;
    public Transform m_currArtifact;
    public UITableEX m_SignetLevelNode;
    public UISprite TitleSprite;
    public Transform m_CurrArtifactInfo;
    public Transform m_NextArtifactInfo;
    public GameObject m_RankUpBtn;
    public UIPanel m_ArtifactRankUpPanel;
    public UISprite[] m_SignetIcon;
    public Transform m_ArtifactInfoPanel;
    public Transform m_helpRoot;
    public GameObject m_InsPanesCloseBtn;
    public UILabel m_ArtifactLevelLabel;
    public UILabel m_SignetUplevelBtnLabel;
    public GameObject m_RetuinArtifactlistbtn;
    public GameObject m_RankUpUIBtn;
    public Transform m_Signethighlight;
    public UILabel m_SignetNameLabel;
    public GameObject m_LevelStar;
    public UISprite m_levelUpRedTip;
    public UISprite m_RankUpRedTip;
    public UILabel m_currLabel;
    public UISprite currArtifactIcon;
    public UILabel m_NeedLabel;
    public GameObject m_SignetInfoProfab;
}
