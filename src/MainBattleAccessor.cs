/*
 * Holds references, set in the inspector, to the battle screen's widgets: joystick, attack and
 * skill buttons with their backgrounds, cooldown sprites and labels, hero and monster bars, team
 * list, timers, auto-battle controls, activity panels and a mini map. The only logic is Start,
 * which hides the cure template and the low-health sprite when they are assigned. Other code reads
 * and drives these widgets through this object.
 */
using UnityEngine;

public class MainBattleAccessor : UIAccessorBase
{
    public EasyButton m_easyTouchButton;
    public Transform m_NGUIJoystickPic;
    public Transform m_joystickTransform;  

    public UISprite m_AttackBtnSprite;
    public UISprite m_Skill_1BtnSprite;
    public UISprite m_Skill_2BtnSprite;
    public UISprite m_Skill_3BtnSprite;
    public UISprite m_BloodBtnSprite;
    public UISprite m_VariantBtnSprite;

    public UISprite m_Skill_1BtnBG;
    public UISprite m_Skill_2BtnBG;
    public UISprite m_Skill_3BtnBG;
    public UISprite m_VariantBtnBG;
   

    /// <summary>
    /// Cooldown overlay sprites, one each for the three skills and the blood and variant buttons.
    /// The matching countdown labels are listed further down.
    /// </summary>
    public UISprite m_Skill_1CDSprite;
    public UISprite m_Skill_2CDSprite;
    public UISprite m_Skill_3CDSprite;
    public UISprite m_BloodCDSprite;
    public UISprite m_VariantCDSprite;

    public UISprite[] m_SkillBgs;

    public RefreshExpCtrl m_refreshExpCtrl;

    public UISprite m_heroIconSprite;
    public UISprite m_heroLowHpSprite;
    public UISprite m_petIconSprite;
    public UISprite m_heroFrameSprite;
    public UILabel m_heroLevelLabel;
    public Transform m_BattleRoot;
    public Transform m_skillsRoot;

    /// <summary>
    /// Hero health and mana bars, each made of a slider, a value label, a fill sprite and an alpha
    /// tween on that sprite.
    /// </summary>
    public UISlider m_HpSlider;
    public UISlider m_MpSlider;
    public UILabel m_HpLabel;
    public UILabel m_MpLabel;
    public UISprite m_HpSprite;
    public UISprite m_MpSprite;
    public TweenAlpha m_HpSpriteTweenAlpha;
    public TweenAlpha m_MpSpriteTweenAlpha;

    public UILabel m_HeroNameL;
    /// <summary>
    /// Monster side of the top bar, with a name, a health label, a slider and a fill sprite.
    /// </summary>
    public UILabel m_MonsterHeroNameL;
    public UILabel m_MonsteHpLabel;
    public UISlider m_MonsteHpSlider;
    public UISprite m_MonsteHpSprite;
    public Transform m_rightBattleRoot;
    public UILabel m_abyssHitlabel;
    public UILabel m_abyssHitBglabel;
    public UISprite m_killShowBg;

    public UITableEX m_teamEx;
    public UILabel m_missionLabel;

    public UILabel m_Skill_1CDLabel;
    public UILabel m_Skill_2CDLabel;
    public UILabel m_Skill_3CDLabel;
    public UILabel m_HPCDLabel;
    public UILabel m_VariantBtnLabel;
    public Transform m_missionLabelRoot;

    public UISprite m_exSprite;
    public UISlider m_exSlider;
    public UISprite m_exSpriteTop;
    public UISprite m_exSkillIcon;
    public Collider m_exCollider;
    public Transform m_exTip;
    public UILabel m_lblExTip;
    public UILabel m_lblExPercent;

    public Transform UnUsedRoot;
    public Transform m_uiPower;

    public Transform m_hpcostRoot;
    public UILabel m_hpCost;
    public UIVisitor m_hpVisitor;
    // Template row of the team list, copied for each team mate.
    public UIVisitor UTeamTmp;
    public UISprite m_hpCostType;
    public GameObject[] m_guadeSkill;
    public Transform m_SkipBattleBtn;
    public Transform m_ExitBattleBtn;
    public Transform m_AutoRotation;
    public UISprite m_AutoIcon;
    public Transform m_AutoBtn;
    public Transform m_autoRoot;
    public UILabel m_autovipLabel;
    /// <summary>
    /// Template object and the parent it belongs under. Start hides the template when it is
    /// assigned.
    /// </summary>
    public GameObject CureTemplate;
    public GameObject CureTemplateParent;
    public Transform m_transTimer;
    public UILabel m_lblTimer;
    public UILabel m_lblTimerDesc;
    public MainUIBuffContainer m_buff;
    public Transform m_skipNewbie;
    public GameObject m_TidyTipLabel;
    public UILabel m_autoBattleHint;
    public Transform m_startCounterRoot;
    public Transform m_stars;
    /// <summary>
    /// Three counter sprites and a label under m_startCounterRoot.
    /// </summary>
    public UISprite m_startCounterSprite1;
    public UISprite m_startCounterSprite2;
    public UISprite m_startCounterSprite3;
    public UILabel m_startCounterLabel;
    public UILabel DevilSquareDesLabel;
    public UILabel DevilBoxLabel;
    public UILabel DevilSquareTimeLabel;
    /// <summary>
    /// Template and parent pair like CureTemplate, but Start leaves this template as it is.
    /// </summary>
    public GameObject DevilAddTimeTemplate;
    public GameObject DevilAddTimeParent;
    public Transform m_centerRoot;
    public UIGridPetMain m_gridPetMain;
    public UIButton m_pullBackPetBtn;
    public UIToggle m_PetInitiativeBattleToggle;
    public Transform m_TransExLock;
    public UILabel m_TransExLockLabel;
    public Transform m_showOrHidePlayersBtn;
    public UISprite m_showOrHidePlayers;

    public Transform m_TopLeft_Root;
    public Transform m_OneVOneC;

    public Transform m_BuffDropC;

    public GameObject DevilSquareDesGO;
    public GameObject DevilSquareTimeGO;

    public GameObject m_DartCarGodButton;
    public GameObject m_EscortinfoPanel;
    public UILabel m_lblSkillPage;
    public UnionBuffBattle m_unionBuffBattle;
    public GameObject m_crystalLandInBattle;
    public GameObject m_sacredRuinsInfoPanel;
    public GameObject m_minMap;
    public GameObject m_minMapContainer;
    public GameObject m_pointTemplate;

    public GameObject m_activityMiniMapBtnArrow;

    /// <summary>
    /// Each reference is checked before it is hidden, so a prefab without either object still
    /// starts without an error.
    /// </summary>
    void Start(){
        if(CureTemplate != null)
            CureTemplate.SetActive(false);
        if (m_heroLowHpSprite != null)
        {
            m_heroLowHpSprite.gameObject.SetActive(false);
        }
    }
}
