/*
 * Holds the tower screen's widget references for its logic: the tower list table and scroll panel;
 * the PVE toggle marks with their VIP and crystal labels; the PVE reward and award labels; the PVP
 * floor, time and coin labels; and the currency labels and anchors. Nothing here sets or checks a
 * field, so one left empty in the prefab stays null.
 */
using UnityEngine;

/// <summary>
/// Widgets of the Tower screen's prefab, as its screen logic reads them.
/// </summary>
public class TowerAccessor : UIAccessorBase
{
    public UILabel m_btnlabel;
    public Transform m_BtnTrans;
    /// <summary>
    /// m_Pvetoggle_Marks, m_pvetoggle_vips and m_Pvetoggle_crystals are separate arrays, and
    /// nothing here keeps their lengths equal. Code that indexes them together checks each length.
    /// </summary>
    public Transform[] m_Pvetoggle_Marks;
    public UILabel m_rightItemLabel;
    public Transform m_rootBtn;
    public UILabel[] m_pvetoggle_vips;
    public UIButton m_startTowerUIBtn;
    public UIScrollView m_ScrollView;
    public TweenScale m_towerRootTweenScale;
    public Transform m_shorRoot;
    public UILabel m_PVERewardLabel;
    public UILabel m_PVEGetTip;
    public Transform m_TopRootTip;
    public UISprite m_rightItemLine;
    public UILabel m_energyPoint;
    public Transform m_topRootBtn;
    public UITableEX m_towerDatasEX;
    public UIPanel m_towerPanel;
    public Transform m_leftAnchor;
    public Transform m_topRightAnchor;
    public Transform m_seo;
    public UILabel[] m_Pvetoggle_crystals;
    public UILabel m_PVEAward_coin;
    public UILabel m_lblGoTo;
    public UILabel m_PVPCaptch;
    public UILabel m_PVPLayer;
    public UILabel m_PVPRemainTime;
    public UILabel m_PVPProtectTime;
    public UISprite m_AwardItemIcon;
    public GameObject rightItem;
    public Transform m_topRoot;
    public Transform m_root;
    public Transform m_helpButtonRoot;
    public UILabel m_DPLabel;
    public UILabel m_DPLabel2;
    public UILabel m_PVPChallengeTime;
    public UILabel m_PVPChallengeTime2;
    public Transform m_RootTip;
    public UISprite m_pvpCoinIcon;
    public UILabel m_pvpCoinAward;
    public UILabel m_AwardItemCount;
    public UILabel m_blueCrystal;
    public UILabel m_redCrystal;
    public UILabel m_coin;
    public UIButton m_PVERewardBtn;
    public Transform m_BG;
}
