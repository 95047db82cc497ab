/*
 * Holds references to the battle screen's widgets, so the screen code reaches them by field
 * instead of searching the object hierarchy. The public fields are serialized by Unity and filled
 * from the prefab; any field the prefab leaves unassigned stays null. Besides plain transforms and
 * labels, it exposes custom components and tween components, which screen code drives directly.
 */
using UnityEngine;

/// <summary>
/// Widgets of the BattleHUI screen's prefab, as its screen logic reads them.
/// </summary>
public class BattleHUIAccessor : UIAccessorBase
{
    /// <summary>
    /// The lengths of the array fields come from the serialized prefab data, so code indexing them
    /// has to stay within whatever length the prefab sets.
    /// </summary>
    public UIVisitor[] m_arrRankInfoVisitor;
    public Transform m_BloodCastleInfoTip;
    public UILabel[] m_wbBuffInnerLbls;
    public UILabel m_lblTowerWave;
    public Transform m_bossBeginTimer;
    public UISprite m_spWave;
    public MainUIBuffContainer m_buff;
    public Transform m_HPViewPrototype;
    public Transform m_tranRankInfo;
    public Transform m_questionPanel;
    public UISlider m_GoldenCastleBossFury;
    /// <summary>
    /// Kept separate from m_wbBuffInnerLbls, and each array is sized on its own in the prefab, so
    /// they need not be the same length.
    /// </summary>
    public UILabel[] m_wbBuffOuterLbls;
    public Transform m_wbBuffInner;
    public BossHPBar m_bossHp;
    public GameObject EscortinfoNode;
    /// <summary>
    /// The names m_ComoboText, m_PlayerProtorype and the other Protorype fields are the serialized
    /// names; keep them as written.
    /// </summary>
    public UIComboText m_ComoboText;
    public UILabel m_lblSelfRank_desc;
    public Transform m_PlayerProtorype;
    public Transform m_worldBossBuff;
    public Transform m_TransBossCountDown;
    public Transform m_PlayerHpRoot;
    public Transform m_ExtraSkillBlurEffect;
    public UILabel m_lblFightPlayerNum;
    public Transform m_bufGoldBtn;
    public Transform m_bufCrystalBtn;
    public UIEnemyIndicator m_PVPIndicator;
    public Transform m_bloodVFX;
    public Transform m_dropHint;
    public Transform m_ChatBubble;
    public Transform m_TimeCoolDownProtorype;
    public Transform m_QuartzProtorype;
    public UISprite m_ExtraSkillItem;
    public Transform m_ExtraSkillItemEffectPos;
    public HUDText m_bossHUDText;
    public UILabel m_CrystaHPLaber;
    public UISlider m_GoldenCastleCrystalHP;
    public UIStretch m_NcStretch;
    public Transform m_CountDownVictory;
    public UISprite[] m_bufSmallIcons;
    public Transform m_vfxRootBuf;
    public UILabel m_lblBossBeginTimer;
    public UILabel m_towerLabel;
    public UIEnemyIndicator m_EnemyIndicator;
    public Transform m_BossShow;
    /// <summary>
    /// The alpha and position tweens are stored as separate fields from m_BossShow so code can
    /// reach each component without a GetComponent call.
    /// </summary>
    public TweenAlpha m_BossShowTweenAlpha;
    public TweenPosition m_BossShowTweenPosition;
    public Transform m_BattleHUDUIHurt;
    public UISlider m_GoblinsHPSlider;
    public UISlider m_CarriageHPSlider;
    public HUDText m_GoldenCastleCrystalHudText;
    public NcCurveAnimation m_NCA;
    public UILabel m_lblCDV;
    public UITableEX m_rankInfoVisitor;
    public Transform m_DropHintRoot;
    public UILabel m_questionTimerlbl;
    public Transform m_correctQuestion;
    public UILabel m_lblCorrectQuestion;
    public UISprite m_spBossCountDown;
    public UISprite m_spZDKS;
    public UISprite m_spBossCountLight;
    public UITexture m_texFight;
    public Transform m_CountDown;
    public UILabel m_lblCountDown;
    public UISprite m_bossBgSp;
    public UISprite m_bossSp;
    public UISprite m_bossWaveRedBgSp;
    public Transform m_bossWave;
    public UILabel m_lblBossName;
    public Transform m_FliVfxNode;
}
