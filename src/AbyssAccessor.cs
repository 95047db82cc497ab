/*
 * Holds references to the Abyss screen's widgets, tweens, colliders and one animation clip, which
 * the screen logic reads. The class has only public fields and no code, so each field stays null
 * until something outside this class assigns it. Renaming a field can break whatever assigns it by
 * name.
 */
using UnityEngine;

/// <summary>
/// Widgets of the Abyss screen's prefab, as its screen logic reads them.
/// </summary>
public class AbyssAccessor : UIAccessorBase
{
    public UITableEX m_dlgGetChestEx;
    public Transform m_chainPanel;
    public TweenPosition m_TweenPosBG;
    public Transform m_levelInfoDlg;
    public UISprite m_BossPic;
    public UIPanel m_scrollPanel;
    public Transform m_boxPanel;
    public UISprite m_mapBG;
    public BoxCollider m_BigCollider;
    public GameObject m_GoOuter;
    public UIScrollView m_scrollView;
    public Transform m_DlgLevelInfoRevenge;
    public UILabel m_lblScrollCnt;
    public BoxCollider m_dlgLevelInfoCollider;
    /// <summary>
    /// A PopupUIAnim component; the field name is kept exactly as spelled.
    /// </summary>
    public PopupUIAnim m_poupUIAnim;
    public UILabel m_lblCrystal;
    public UILabel m_lblRedCrystal;
    public Transform m_levelPanel;
    /// <summary>
    /// An array with no fixed length here; any code that reads it by index depends on how many
    /// entries were assigned.
    /// </summary>
    public Transform[] m_transLineDot;
    public Transform m_refreshBtn;
    /// <summary>
    /// An animation clip asset rather than a scene widget.
    /// </summary>
    public AnimationClip m_animClipflag;
    public UILabel m_lblForce;
    public Transform m_DlgLevelInfoBossPic;
    public Transform m_DlgLevelInfoHat;
    public Transform m_DlgLevelInfoTitle;
    public Transform m_DlgLevelInfoBossInfo;
    public Transform m_DlgLevelInfoConfirmBtn;
    public UILabel m_lblVipInfo;
    public Transform m_dlgGetChest;
    public UISprite m_chestTipBg;
    public UITableEX m_chestTipEx;
    public Transform m_buttonHelpRoot;
    public BoxCollider m_boxCollider;
    public Transform m_levelRoot;
    public UILabel m_lblCurrentForce;
    public UILabel m_lblRefreshTime;
    public UILabel m_lblExp;
    public UISprite m_spBuffIcon;
    public UILabel m_lblBuffDesc;
    public UILabel m_lblBossForce;
    public UILabel m_lblLevelName;
    public UILabel m_lblLevelContent;
    public UILabel m_lblBossTitle;
    public Transform m_dlgRefresh;
    public Transform m_bossDescTipRoot;
    public UILabel m_bossTip_bossName;
    public UILabel m_bossTip_bossForce;
    public UILabel m_bossTip_bossDesc;
    public Transform m_transChestTip;
}
