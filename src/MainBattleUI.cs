/*
 * Drives the in-battle HUD. It turns keyboard, gamepad-axis and on-screen joystick input into a
 * movement vector and a pending skill slot, and it shows skill cooldowns, the HP, MP and EX bars,
 * buffs, timers and pet heads. It also builds the extra panels each battle mode needs: escort,
 * 1v1, crystal land, sacred ruins, devil square, manor fight and boss. Nearly every update comes
 * in through handlers that InitMenuProc subscribes on GUIGlobalEvent (plus one on GlobalEvent) and
 * DestroyMenuProc unsubscribes. Callers also poll GetMoveDir and GetIssuedSkillSlotID through
 * those same events. Every widget comes from the MainBattleAccessor on uiCtrlObj, and per-slot
 * skill state lives in UISkillData entries keyed by slot id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using UnityEngine;

/// <summary>
/// UI logic for the battle HUD, built on UILogicBase and overriding its InitMenuProc,
/// DestroyMenuProc, OnShowActive and OnHideActive hooks. Fields are grouped by feature, often just
/// above the methods that use them.
/// </summary>
public class MainBattleUI : UILogicBase<MainBattleUI>
{
    /// <summary>
    /// Resource path of the effect PlayCDOverVfx spawns over a skill cover when a cooldown ends or
    /// is cleared early.
    /// </summary>
    const string COOLDOWNVFX_PATH = "Prefabs/VFX/ui/ui_cd_01";

    /// <summary>
    /// The values double as the integer slot ids stored in UISkillData.m_SkillSlotID and
    /// m_toIssueSkillSlotID, so their order matters. HandleCDView writes a numeric countdown only
    /// for ids above Attack (0), and HandleAtkKey maps keys 1 to 5 onto Attack, Skill_1 to Skill_3
    /// and EX. No key reaches Skill_4, and HP goes through TogleBtnClick directly. SIZE is a count
    /// sentinel, not a slot.
    /// </summary>
    public enum E_SkillSlotID
    {
        Attack,
        Skill_1,
        Skill_2,
        Skill_3,
        Skill_4,
        HP,
        EX,
        SIZE,
    }

    private const float m_mapWidth = 200;				//图片大小
    private const float m_mapheight = 200;
    /// <summary>
    /// Chooses the sprite, offset and depth that MainUI_OnAddSacredRuinsMinMapPoint gives a new map
    /// marker; Max is a sentinel and gets no sprite branch.
    /// </summary>
    public enum E_MinMapPointType
    {
        Self = 0,           // 自身
        Enmy = 1,           // 敌人
        Friend = 2,         // 本阵营
        Halidom = 3,        // 圣物
        BluePlaceItem = 4,  // 蓝方摆设
        RedPlaceItem = 5,   // 红方摆设
        Max = 6,
    }
    /// <summary>
    /// SetCityOrBattle compares these numerically. Values below OneVOne (12) open city chat, values
    /// up to and including OneVOne show the exit button, and values above Abyss (8) hide the
    /// auto-battle elements. Inserting or renumbering members therefore shifts those ranges.
    /// </summary>
    public enum E_MainUIType
    {
        BattleState = 1,
        Tower = 2,
        BloodCastle = 3,
        DevilSquare = 4,
        GoldenCastle = 5,
        Boss = 6,
        PetSoul = 7,
        Abyss = 8,
        CrystalLand = 9,
        Escort = 10,
        SacredRuins = 11,
        OneVOne = 12,
        AutoBattleState = 13,
        NewBie = 14,
    }
    /// <summary>
    /// Set by SetCityOrBattle; read by LockControllers, SetAutoBtn, OnLevelUp, HeroIconBtnOnClick
    /// and the boss show/hide handlers, so it must hold the current mode before they run.
    /// </summary>
    private E_MainUIType type;
    public E_MainUIType LastMainUIType
    {
        get { return type; }
    }
    /// <summary>
    /// Holds every widget the HUD touches. It is resolved in InitMenuProc, and nearly every method
    /// dereferences it without a null check.
    /// </summary>
    public MainBattleAccessor m_accessor;
    private UnityEngine.Camera m_uiCamera;
    /// <summary>
    /// Rebuilt from zero on every UpdateMovedirAndIssueSkill call and read through GetMoveDir.
    /// VirtualThumbCheck leaves it normalized, but the keyboard diagonals in HandleMoveKey have
    /// length √2.
    /// </summary>
    private Vector3 m_moveDir;
    /// <summary>
    /// Gates VirtualThumbCheck. It is true while the menu is shown and cleared in OnHideActive, so
    /// a hidden HUD ignores the joystick.
    /// </summary>
    private bool canCtrlJoystick = false;
    /// <summary>
    /// One-shot pending skill slot, with -1 meaning none. HandleAtkKey and TogleBtnClick set it,
    /// and GetIssuedSkillSlotID hands it out once and resets it.
    /// </summary>
    private int m_toIssueSkillSlotID;
    /// <summary>
    /// One entry per registered slot, found by slot id through GetUISkillData. InitData creates or
    /// empties it, so it only holds slots that RegistSkill has seen since the menu was initialised.
    /// </summary>
    private List<UISkillData> m_UISkillDataList;
    /// <summary>
    /// When false, GetMoveDir reports no movement even though m_moveDir is still computed each
    /// tick.
    /// </summary>
    private bool m_bHandleInput = true;

    private Transform m_bottomRight;
    private Transform m_offset_skill;

    /// <summary>
    /// Per-slot state shared between RegistSkill, the click path and the HandleCDView coroutine;
    /// the widget references are rebound every time RegistSkill runs for the slot.
    /// </summary>
    public class UISkillData
    {
        public int m_SkillSlotID;
        public int m_SkillID;
        public float m_SkillCD;
        /// <summary>
        /// True from ToggleCD until HandleCDView leaves its loop. ClearCD reads it to decide
        /// between flagging a running cooldown and playing the finish effect at once.
        /// </summary>
        public bool m_InCD = false;
        /// <summary>
        /// Set when HandleCDView has already played the finish effect, so a second exit path for
        /// the same cooldown does not play it again.
        /// </summary>
        public bool m_playVFX = false;
        public UISprite m_skillCDCover;
        public UILabel m_skillCDLabel;
        public UISprite m_skillIcon;
        public Collider m_skillCollider;
        public UIButton m_skillUIButton;
        /// <summary>
        /// Stored by SetSkillEnableByMp and only affects colour through NormalColor; canClick
        /// ignores it.
        /// </summary>
        public bool enoughMP = true;
        /// <summary>
        /// Cleared by SetSkillCanUsed when a debuff blocks the skill. It makes NormalColor red,
        /// makes canClick false, and makes IsSkillInCD report the slot as unavailable.
        /// </summary>
        public bool canUsed = true;
        /// <summary>
        /// Set by ClearCD while a cooldown runs. HandleCDView checks it each frame and breaks out
        /// early, then resets it before playing the finish effect.
        /// </summary>
        public bool clearCD = false;
        /// <summary>
        /// Checks are in priority order: a blocked skill shows red even when MP is short, then
        /// short MP shows MainUI.DULL_RED, otherwise white.
        /// </summary>
        public Color NormalColor
        {
            get
            {
                if (canUsed == false)
                    return Color.red;

                return enoughMP ? Color.white : MainUI.DULL_RED;
            }
        }

        /// <summary>
        /// A slot is clickable only when not blocked and not cooling down; MP shortage does not
        /// prevent the click here.
        /// </summary>
        public bool canClick()
        {
            if (canUsed == true && m_InCD == false) return true;
            return false;
        }

        /// <summary>
        /// The countdown component HandleCDView starts on the slot's label. Its remaining time
        /// drives the numeric text, and its OnFinish ends the cooldown loop.
        /// </summary>
        public TimeCoolDown tcd;

        /// <summary>
        /// Clears only the cooldown flags. The skill id, CD length and widget bindings are kept, so
        /// the slot stays registered.
        /// </summary>
        public void ResetData()
        {
            m_InCD = false;
            m_playVFX = false;
            clearCD = false;
        }
    }
    /// <summary>
    /// EX button position cached by InitData. ConvertTargetPos measures HUD offsets from it, so it
    /// goes stale if the skill panel moves later.
    /// </summary>
    private Vector3 m_EXHUDElementPos;
    /// <summary>
    /// Parent under which trail effects are spawned and reset, so their zero local position is the
    /// EX button.
    /// </summary>
    private Transform m_EXBtnTansform;
    private GameObject m_crystalLandGo;
    /// <summary>
    /// True while SacredRuinsHitAnim is running. Together with the queue it decides whether a new
    /// tip plays now or waits.
    /// </summary>
    private bool m_SacredRuinsTipsIsPlaying = false;

    /// <summary>
    /// 充能技能按钮相对于Game ui camera的坐标
    /// </summary>
    public Vector3 GetEXButtonPos()
    {
        // The result is the EX collider's local position plus those of its parent (m_offset_skill)
        // and grandparent (m_bottomRight). That equals its position in the great-grandparent's
        // space only while both parents are unscaled and unrotated. InitData must have set both
        // transforms first.
        Vector3 offset = m_accessor.m_exCollider.transform.localPosition;
        offset += this.m_offset_skill.localPosition;
        offset += m_bottomRight.localPosition;
        return offset;
    }

    /// <summary>
    /// One element per team member UID. SetTeamPlayer adds and removes entries, and RefreshHPorMP
    /// looks them up by UID.
    /// </summary>
    private List<TeamPlayerElement> m_TeamPlays = new List<TeamPlayerElement>();

    /// <summary>
    /// One queued sacred-ruins banner: the text, an optional background sprite name and a voice id
    /// passed to BattleHelper.PlayVoice.
    /// </summary>
    private class SacredRuinsTipsData
    {
        public string msg;
        public string bg;
        public string voice;
    }

    /// <summary>
    /// Tips that arrive while a banner is playing wait here in arrival order. Each finished
    /// SacredRuinsHitAnim dequeues and starts the next one.
    /// </summary>
    Queue<SacredRuinsTipsData> m_SacredRuinsTipsQueue = new Queue<SacredRuinsTipsData>();

    /// <summary>
    /// Time.timeSinceLevelLoad when the last battle-hit banner started. MainUI_OnSetBattleHit uses
    /// it to allow at most one banner per 4 seconds.
    /// </summary>
    float m_lastAbyssHit = 0;
    /// <summary>
    /// Created on the first RefreshBuffDrop and destroyed by DestroyBuffDrop, which InitData and
    /// DestroyMenuProc both call.
    /// </summary>
    BuffDropManager m_buffDropManger;
    PvpOneVOneUI m_OneVOneUI;

    /// <summary>
    /// Slot id of the last skill that entered cooldown via ToggleCD; 0 makes SetOtherSkillActive do
    /// nothing.
    /// </summary>
    int lastToggleSlot = 0;

    /// <summary>
    /// The six tweens started by the two-argument AbyssHitAnim, kept so the next call can rewind
    /// and disable them before replaying.
    /// </summary>
    UITweener[] tweeners = new UITweener[6];
    /// <summary>
    /// Pop-in time of the hit label in seconds; the label springs back in half of it. abyssHitDur2
    /// is the background label's grow time, and it fades over 1.4 times that.
    /// </summary>
    float abyssHitDur1 = 0.08f;
    float abyssHitDur2 = 0.2f;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuMainBattle; }

    }

    protected override global::E_Gamepad_Type gamepadType
    {
        get { return global::E_Gamepad_Type.Joystick; }
    }

    /// <summary>
    /// Default cooldown in seconds for the escort invincibility button; DartCarAddBuff replaces it
    /// with the ESCORT_CARBUFF_CD config value before use.
    /// </summary>
    uint carbuffCoolCD = 10;
    // UI Menu
    protected override void InitMenuProc()
    {
        // Base initialisation runs first because uiCtrlObj, used just below, is expected to be set
        // up by it.
        base.InitMenuProc();

        // Everything after this line reads m_accessor, so a missing MainBattleAccessor on the
        // control object surfaces as null references further down.
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<MainBattleAccessor>();
        }

        // InitData resets input state, binds the attack listener and caches the EX button
        // transforms; InitJoyTouch then picks up the UI camera and the EasyTouch activation event.
        this.InitData();
        this.InitJoyTouch();

        this.canCtrlJoystick = true;

        // 安全检查EasyTouch
        this.CheckEasyTouch();

        // The joystick stays off while the loading screen is up. HandleActiveEasyTouchEvent or
        // OnShowActive turn it on later.
        if (!ComponentSingleton<LoadingUI>.Ins.IsShowAndActive())
        {
            this.ActiveEasyJoystick(true);
        }

        // Rage (the EX gauge) starts from zero on every battle HUD creation, and
        // RefreshEXFillAmount overwrites it with each update.
        MyPlayerInfo.Instance().m_Rage = 0;

        // Until ActiveEXBtn(true) runs, IsSkillInCD reports the EX slot as unavailable and
        // EXButtonOnClick ignores presses.
        bActiveEx = false;

        ComponentSingleton<NPCBillboardUI>.Ins.Show();

        // Each handler added here keeps this instance reachable from the global event object.
        // DestroyMenuProc removes the same list, and any new subscription needs a matching removal
        // there.
        GUIGlobalEvent.Instance().OnShowNGUIJoystick += this.ShowNGUIJoystick;
        GUIGlobalEvent.Instance().OnGetMoveDir += this.GetMoveDir;
        GUIGlobalEvent.Instance().OnUpdateMoveAndSkill += this.UpdateMovedirAndIssueSkill;
        GUIGlobalEvent.Instance().OnSetHandleInput += this.SetHandleInput;
        GUIGlobalEvent.Instance().OnGetIssureSkillSlotID += this.GetIssuedSkillSlotID;
        GUIGlobalEvent.Instance().OnRegistSkill += this.RegistSkill;
        GUIGlobalEvent.Instance().OnSetOtherSkillActive += this.SetOtherSkillActive;
        GUIGlobalEvent.Instance().OnSetSkillEnableByMp += this.SetSkillEnableByMp;
        GUIGlobalEvent.Instance().OnSetSkillCanUsedByDeBuff += this.SetSkillCanUsed;
        GUIGlobalEvent.Instance().OnHiddenGuadeSkillButtons += this.HiddenAllGuadeButton;
        GUIGlobalEvent.Instance().OnRefreshHeroInfo += this.RefreshHeroInfo;
        GUIGlobalEvent.Instance().OnRefreshBattlePetHeadInfo += this.RefreshBattlePetHeadInfo;
        GUIGlobalEvent.Instance().OnSetBattlePetHeadInfoState += this.SetBattlePetHeadInfoState;
        GUIGlobalEvent.Instance().OnRefreshExp += this.RefreshExp;
        GUIGlobalEvent.Instance().OnShowExp += this.ShowExp;
        GUIGlobalEvent.Instance().OnRefreshBattleHp += this.RefreshHp;
        GUIGlobalEvent.Instance().OnRefreshBattleHpAlpha += this.RefreshHpAlpha;
        GUIGlobalEvent.Instance().OnRefreshBattelMp += this.RefreshMp;
        GUIGlobalEvent.Instance().OnSetBattleHit += MainUI_OnSetBattleHit;
        GUIGlobalEvent.Instance().OnSetSacredRuinsHit += MainUI_OnSetSacredRuinsHit;
        GUIGlobalEvent.Instance().OnRefreshBuffDrop += RefreshBuffDrop;
        GUIGlobalEvent.Instance().OnToggleCD += this.ToggleCD;
        GUIGlobalEvent.Instance().OnRefreshTeamPlayerHPOrMP += RefreshHPorMP;
        GUIGlobalEvent.Instance().OnSetTeamPlayer += this.SetTeamPlayer;

        GUIGlobalEvent.Instance().OnShowMissionHUD += RefreshMissionInfo;

        GUIGlobalEvent.Instance().OnRefreshEXFillAmount += RefreshEXFillAmount;
        GUIGlobalEvent.Instance().OnActiveEXButton += ActiveEXBtn;
        GUIGlobalEvent.Instance().OnActiveExFx += ActiveExFx;
        GUIGlobalEvent.Instance().OnPlayEXFVXAnimation += PlayEXAnimation;
        GUIGlobalEvent.Instance().OnActiveHPButton += ActiveHPBtn;
        GUIGlobalEvent.Instance().OnSetHPCost += SetHPCost;
        GUIGlobalEvent.Instance().OnClearCD += ClearCD;
        GUIGlobalEvent.Instance().OnLockMainButtonControllers += LockControllers;
        GUIGlobalEvent.Instance().OnClearHpCountDownLabel += ClearHPTimeCountDownLabel;
        GUIGlobalEvent.Instance().OnSetAutoBtnState += SetAutoBtn;
        GUIGlobalEvent.Instance().OnActiveBattleBtn += ActiveAutoBattleBtn;
        GUIGlobalEvent.Instance().OnSetPlayerCure += SetPlayerCure;
        GUIGlobalEvent.Instance().OnAddBuff += AddBuff;
        GUIGlobalEvent.Instance().OnRemoveBuff += RemoveBuff;
        GUIGlobalEvent.Instance().OnRemoveAllBuff += RemoveAllBuff;
        GUIGlobalEvent.Instance().OnShowLevelTimer += MainUI_OnShowLevelTimer;
        GUIGlobalEvent.Instance().OnPasueLevelTimer += MainUI_OnPasueLevelTimerCD;
        GUIGlobalEvent.Instance().OnShowAbyssTimerNoCount += MainUI_OnShowAbyssTimerNoCount;
        GUIGlobalEvent.Instance().OnShowSkipNewbieButton += ShowSkipNewbieButton;
        GUIGlobalEvent.Instance().OnShowTidyPackTip += showTidyPackTip;
        GUIGlobalEvent.Instance().OnPlayLevelBeginAnim += PlayBattleBeginAnim;

        GUIGlobalEvent.Instance().OnRefreshLevelStarCounter += RefreshStarDur;
        GUIGlobalEvent.Instance().OnStopLevelStarCounter += StopBattleTimeCounter;
        GUIGlobalEvent.Instance().OnActiveLevelStarCounter += ActiveStarTimeCounter;

        GUIGlobalEvent.Instance().OnLevelUpCallBack += OnLevelUp;
        GUIGlobalEvent.Instance().OnDevilSquareForMainUIDataDelegate += SetDevilSquareData;
        GUIGlobalEvent.Instance().OnDevilSquareAddChallengeTime += SetDevilSquareChallengeTime;

        GUIGlobalEvent.Instance().OnInitManorFightHUD += InitManorFightHUD;
        GUIGlobalEvent.Instance().OnRefreshManorFightScore += RefreshScore;
        GUIGlobalEvent.Instance().OnSetManorPlayerDead += SetManorPlayerDead;
        GUIGlobalEvent.Instance().OnRefreshManorPlayerBloodSlider += RefreshManorPlayerBloodSlider;
        GUIGlobalEvent.Instance().OnAddManorPlayerHUD += AddManorPlayerHUD;
        GUIGlobalEvent.Instance().OnDeleteBattleHUD += DeleteManorPlayerHUD;

        GUIGlobalEvent.Instance().OnRegisterSkillLock += RegistSkillLock;
        GUIGlobalEvent.Instance().OnSetShowOrHidePlayers += SetShowOrHidePlayers;
        GUIGlobalEvent.Instance().onShowGoldenGuardMonsterName += ShowGoldenGuardMonsterName;
        // This one subscribes to GlobalEvent rather than GUIGlobalEvent: the escort invincibility
        // result refreshes whether the button is still affordable.
        GlobalEvent.Instance().OnEscortUseInvincibleRst += EscortUseInvincibleRst;

        GUIGlobalEvent.Instance().OnCrystalLandInfoDelegate += SetCrystalLandInfo;
        GUIGlobalEvent.Instance().OnCrystalLandLeftTimesDelegate += SetCrystalLandCollectTimes;
        GUIGlobalEvent.Instance().OnShowCollectInCrystalLandDelegate += ShowCollectInCrystalLand;
        GUIGlobalEvent.Instance().OnHideCollectInCrystalLandDelegate += HideCollectInCrystalLand;
        GUIGlobalEvent.Instance().OnCrystalLandInBattleCountDelegate += SetCrystalLandInBattleCount;
        GUIGlobalEvent.Instance().OnsetVariantBtnCD += setVariantBtnCD;

        GUIGlobalEvent.Instance().OnSacredRuinsShowScore += SetSacredRuinsShowScore;
        GUIGlobalEvent.Instance().OnShowSacredRuinsLeftTime += MainUI_OnShowSacredRuinsLeftTime;
        GUIGlobalEvent.Instance().OnSacredRuinsLeftTips += MainUI_OnSacredRuinsLeftTips;
        GUIGlobalEvent.Instance().OnSacredRuinsKillCount += MainUI_OnSacredRuinsKillCount;
        GUIGlobalEvent.Instance().OnAddSacredRuinsMinMapPoint += MainUI_OnAddSacredRuinsMinMapPoint;
        GUIGlobalEvent.Instance().OnDeleteSacredRuinsMinMapPoint += MainUI_OnDeleteSacredRuinsMinMapPoint;
        GUIGlobalEvent.Instance().OnSacredRuinsMinMapUpdate += MainUI_OnSacredRuinsMinMapUpdate;

        // The pack-tidy hint starts hidden; HeroIconBtnOnClick also hides it when the hero icon is
        // pressed.
        this.showTidyPackTip(false);
        m_accessor.m_unionBuffBattle.Create();

        // Clears the flag in case a previous instance was destroyed mid-animation, otherwise the
        // next tip would only be queued and never shown.
        m_SacredRuinsTipsIsPlaying = false;
    }



    protected override void DestroyMenuProc()
    {
        // Teardown first resets per-battle state so a reopened HUD starts clean, then unsubscribes
        // every handler added in InitMenuProc.
        ComponentSingleton<NPCBillboardUI>.Ins.Hide(true);

        // Dropping queued tips means a coroutine still finishing on m_killShowBg finds nothing to
        // chain into.
        m_SacredRuinsTipsQueue.Clear();
        this.ActiveEasyJoystick(false);
        this.UnregistJoyTouchEvent();
        m_TeamPlays.Clear();
        m_UnusedEXFVX.Clear();
        m_UsedEXFVX.Clear();
        this.m_points.Clear();
        // A null cache makes RefreshStarDur rebuild it, and clearing beginTimeCounter lets
        // BeginStartTimeCounter start a new counter next battle.
        starDursCache = null;
        beginTimeCounter = false;
        m_lastAbyssHit = 0;
        // The devil-square round counter and first-entry flag restart, so the box label shows x0
        // again on the next first call.
        FirstTimeEnterDevilSquare = true;
        devilRound = 0;
        m_playerManorList.Clear();

        // These removals mirror the subscriptions in InitMenuProc one for one.
        GUIGlobalEvent.Instance().OnsetVariantBtnCD -= setVariantBtnCD;
        GUIGlobalEvent.Instance().OnShowNGUIJoystick -= this.ShowNGUIJoystick;
        GUIGlobalEvent.Instance().OnGetMoveDir -= this.GetMoveDir;
        GUIGlobalEvent.Instance().OnUpdateMoveAndSkill -= this.UpdateMovedirAndIssueSkill;
        GUIGlobalEvent.Instance().OnSetHandleInput -= this.SetHandleInput;
        GUIGlobalEvent.Instance().OnGetIssureSkillSlotID -= this.GetIssuedSkillSlotID;
        GUIGlobalEvent.Instance().OnRegistSkill -= this.RegistSkill;
        GUIGlobalEvent.Instance().OnSetOtherSkillActive -= this.SetOtherSkillActive;
        GUIGlobalEvent.Instance().OnSetSkillEnableByMp -= this.SetSkillEnableByMp;
        GUIGlobalEvent.Instance().OnSetSkillCanUsedByDeBuff -= this.SetSkillCanUsed;
        GUIGlobalEvent.Instance().OnHiddenGuadeSkillButtons -= this.HiddenAllGuadeButton;
        GUIGlobalEvent.Instance().OnRefreshHeroInfo -= this.RefreshHeroInfo;
        GUIGlobalEvent.Instance().OnRefreshBattlePetHeadInfo -= this.RefreshBattlePetHeadInfo;
        GUIGlobalEvent.Instance().OnSetBattlePetHeadInfoState -= this.SetBattlePetHeadInfoState;
        GUIGlobalEvent.Instance().OnRefreshExp -= this.RefreshExp;
        GUIGlobalEvent.Instance().OnShowExp -= this.ShowExp;
        GUIGlobalEvent.Instance().OnRefreshBattleHp -= this.RefreshHp;
        GUIGlobalEvent.Instance().OnRefreshBattleHpAlpha -= this.RefreshHpAlpha;
        GUIGlobalEvent.Instance().OnRefreshBattelMp -= this.RefreshMp;
        GUIGlobalEvent.Instance().OnSetBattleHit -= MainUI_OnSetBattleHit;
        GUIGlobalEvent.Instance().OnSetSacredRuinsHit -= MainUI_OnSetSacredRuinsHit;
        GUIGlobalEvent.Instance().OnRefreshBuffDrop -= RefreshBuffDrop;
        GUIGlobalEvent.Instance().OnToggleCD -= this.ToggleCD;
        GUIGlobalEvent.Instance().OnRefreshTeamPlayerHPOrMP -= RefreshHPorMP;
        GUIGlobalEvent.Instance().OnSetTeamPlayer -= this.SetTeamPlayer;

        GUIGlobalEvent.Instance().OnShowMissionHUD -= RefreshMissionInfo;

        GUIGlobalEvent.Instance().OnRefreshEXFillAmount -= RefreshEXFillAmount;
        GUIGlobalEvent.Instance().OnActiveEXButton -= ActiveEXBtn;
        GUIGlobalEvent.Instance().OnActiveExFx -= ActiveExFx;
        GUIGlobalEvent.Instance().OnPlayEXFVXAnimation -= PlayEXAnimation;
        GUIGlobalEvent.Instance().OnActiveHPButton -= ActiveHPBtn;
        GUIGlobalEvent.Instance().OnSetHPCost -= SetHPCost;
        GUIGlobalEvent.Instance().OnClearCD -= ClearCD;
        GUIGlobalEvent.Instance().OnLockMainButtonControllers -= LockControllers;
        GUIGlobalEvent.Instance().OnClearHpCountDownLabel -= ClearHPTimeCountDownLabel;
        GUIGlobalEvent.Instance().OnSetAutoBtnState -= SetAutoBtn;
        GUIGlobalEvent.Instance().OnActiveBattleBtn -= ActiveAutoBattleBtn;
        GUIGlobalEvent.Instance().OnSetPlayerCure -= SetPlayerCure;
        GUIGlobalEvent.Instance().OnAddBuff -= AddBuff;
        GUIGlobalEvent.Instance().OnRemoveBuff -= RemoveBuff;
        GUIGlobalEvent.Instance().OnRemoveAllBuff -= RemoveAllBuff;
        GUIGlobalEvent.Instance().OnShowLevelTimer -= MainUI_OnShowLevelTimer;
        GUIGlobalEvent.Instance().OnPasueLevelTimer -= MainUI_OnPasueLevelTimerCD;
        GUIGlobalEvent.Instance().OnShowAbyssTimerNoCount -= MainUI_OnShowAbyssTimerNoCount;
        GUIGlobalEvent.Instance().OnShowSkipNewbieButton -= ShowSkipNewbieButton;
        GUIGlobalEvent.Instance().OnShowTidyPackTip -= showTidyPackTip;
        GUIGlobalEvent.Instance().OnPlayLevelBeginAnim -= PlayBattleBeginAnim;
        GUIGlobalEvent.Instance().OnRefreshLevelStarCounter -= RefreshStarDur;
        GUIGlobalEvent.Instance().OnStopLevelStarCounter -= StopBattleTimeCounter;
        GUIGlobalEvent.Instance().OnActiveLevelStarCounter -= ActiveStarTimeCounter;
        GUIGlobalEvent.Instance().OnLevelUpCallBack -= OnLevelUp;
        GUIGlobalEvent.Instance().OnDevilSquareForMainUIDataDelegate -= SetDevilSquareData;
        GUIGlobalEvent.Instance().OnDevilSquareAddChallengeTime -= SetDevilSquareChallengeTime;

        GUIGlobalEvent.Instance().OnInitManorFightHUD -= InitManorFightHUD;
        GUIGlobalEvent.Instance().OnRefreshManorFightScore -= RefreshScore;
        GUIGlobalEvent.Instance().OnSetManorPlayerDead -= SetManorPlayerDead;
        GUIGlobalEvent.Instance().OnRefreshManorPlayerBloodSlider -= RefreshManorPlayerBloodSlider;
        GUIGlobalEvent.Instance().OnAddManorPlayerHUD -= AddManorPlayerHUD;
        GUIGlobalEvent.Instance().OnDeleteBattleHUD -= DeleteManorPlayerHUD;

        GUIGlobalEvent.Instance().OnRegisterSkillLock -= RegistSkillLock;
        GUIGlobalEvent.Instance().OnSetShowOrHidePlayers -= SetShowOrHidePlayers;
        GUIGlobalEvent.Instance().onShowGoldenGuardMonsterName -= ShowGoldenGuardMonsterName;
        GlobalEvent.Instance().OnEscortUseInvincibleRst -= EscortUseInvincibleRst;

        GUIGlobalEvent.Instance().OnCrystalLandInfoDelegate -= SetCrystalLandInfo;
        GUIGlobalEvent.Instance().OnCrystalLandLeftTimesDelegate -= SetCrystalLandCollectTimes;
        GUIGlobalEvent.Instance().OnShowCollectInCrystalLandDelegate -= ShowCollectInCrystalLand;
        GUIGlobalEvent.Instance().OnHideCollectInCrystalLandDelegate -= HideCollectInCrystalLand;
        GUIGlobalEvent.Instance().OnCrystalLandInBattleCountDelegate -= SetCrystalLandInBattleCount;

        GUIGlobalEvent.Instance().OnSacredRuinsShowScore -= SetSacredRuinsShowScore;
        GUIGlobalEvent.Instance().OnShowSacredRuinsLeftTime -= MainUI_OnShowSacredRuinsLeftTime;
        GUIGlobalEvent.Instance().OnSacredRuinsLeftTips -= MainUI_OnSacredRuinsLeftTips;
        GUIGlobalEvent.Instance().OnSacredRuinsKillCount -= MainUI_OnSacredRuinsKillCount;
        GUIGlobalEvent.Instance().OnAddSacredRuinsMinMapPoint -= MainUI_OnAddSacredRuinsMinMapPoint;
        GUIGlobalEvent.Instance().OnDeleteSacredRuinsMinMapPoint -= MainUI_OnDeleteSacredRuinsMinMapPoint;
        GUIGlobalEvent.Instance().OnSacredRuinsMinMapUpdate -= MainUI_OnSacredRuinsMinMapUpdate;

        // Only drops the follower list reference; the follower widgets go away with their parent
        // panel.
        ClearCrystalLandData();

        // Stops a repeating RefreshCastleInfo invoke if one was scheduled on this component.
        if (IsInvoking("RefreshCastleInfo"))
            this.CancelInvoke("RefreshCastleInfo");
        ComponentSingleton<ChatUI>.Ins.Hide(false);
        // The 1v1 panel removes its own listeners before being destroyed, and the buff-drop panel
        // is destroyed, before base teardown runs.
        this.DestroyOneVOneUI();
        this.DestroyBuffDrop();
        base.DestroyMenuProc();
        VariantManager.Instance().ClearAllTrans();
        // Also cancels a pending HandleActiveEasyTouchEvent scheduled by AcitveEasyTouchEvent, so
        // it cannot fire on a torn-down menu.
        CancelInvoke();
    }



    protected override void OnShowActive()
    {
        // Reopens city-region chat on every show, even in modes where SetCityOrBattle had hidden
        // chat.
        GUIHelper.OpenChatUI(E_Chat_Region.City);
        base.OnShowActive();
        // The joystick and EasyTouch are re-enabled and the joystick is allowed to drive movement
        // again after a hide.
        this.ActiveEasyJoystick(true);
        this.CheckEasyTouch();
        this.canCtrlJoystick = true;
    }

    protected override void OnHideActive()
    {
        base.OnHideActive();
        // Movement and any pending skill are cleared so nothing carries over while the HUD is
        // hidden.
        this.m_moveDir = Vector3.zero;
        this.m_toIssueSkillSlotID = -1;
        // Simulates releasing the attack button, which sets m_toggleAttack false and lets the
        // ToggleAttack coroutine end on its next loop check.
        AttackButtonOnPress(gameObject, false);
        this.canCtrlJoystick = false;
        ActiveEasyJoystick(false);
        // Chat is hidden with the HUD; OnShowActive reopens it.
        ComponentSingleton<ChatUI>.Ins.Hide(false);
    }

    private void showTidyPackTip(bool show)
    {
        // The tip label is optional in the prefab, so a missing one is skipped.
        if (m_accessor.m_TidyTipLabel)
        {
            m_accessor.m_TidyTipLabel.SetActive(show);
        }

    }


    private void CheckEasyTouch()
    {
        // EasyTouch is enabled only when the loading screen is down and it is currently off; it is
        // never disabled here.
        if (!ComponentSingleton<LoadingUI>.Ins.IsShow && !EasyTouch.instance.enable)
        {
            this.ActiveEasyTouch(true);
        }
    }

    private void MainUI_OnSetSacredRuinsHit(string msg, string bg, string voice)
    {
        // Each tip is wrapped so it can be queued and replayed later with its own background and
        // voice.
        SacredRuinsTipsData _data = new SacredRuinsTipsData();
        _data.msg = msg;
        _data.bg = bg;
        _data.voice = voice;
        // Plays at once only when nothing is queued and nothing is playing. Otherwise the tip
        // joins the queue, which keeps tips in arrival order.
        if (m_SacredRuinsTipsQueue.Count == 0 && !m_SacredRuinsTipsIsPlaying)
        {
            // The animation runs on the background sprite's MonoBehaviour, so stopping its
            // coroutines cancels any half-finished banner before a new one starts.
            m_accessor.m_killShowBg.StopAllCoroutines();
            m_accessor.m_killShowBg.StartCoroutine(SacredRuinsHitAnim(_data));
        }
        else
        {
            m_SacredRuinsTipsQueue.Enqueue(_data);
        }
    }

    private IEnumerator SacredRuinsHitAnim(SacredRuinsTipsData data)
    {
        // The flag stays set for the whole animation, about 2.33 s (0.08 + 2 + 0.25), which is
        // what makes MainUI_OnSetSacredRuinsHit queue new tips.
        m_SacredRuinsTipsIsPlaying = true;
        BattleHelper.PlayVoice(data.voice);
        m_accessor.m_abyssHitlabel.text = data.msg;
        // Both the front label and the enlarging background label carry the same text for the
        // burst effect.
        m_accessor.m_abyssHitBglabel.text = data.msg;
        m_accessor.m_killShowBg.alpha = 1;
        // With no background given, the sprite name is set to a single space rather than an empty
        // string.
        if (string.IsNullOrEmpty(data.bg))
        {
            m_accessor.m_killShowBg.spriteName = " ";
        }
        else
        {
            m_accessor.m_killShowBg.spriteName = data.bg;
            m_accessor.m_killShowBg.MakePixelPerfect();
        }

        // The background label grows to 1.8× over 0.2 s while fading out over 0.28 s (0.2 × 1.4).
        TweenScale.Begin(m_accessor.m_abyssHitBglabel.gameObject, abyssHitDur2, new Vector3(1.8f, 1.8f, 1.8f));

        TweenAlpha.Begin(m_accessor.m_abyssHitBglabel.gameObject, abyssHitDur2 * 1.4f, 0);

        TweenScale.Begin(m_accessor.m_abyssHitlabel.gameObject, abyssHitDur1, new Vector3(1.3f, 1.3f, 1.3f));
        // The front label pops to 1.3× over 0.08 s, then springs back to 1× over 0.04 s below.
        yield return new WaitForSeconds(abyssHitDur1);

        // 回弹
        TweenScale.Begin(m_accessor.m_abyssHitlabel.gameObject, abyssHitDur1 / 2, new Vector3(1f, 1f, 1f));
        // Hold time during which the message stays readable.
        yield return new WaitForSeconds(2);

        // 消失
        TweenAlpha.Begin(m_accessor.m_abyssHitlabel.gameObject, 0.25f, 0);
        TweenAlpha.Begin(m_accessor.m_killShowBg.gameObject, 0.25f, 0);
        yield return new WaitForSeconds(0.25f);

        // 回复初始状态
        m_accessor.m_abyssHitlabel.transform.localScale = Vector3.zero;
        m_accessor.m_abyssHitBglabel.transform.localScale = Vector3.zero;
        m_accessor.m_abyssHitlabel.alpha = 1;
        m_accessor.m_abyssHitBglabel.alpha = 1;
        m_SacredRuinsTipsIsPlaying = false;

        // Chains the next queued tip, so a burst of tips plays back to back without overlapping.
        if (m_SacredRuinsTipsQueue.Count > 0)
        {
            SacredRuinsTipsData nextData = m_SacredRuinsTipsQueue.Dequeue();
            m_accessor.m_killShowBg.StopAllCoroutines();
            m_accessor.m_killShowBg.StartCoroutine(SacredRuinsHitAnim(nextData));
        }
    }
    private void MainUI_OnSetBattleHit(string msg)
    {
        // Inserts a line break after every run of 17 non-whitespace characters. A 20-character
        // string without spaces becomes its first 17 characters, a newline, then the last 3.
        msg = Regex.Replace(msg, @"(\S{17})", match => match + "\n");
        // In Abyss levels a message identical to the one already on the label is dropped. The
        // comparison uses the wrapped text, matching what was stored.
        if (GameStatePlay.Instance() != null && GameStatePlay.Instance().GetLevelType() == ELevelType.Abyss && m_accessor.m_abyssHitlabel.text == msg)
            return;

        // Throttle: a new banner starts only when more than 4 seconds have passed since the last
        // one started. Messages inside that window are dropped, not queued.
        if (Time.timeSinceLevelLoad - m_lastAbyssHit > 4)
        {
            // Battle-hit banners have no background image, unlike sacred-ruins tips that share the
            // same sprite.
            m_accessor.m_killShowBg.spriteName = string.Empty;

            m_lastAbyssHit = Time.timeSinceLevelLoad;
            StartCoroutine(AbyssHitAnim(msg));
        }
    }

    private void RefreshBuffDrop(UIItem item, Vector3 pos)
    {
        Vector3 scenePos = Vector3.zero;
        // Flattening z keeps the drop on the UI plane before the position is converted.
        pos.z = 0;
        if (m_buffDropManger == null)
        {
            // The panel is created once and reused. Positioning its transform at the world point
            // and reading localPosition back converts that point into the parent's local space;
            // the transform is then reset to the origin.
            GameObject go = GUIHelper.LoadMenuComponent("BuffDrop", m_accessor.m_BuffDropC, gameObject, 0);
            go.transform.localScale = Vector3.one;
            go.transform.position = pos;
            scenePos = go.transform.localPosition;
            go.transform.localPosition = Vector3.zero;
            m_buffDropManger = go.GetComponent<BuffDropManager>();
        }
        else
        {
            m_buffDropManger.transform.localScale = Vector3.one;
            m_buffDropManger.transform.position = pos;
            scenePos = m_buffDropManger.transform.localPosition;
            m_buffDropManger.transform.localPosition = Vector3.zero;
        }

        // The converted position travels with the item, so BuffDropManager can start the drop
        // where the pickup happened.
        BuffDropData data = new BuffDropData()
        {
            Item = item,
            Pos = scenePos
        };
        m_buffDropManger.AddItem(data);
    }

    private void DestroyBuffDrop()
    {
        // Unity's overloaded null check also treats an already destroyed panel as missing.
        if (m_buffDropManger != null)
        {
            GameObject.Destroy(m_buffDropManger.gameObject);
            m_buffDropManger = null;
        }
    }

    IEnumerator AbyssHitAnim(string msg, string bgName)
    {
        // Variant that takes a background sprite name and keeps its tweens in the tweeners array.
        m_accessor.m_abyssHitlabel.text = m_accessor.m_abyssHitBglabel.text = msg;
        m_accessor.m_killShowBg.spriteName = bgName;
        m_accessor.m_killShowBg.MakePixelPerfect();

        // Rewinds and disables the six tweens from the previous run so a replay does not resume
        // half-finished scale or alpha values.
        for (int i = 0; i < tweeners.Length; i++)
        {
            var tweenr = tweeners[i];
            if (tweenr)
            {
                tweenr.ResetToBeginning();
                tweenr.enabled = false;
            }
        }
        // Restores full alpha and zero scale explicitly so the pop-in always starts from the same
        // state.
        m_accessor.m_killShowBg.alpha = 1;
        m_accessor.m_abyssHitlabel.alpha = 1;
        m_accessor.m_abyssHitBglabel.alpha = 1;
        m_accessor.m_abyssHitlabel.transform.localScale = Vector3.zero;
        m_accessor.m_abyssHitBglabel.transform.localScale = Vector3.zero;

        // Indices 0 to 5 follow the order tweens are started here, which is the order the loop
        // above rewinds them.
        tweeners[0] = TweenScale.Begin(m_accessor.m_abyssHitBglabel.gameObject, abyssHitDur2, new Vector3(1.8f, 1.8f, 1.8f));
        tweeners[1] = TweenAlpha.Begin(m_accessor.m_abyssHitBglabel.gameObject, abyssHitDur2 * 1.4f, 0);
        tweeners[2] = TweenScale.Begin(m_accessor.m_abyssHitlabel.gameObject, abyssHitDur1, new Vector3(1.3f, 1.3f, 1.3f));
        yield return new WaitForSeconds(abyssHitDur1);
        tweeners[3] = TweenScale.Begin(m_accessor.m_abyssHitlabel.gameObject, abyssHitDur1 / 2, new Vector3(1f, 1f, 1f));
        yield return new WaitForSeconds(2);
        tweeners[4] = TweenAlpha.Begin(m_accessor.m_abyssHitlabel.gameObject, 0.25f, 0);
        tweeners[5] = TweenAlpha.Begin(m_accessor.m_killShowBg.gameObject, 0.25f, 0);
    }

    IEnumerator AbyssHitAnim(string msg)
    {
        // Plain variant used by MainUI_OnSetBattleHit: it does not touch the background sprite and
        // resets the labels to zero scale and full alpha at the end.
        m_accessor.m_abyssHitlabel.text = m_accessor.m_abyssHitBglabel.text = msg;

        TweenScale.Begin(m_accessor.m_abyssHitBglabel.gameObject, abyssHitDur2, new Vector3(1.8f, 1.8f, 1.8f));
        TweenAlpha.Begin(m_accessor.m_abyssHitBglabel.gameObject, abyssHitDur2 * 1.4f, 0);
        TweenScale.Begin(m_accessor.m_abyssHitlabel.gameObject, abyssHitDur1, new Vector3(1.3f, 1.3f, 1.3f));
        yield return new WaitForSeconds(abyssHitDur1);
        TweenScale.Begin(m_accessor.m_abyssHitlabel.gameObject, abyssHitDur1 / 2, new Vector3(1f, 1f, 1f));
        yield return new WaitForSeconds(2);
        TweenAlpha.Begin(m_accessor.m_abyssHitlabel.gameObject, 0.25f, 0);
        // Waits for the 0.25 s fade to finish before snapping the labels back to their hidden
        // start state.
        yield return new WaitForSeconds(0.25f);
        m_accessor.m_abyssHitlabel.transform.localScale = Vector3.zero;
        m_accessor.m_abyssHitBglabel.transform.localScale = Vector3.zero;
        m_accessor.m_abyssHitlabel.alpha = 1;
        m_accessor.m_abyssHitBglabel.alpha = 1;
    }
    private void InitData()
    {
        // -1 means no skill is pending, as GetIssuedSkillSlotID and HandleAtkKey expect.
        this.m_moveDir = Vector3.zero;
        this.m_toIssueSkillSlotID = -1;
        // The list is reused across re-initialisations, so slots from an earlier battle are
        // dropped and must be registered again through RegistSkill.
        if (m_UISkillDataList == null)
        {
            m_UISkillDataList = new List<UISkillData>();
        }
        else
        {
            m_UISkillDataList.Clear();
        }

        ShowSkipNewbieButton(false);

        // The press listener sits on the attack sprite's parent, which carries the button
        // collider, so holding it drives the ToggleAttack loop.
        UIEventListener listener = UIEventListener.Get(m_accessor.m_AttackBtnSprite.transform.parent.gameObject);
        listener.onPress = AttackButtonOnPress;

        //Skill准备
        m_offset_skill = m_accessor.m_exCollider.transform.parent;
        m_bottomRight = m_offset_skill.parent;

        // Cached once, so later layout changes to the skill panel are not reflected in
        // ConvertTargetPos.
        m_EXHUDElementPos = GetEXButtonPos();
        m_EXBtnTansform = m_accessor.m_exCollider.transform;

        GUIHelper.ShowActive(m_accessor.m_AutoRotation, false);
        GUIHelper.ShowActive(m_accessor.m_autoBattleHint.transform, false);
        // The add-HP hint starts hidden, matching the state ActiveAddHpHint compares against.
        showAddHpHint = false;

        // Clears any 1v1 or buff-drop panel left from a previous mode before new per-mode setup.
        DestroyOneVOneUI();
        DestroyBuffDrop();
        // Hard difficulties hide the star bar here; SetSkillPageInfo then labels the active skill
        // page.
        InitStarCoolDownCompents();
        this.SetSkillPageInfo();
    }

    #region 不同战斗按钮Root设置

    public void SetCityOrBattle(E_MainUIType _type)
    {
        // Every mode numbered below OneVOne counts as city here and opens city chat; OneVOne and
        // higher hide chat.
        bool isCity = ((int)_type < (int)E_MainUIType.OneVOne);
        if (isCity)
            GUIHelper.OpenChatUI(E_Chat_Region.City);
        else
        {
            ComponentSingleton<ChatUI>.Ins.Hide(false);
        }

        // 设置运送界面
        if (_type == E_MainUIType.Escort)
        {
            GUIHelper.ShowActive(m_accessor.m_EscortinfoPanel.transform, true);
            if (GameInfo.Instance().m_isEscortOrPlunder)
            {
                GUIHelper.ShowActive(m_accessor.m_DartCarGodButton.transform, true);
                UIEventListener.Get(m_accessor.m_DartCarGodButton).onClick = DartCarAddBuff;

                // Greys out the button at once if the player already lacks the crystals it costs.
                EscortUseInvincibleRst();
            }
            else
            {
                GUIHelper.ShowActive(m_accessor.m_DartCarGodButton.transform, false);
            }

            // Second label of the invincibility button shows the crystal cost from world config;
            // the first label is the countdown text.
            m_accessor.m_DartCarGodButton.GetComponent<UIVisitor>().labels[1].text = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ESCORT_CARBUFF_NEED_CRYSTAL).parValue.ToString();
        }
        else
        {
            GUIHelper.ShowActive(m_accessor.m_EscortinfoPanel.transform, false);
            GUIHelper.ShowActive(m_accessor.m_DartCarGodButton.transform, false);
        }

        // The main battle, skill and right-hand roots are always shown; the hero name block is
        // hidden unless golden-castle guard mode reopens it below.
        GUIHelper.ShowActive(m_accessor.m_BattleRoot, true);
        GUIHelper.ShowActive(m_accessor.m_skillsRoot, true);
        GUIHelper.ShowActive(m_accessor.m_rightBattleRoot, true);
        GUIHelper.ShowActive(m_accessor.m_HeroNameL.transform.parent, false);
        // The exit button appears for every mode up to and including OneVOne (12) and is hidden
        // for AutoBattleState and NewBie.
        GUIHelper.ShowActive(m_accessor.m_ExitBattleBtn, ((int)_type <= (int)E_MainUIType.OneVOne));
        //炼金屋不设置变身
        if (_type != E_MainUIType.PetSoul && _type != E_MainUIType.GoldenCastle)
        {
            if (VariantManager.Instance().m_myPlayerTransInfo != null)
            {
                // equipedTransIndex is one-based, with 0 meaning none. An index of 2 selects
                // transTgtInfos[1], whose monster id sets the button icon.
                if (VariantManager.Instance().m_myPlayerTransInfo.equipedTransIndex > 0)
                {
                    int index = (int)VariantManager.Instance().m_myPlayerTransInfo.equipedTransIndex;
                    TransTgtInfo tranInfo = VariantManager.Instance().m_myPlayerTransInfo.transTgtInfos[index - 1];
                    ResetVariantBtn(tranInfo.tgtMonsterTypeID, true);
                }
                else
                {
                    ResetVariantBtn(0, false);
                }
            }
            else
            {
                ResetVariantBtn(0, false);
            }
        }
        else
        {
            ResetVariantBtn(0, false);
        }

        // AutoBattleState has no auto button and locks the skill controls. LockControllers still
        // sees the previous mode here, because type is assigned only near the end of this method.
        if (_type == E_MainUIType.AutoBattleState)
        {
            //挂机界面没有挂机按钮
            GUIHelper.ShowActive(m_accessor.m_autoRoot, false);
            this.LockControllers(true);
        }

        // Every mode numbered above Abyss (8) hides the auto-battle button root and hint.
        if ((int)_type > (int)E_MainUIType.Abyss)
        {
            HideAutoBattleElement();
        }

        // A golden-castle guarder plays as a monster: the name block is shown and the player's own
        // HP and MP bars are hidden; RefreshHp feeds the monster bar instead.
        if (_type == MainBattleUI.E_MainUIType.GoldenCastle)
        {
            if (GameInfo.Instance().IsGoldenGuarder)
            {
                GUIHelper.ShowActive(m_accessor.m_HeroNameL.transform.parent, true);

                GUIHelper.ShowActive(m_accessor.m_HpSlider.transform.parent, false);
                GUIHelper.ShowActive(m_accessor.m_MpSlider.transform.parent, false);
            }
        }

        if (_type == E_MainUIType.CrystalLand)
        {
            // The crystal-land panel is instantiated under the accessor. Its line dropdown reports
            // changes both to its own LineClick and, through lineCallback, to
            // CrystalLandLineCallback.
            GameObject go = GameObject.Instantiate(GUIHelper.LoadMenuPrefab("CrystalLandInBattle")) as GameObject;
            if (go != null)
            {
                go.transform.parent = m_accessor.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;

                _crystalLandAccessor = go.GetComponent<CrystalLandInBattleAccessor>();
                if (_crystalLandAccessor != null)
                {
                    _crystalLandAccessor.lineCallback = CrystalLandLineCallback;
                    _crystalLandAccessor.RegistEvent(gameObject);
                    EventDelegate.Add(_crystalLandAccessor.linesList.onChange, _crystalLandAccessor.LineClick);

                    // Starts in union mode with the mode picker hidden.
                    InitCrystalLand();
                }
            }
        }


        // The sacred-ruins tip panel starts hidden, and the mini map shows only in SacredRuins
        // mode.
        GUIHelper.ShowActive(m_accessor.m_sacredRuinsInfoPanel.transform, false);
        GUIHelper.ShowActive(m_accessor.m_minMap.transform, _type == MainBattleUI.E_MainUIType.SacredRuins);
        if (_type == MainBattleUI.E_MainUIType.SacredRuins)
        {
            // Mini map corners are loaded from config before any point is added, because
            // ExchangeCoordinates reads them.
            initMiniMap();
            GameObject sacredRuinsGO = GameObject.Instantiate(GUIHelper.LoadMenuPrefab("SacredRuinsInBattle")) as GameObject;
            if (sacredRuinsGO != null)
            {
                sacredRuinsGO.transform.parent = m_accessor.transform;
                sacredRuinsGO.transform.localPosition = Vector3.zero;
                sacredRuinsGO.transform.localScale = Vector3.one;
                sacredRuinsGO.transform.localRotation = Quaternion.identity;

                // Sacred ruins reuses the crystal-land accessor type and the same field, so score,
                // timer and kill-count handlers reach this panel through _crystalLandAccessor.
                _crystalLandAccessor = sacredRuinsGO.GetComponent<CrystalLandInBattleAccessor>();
                if (_crystalLandAccessor != null)
                {
                    _crystalLandAccessor.RegistEvent(gameObject);
                }
            }
        }

        // The show/hide-players toggle exists only in boss fights, matching the guard in
        // SetShowOrHidePlayers and ShowOrHidePlayersOnClick.
        GUIHelper.ShowActive(m_accessor.m_showOrHidePlayersBtn, _type == MainBattleUI.E_MainUIType.Boss);

        // Stored only after all per-mode setup, so handlers reading type during this method still
        // see the previous mode.
        this.type = _type;

        // The star counter shows only for normal battle-state levels that are not world boss,
        // union boss or abyss.
        bool activeStarCounter = _type == E_MainUIType.BattleState && GameInfo.Instance().LevelType != ELevelType.WorldBoss &&
                GameInfo.Instance().LevelType != ELevelType.UnionBoss && GameInfo.Instance().LevelType != ELevelType.Abyss;
        ActiveStarTimeCounter(activeStarCounter);
    }
    /// <summary>
    /// Finish handler of the invincibility countdown: re-enables the button and clears the
    /// countdown text.
    /// </summary>
    void clearcarbuffbuttoncd()
    {
        GUIHelper.SetButtonActive(true, m_accessor.m_DartCarGodButton.GetComponent<UIButton>());
        m_accessor.m_DartCarGodButton.GetComponent<UIVisitor>().labels[0].text = string.Empty;
    }

    void EscortUseInvincibleRst()
    {
        // Re-checked on every invincibility result. When crystals fall short the button is
        // disabled and the price turns red; it is not re-enabled here when they suffice.
        uint totalCrystal = MyPlayerInfo.Instance().MyAssetProperty.totalCrystal;
        uint needCrystal = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ESCORT_CARBUFF_NEED_CRYSTAL).parValue;
        if (needCrystal > totalCrystal)
        {
            GUIHelper.SetButtonActive(false, m_accessor.m_DartCarGodButton.GetComponent<UIButton>());
            m_accessor.m_DartCarGodButton.GetComponent<UIVisitor>().labels[1].color = Color.red;
        }
    }

    void DartCarAddBuff(GameObject go)
    {
        // Clicks are ignored without enough crystals, which also protects against a click arriving
        // before the button greys out.
        uint totalCrystal = MyPlayerInfo.Instance().MyAssetProperty.totalCrystal;
        uint needCrystal = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ESCORT_CARBUFF_NEED_CRYSTAL).parValue;
        if (needCrystal > totalCrystal)
        {
            return;
        }
        // The cooldown length is reloaded from config on every use, so config changes apply to the
        // next click.
        carbuffCoolCD = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ESCORT_CARBUFF_CD).parValue;
        GUIHelper.SetButtonActive(false, m_accessor.m_DartCarGodButton.GetComponent<UIButton>());
        // The button is disabled before the request is sent and stays disabled until the
        // countdown's OnFinish runs clearcarbuffbuttoncd.
        NetworkProxy.SendEscortUseInvincibleReq();
        var tcd = TimeCoolDown.Begin(m_accessor.m_DartCarGodButton.GetComponent<UIVisitor>().labels[0], carbuffCoolCD);
        tcd.mTimeType = TimeCoolDown.TimeType.FormatCountDown;
        tcd.OnFinish = clearcarbuffbuttoncd;
    }

    public void CreateOneVOneUI()
    {
        //加载1V1的界面
        if (m_OneVOneUI == null)
        {
            // Created only once per HUD. Later calls only re-hide the exit button and the top-left
            // root.
            GameObject go = GUIHelper.LoadMenuComponent("OneVOne", m_accessor.m_OneVOneC, gameObject, 0);
            m_OneVOneUI = go.GetComponent<PvpOneVOneUI>();
            m_OneVOneUI.transform.localPosition = Vector3.zero;
            m_OneVOneUI.transform.localScale = Vector3.one;
            // The buff widget is moved into the 1v1 container at a fixed offset of (-44, -103), so
            // it stays under the 1v1 layout until the HUD is rebuilt.
            m_accessor.m_buff.transform.parent = m_accessor.m_OneVOneC;
            m_accessor.m_buff.transform.localPosition = new Vector3(-44, -103, 0);
            m_accessor.m_buff.transform.localScale = Vector3.one;
            m_OneVOneUI.AddListener();
        }
        GUIHelper.HideTransform(m_accessor.m_ExitBattleBtn.transform);
        GUIHelper.ShowActive(m_accessor.m_TopLeft_Root, false);
    }

    private void DestroyOneVOneUI()
    {
        if (m_OneVOneUI != null)
        {
            // Listeners are removed before the object is destroyed so the 1v1 panel does not keep
            // receiving events.
            m_OneVOneUI.RemoveListener();
            GameObject.Destroy(m_OneVOneUI.gameObject);
            m_OneVOneUI = null;
        }
    }

    public void SetPetSoulBattle()
    {
        // Pet-soul battles have no MP, so the bar is emptied; RefreshMp keeps it empty for this
        // level type.
        m_accessor.m_MpLabel.text = string.Empty;
        m_accessor.m_MpSlider.value = 0;

        GUIHelper.HideTransform(m_accessor.m_exCollider.transform);
        GUIHelper.ShowActive(m_accessor.m_hpVisitor.transform, false);

        // Swaps the frame sprite and lowers the frame to y = -72 while keeping its x and z.
        m_accessor.m_heroFrameSprite.spriteName = "chongtouxiangkuang";
        m_accessor.m_heroFrameSprite.transform.localPosition = new Vector3(m_accessor.m_heroFrameSprite.transform.localPosition.x, -72, m_accessor.m_heroFrameSprite.transform.localPosition.z);

        // The portrait and level come from the active pet, when one exists and has a config.
        PetOneData petData = PetManager.Instance().ActivePet;
        if (petData != null && petData.cfg != null)
        {
            m_accessor.m_petIconSprite.atlas = UIAtlasManager.Ins.GetAtlas(petData.cfg.iconHeadAtlas);
            m_accessor.m_petIconSprite.spriteName = petData.cfg.iconHeadName;
            m_accessor.m_heroLevelLabel.text = petData.cfg.level.ToString();
            //调整位置
            m_accessor.m_heroLevelLabel.transform.parent.localPosition = new Vector3(7, 23, 0);
        }

        // Experience is not shown in pet-soul battles.
        GUIHelper.ShowActive(m_accessor.m_refreshExpCtrl.m_ExpLabel.transform, false);
        GUIHelper.ShowActive(m_accessor.m_refreshExpCtrl.transform, false);
    }

    #region 自动战斗
    /// <summary>
    /// Hides both the auto-battle root and its hint label.
    /// </summary>
    void HideAutoBattleElement()
    {
        GUIHelper.ShowActive(m_accessor.m_autoRoot, false);
        GUIHelper.ShowActive(m_accessor.m_autoBattleHint.transform, false);
    }
    #endregion
    #endregion

    #region 输入控制

    /// <summary>
    /// 虚拟摇杆操作判定
    /// </summary>
    private bool VirtualThumbCheck()
    {
        // 界面上摆放摇杆的地方
        if (m_uiCamera && this.canCtrlJoystick && MenuPlatform.Ins.GameJoystick && !ComponentSingleton<LoadingUI>.Ins.IsShow)
        {
            // 摇杆操作
            float tHorizontal = Input.GetAxis("Horizontal");
            float tVertical = Input.GetAxis("Vertical");

            // Keyboard or gamepad axes take priority. The on-screen joystick is read only when
            // both are exactly zero.
            if (tHorizontal == 0f && tVertical == 0f)
            {
                if (MenuPlatform.Ins.GameJoystickActive)
                {
                    tHorizontal = MenuPlatform.Ins.GameJoystick.JoystickAxis.x;
                    tVertical = MenuPlatform.Ins.GameJoystick.JoystickAxis.y;
                    // The EasyTouch button component is enabled only while the joystick is idle
                    // and disabled while it is pushed; the setter runs only on a change.
                    bool active = !(tHorizontal != 0f || tVertical != 0f);
                    if (m_accessor.m_easyTouchButton.enabled != active)
                    {
                        m_accessor.m_easyTouchButton.enabled = active;
                    }
                }
            }

            // Dead zone: when both axes are within ±0.01 the thumb counts as idle and keyboard
            // movement may take over in HandleWindowsKey.
            if (-0.01f < tHorizontal && tHorizontal < 0.01f &&
                -0.01f < tVertical && tVertical < 0.01f)
            {
                return false;
            }

            // The raw input is turned into a camera-relative ground direction, then normalized so
            // diagonal stick input has the same speed as straight input.
            this.Handle(m_uiCamera.transform, ref m_moveDir, tHorizontal, tVertical);
            m_moveDir.Normalize();
            return true;
        }
        // Also reached when there is no UI camera, joystick control is off, no game joystick
        // exists or the loading screen shows.
        return false;
    }

    private void Handle(Transform camera, ref Vector3 dirVec3, float horizontal, float vertical)
    {
        // Input maps to the ground plane: horizontal on x, vertical on z.
        Vector3 n = new Vector3(horizontal, 0, vertical);

        // The camera's forward with y removed gives its heading on the ground. Rotating world
        // forward onto it turns the input by the same angle, so a camera facing +x turns input (0,
        // 1) into direction (1, 0, 0).
        Vector3 v = camera.forward;
        v.y = 0;

        Quaternion q = Quaternion.FromToRotation(Vector3.forward, v);
        Vector3 rotateVec3 = q * n;
        dirVec3.Set(rotateVec3.x, rotateVec3.y, rotateVec3.z);
    }

    /// <summary>
    /// The attack keys are read first, so number keys work even while the stick moves. Keyboard
    /// movement applies only when VirtualThumbCheck reports the stick idle.
    /// </summary>
    private void HandleWindowsKey()
    {
        //攻击和技能输入
        this.HandleAtkKey();
        // 玩家按虚拟摇杆玩家则不让键盘占据控制权
        if (this.VirtualThumbCheck())
            return;
        //移动操作输入
        this.HandleMoveKey();
    }

    private void HandleMoveKey()
    {
        // moveDown records whether any of W, A, S or D is held; the others record which ones.
        bool moveDown = false;
        bool moveUp = false;
        bool moveLeft = false;
        bool moveRight = false;
        bool moveBack = false;

        if (Input.GetKey(KeyCode.W))
        {
            moveUp = true;
            moveDown = true;
        }
        if (Input.GetKey(KeyCode.S))
        {
            moveBack = true;
            moveDown = true;
        }
        if (Input.GetKey(KeyCode.A))
        {
            moveLeft = true;
            moveDown = true;
        }
        if (Input.GetKey(KeyCode.D))
        {
            moveRight = true;
            moveDown = true;
        }

        // With no movement key held, m_moveDir stays as UpdateMovedirAndIssueSkill left it, which
        // is zero.
        if (!moveDown) return;


        // Diagonals are tested before single directions. W plus A gives (-1, 0, 1), length √2, and
        // GetMoveDir passes it on unnormalized. With W and S held no diagonal matches, so W wins
        // and the result is (0, 0, 1).
        if (moveUp && moveLeft)
        {
            this.m_moveDir.Set(-1, 0, 1);
        }
        else if (moveUp && moveRight)
        {
            this.m_moveDir.Set(1, 0, 1);
        }
        else if (moveLeft && moveBack)
        {
            this.m_moveDir.Set(-1, 0, -1);
        }
        else if (moveBack && moveRight)
        {
            this.m_moveDir.Set(1, 0, -1);
        }
        else if (moveUp)
        {
            this.m_moveDir.Set(0, 0, 1);
        }
        else if (moveBack)
        {
            this.m_moveDir.Set(0, 0, -1);
        }
        else if (moveLeft)
        {
            this.m_moveDir.Set(-1, 0, 0);
        }
        else if (moveRight)
        {
            this.m_moveDir.Set(1, 0, 0);
        }
    }

    private void ResetVariantBtn(uint variantId, bool isactive = true)
    {
        // Slot 5 of m_guadeSkill is the variant button; SetActive is called only on a change.
        if (isactive != m_accessor.m_guadeSkill[5].activeSelf)
        {
            m_accessor.m_guadeSkill[5].SetActive(isactive);
        }

        if (isactive)
        {
            // The icon is the transform target monster's head from the HeadIconRef atlas, shared
            // by the button sprite and its cooldown cover.
            string spriteName = GUIHelper.GetMonsterHeadIconName((int)variantId);

            m_accessor.m_VariantBtnSprite.atlas = UIAtlasManager.Ins.GetAtlas("HeadIconRef");
            m_accessor.m_VariantCDSprite.atlas = m_accessor.m_VariantBtnSprite.atlas;
            m_accessor.m_VariantBtnSprite.spriteName = spriteName;
            m_accessor.m_VariantCDSprite.spriteName = spriteName;

            // Registered on every call with isactive true; whether this adds a second handler
            // depends on GUIHelper.RegistButtonEvent.
            GUIHelper.RegistButtonEvent(m_accessor.m_guadeSkill[5], VariantBtnOnClick, false);
        }
    }

    private void VariantBtnOnClick(GameObject go)
    {
        // While the local player is casting, the transform click is ignored if skills are not
        // allowed, or if a non-zero slot skill is still running and cannot be broken by movement.
        if (ActorManager.Instance().LocalPlayer != null && ActorManager.Instance().LocalPlayer.State == EActorState.Skill)
        {
            ActorStateReactSkill skillState = ActorManager.Instance().LocalPlayer.GetState(EActorState.Skill) as ActorStateReactSkill;
            if (!ActorManager.Instance().LocalPlayer.ActorData.CanUseSkill)
            {
                return;
            }

            if (skillState.Slot >= 1 && !skillState.Finished && !skillState.CanBreakByMove)
            {
                return;
            }

            if (ActorManager.Instance().LocalPlayer.State == EActorState.Gather)
            {
                ActorManager.Instance().LocalPlayer.ChangeState(EActorState.Move, null);
            }
        }

        // The cooldown cover fills fully as soon as the request starts.
        m_accessor.m_VariantCDSprite.fillAmount = 1;
        // Under the simulated server the transform is applied locally with a 10-second value;
        // otherwise the request goes to the server and the button gets a 3-second cooldown of type
        // 1.
        if (MComm.CommIns.UseSimServer)
        {
            PlayerTransInfo transInfo = VariantManager.Instance().m_myPlayerTransInfo;
            if (transInfo != null)
            {
                TransTgtInfo tgtInfo = VariantManager.Instance().getTransInfobyIndex(transInfo.equipedTransIndex);
                if (tgtInfo != null)
                {
                    GamePlayEvent.Instance().SyncVariant(MyPlayerInfo.Instance().ID, 10, tgtInfo);
                }
            }
        }
        else
        {
            NetworkProxy.SendCGTaransToIllusion(SendMessgeOvertime);
            GUIGlobalEvent.Instance().setVariantBtnCD(3, 1);
        }
    }

    private void SendMessgeOvertime(uint uiMsgID)
    {
    }

    private void setVariantBtnCD(int cdtime, int cdtype)
    {
        // A zero or negative time leaves the button untouched. Otherwise the collider is disabled
        // until the countdown ends.
        if (cdtime > 0)
        {
            m_accessor.m_guadeSkill[5].GetComponent<BoxCollider>().enabled = false;
            m_accessor.m_VariantCDSprite.fillAmount = 1;
            TimeCoolDown variantCD = TimeCoolDown.Begin(m_accessor.m_VariantBtnLabel, (uint)cdtime);
            variantCD.mTimeType = TimeCoolDown.TimeType.FormatCountDown;
            // Type 0 is the transform duration ending, which runs VariantEndCall. Any other type
            // is a button cooldown, which runs VariantBtnCDEnd to re-enable the button.
            if (cdtype == 0)
            {
                variantCD.OnFinish = VariantEndCall;
            }
            else
            {
                variantCD.OnFinish = VariantBtnCDEnd;
            }
        }
    }

    private void VariantEndCall()
    {
        // Marks the transform as over. Only under the simulated server is the variant also removed
        // here.
        VariantManager.Instance().m_TransCDEnd = true;
        if (MComm.CommIns.UseSimServer)
        {
            VariantManager.Instance().RemoveVariant(MyPlayerInfo.Instance().ID, true);
        }
    }

    private void VariantBtnCDEnd()
    {
        // Clears the countdown text and cover and restores the collider that setVariantBtnCD
        // disabled.
        m_accessor.m_VariantBtnLabel.text = string.Empty;
        m_accessor.m_VariantCDSprite.fillAmount = 0;
        m_accessor.m_guadeSkill[5].GetComponent<BoxCollider>().enabled = true;
    }

    #endregion

    #region EasyTouchUI摇杆初始化

    private void InitJoyTouch()
    {
        // The menu camera is used as the reference for camera-relative joystick movement in
        // Handle.
        if (this.m_uiCamera == null)
        {
            this.m_uiCamera = MenuPlatform.Ins.m_MenuCamera;
        }

        if (ComponentSingleton<LoadingUI>.Ins.IsShow)
        {
            this.ActiveEasyJoystick(false);
        }

        // UnregistJoyTouchEvent removes this in DestroyMenuProc.
        MenuPlatform.Ins.OnActiveEasyTouchGameObject += this.AcitveEasyTouchEvent;
    }

    private void AcitveEasyTouchEvent()
    {
        // Delayed by 0.1 s; the delayed call re-checks that the menu is still shown and active,
        // and DestroyMenuProc's CancelInvoke drops it if the menu goes first.
        this.Invoke("HandleActiveEasyTouchEvent", 0.1f);
    }

    private void HandleActiveEasyTouchEvent()
    {
        // A hidden or inactive menu does not turn EasyTouch back on.
        if (IsShow && IsActive)
        {
            this.ActiveEasyTouch(true);
            this.ActiveEasyJoystick(true);
        }
    }

    private void ActiveEasyJoystick(bool active)
    {
        MenuPlatform.Ins.ActiveEasyJoystick(active);
        // On activation the joystick re-measures its screen position and resets its axis so a
        // stale push is not carried over.
        if (active)
        {
            MenuPlatform.Ins.GameJoystick.ReComputePos();
            MenuPlatform.Ins.GameJoystick.ResetJoystick();
        }
    }

    public void ActiveEasyTouch(bool active)
    {
        EasyTouch.instance.enable = active;
    }

    private void UnregistJoyTouchEvent()
    {
        MenuPlatform.Ins.OnActiveEasyTouchGameObject -= this.AcitveEasyTouchEvent;
    }

    #endregion

    private void ShowNGUIJoystick(bool show)
    {
        GUIHelper.ShowAndHideTransform(m_accessor.m_NGUIJoystickPic, show);

    }

    private void SetHandleInput(bool bHandle)
    {
        // Only gates what GetMoveDir returns; skill keys and the joystick are still read.
        this.m_bHandleInput = bHandle;
    }

    private void UpdateMovedirAndIssueSkill()
    {
        // Direction starts from zero each tick, so releasing every key or the stick stops movement
        // immediately.
        this.m_moveDir.Set(0, 0, 0);
        this.HandleWindowsKey();
    }

    private bool GetMoveDir(ref Vector3 outMoveDir)
    {
        // A disabled or hidden HUD reports zero movement and false so the caller stops the player.
        if (!m_bHandleInput || !IsShowAndActive())
        {
            outMoveDir.Set(0, 0, 0);
            return false;
        }
        else
        {
            // Moving counts only when the squared length exceeds 0.01, that is a length above 0.1;
            // keyboard and stick vectors are either zero or much longer.
            outMoveDir = m_moveDir;
            return (m_moveDir.sqrMagnitude > 0.01);
        }
    }

    private int GetIssuedSkillSlotID()
    {
        // With the UI camera inactive, held attack repetition stops and nothing is issued, but any
        // pending slot is kept for later.
        if (!MenuPlatform.Ins.IsUICameraActive())
        {
            m_toggleAttack = false;
            return -1;
        }

        // Read-and-clear, so each press is handed out once.
        int ret = this.m_toIssueSkillSlotID;
        if (this.m_toIssueSkillSlotID >= 0)
        {
            this.m_toIssueSkillSlotID = -1;
        }

        return ret;
    }

    private void HandleAtkKey()
    {
        // A slot that is still pending is not overwritten; the key press is simply lost until the
        // previous one is consumed.
        if (this.m_toIssueSkillSlotID >= 0)
        {
            return;
        }

        // GetKeyDown fires once per press, and only the first matching key in this chain counts in
        // a frame.
        if (Input.GetKeyDown("1"))
        {
            this.m_toIssueSkillSlotID = (int)E_SkillSlotID.Attack;
        }
        else if (Input.GetKeyDown("2"))
        {
            this.m_toIssueSkillSlotID = (int)E_SkillSlotID.Skill_1;
        }
        else if (Input.GetKeyDown("3"))
        {
            this.m_toIssueSkillSlotID = (int)E_SkillSlotID.Skill_2;
        }
        else if (Input.GetKeyDown("4"))
        {
            this.m_toIssueSkillSlotID = (int)E_SkillSlotID.Skill_3;
        }
        else if (Input.GetKeyDown("5"))
        {
            this.m_toIssueSkillSlotID = (int)E_SkillSlotID.EX;
        }
        else if (Input.GetKeyDown("6"))
        {
            this.TogleBtnClick((int)E_SkillSlotID.HP);
        }
    }

    #region UISkill相关
    /// <summary>
    /// Grey applied to the cooldown cover and skill background while a cooldown runs; OnFinish
    /// restores the background to white.
    /// </summary>
    private Color skillCoolColor = GUIHelper.MakeColor(128, 128, 128);

    private void RegistSkill(E_SkillSlotID _slotID, int skillID, float skillCD)
    {
        // The HP slot keeps its cooldown across re-registration. Other slots have any running
        // cooldown flagged to end, or get the finish effect at once.
        if (_slotID != E_SkillSlotID.HP)
        {
            this.ClearCD(_slotID);
        }

        int slotID = (int)_slotID;
        // Registering the same slot again updates the existing entry rather than adding a
        // duplicate, which GetUISkillData's first-match lookup relies on.
        UISkillData data = this.GetUISkillData(slotID);
        if (data == null)
        {
            data = new UISkillData();
            data.m_SkillSlotID = slotID;
            this.m_UISkillDataList.Add(data);
        }

        data.m_SkillID = skillID;
        data.m_SkillCD = skillCD;
        // Widgets are looked up per slot. Slots without a cover, label or collider (for example
        // Attack and EX) get null, so later code null-checks them.
        data.m_skillCDLabel = this.GetCDLabl(slotID);
        if (data.m_skillCDLabel != null && !data.m_skillCDLabel.enabled)
        {
            data.m_skillCDLabel.enabled = true;
        }
        data.m_skillCDCover = this.GetCover(slotID);
        data.m_skillIcon = this.GetSkillSprite(slotID);
        data.m_skillCollider = this.GetSkillCollider(slotID);
        // Skill_1 to Skill_3 get the base background here; SetSkillBG below swaps in the second
        // sprite once a skill is assigned.
        UISprite skillBG = this.GetSkillBG(slotID);
        if (skillBG != null)
        {
            skillBG.spriteName = "jinengdi";
            skillBG.MakePixelPerfect();
        }
        // Skill id 0 marks an empty slot: icon and cover show the "empty" sprite and registration
        // stops. Any non-HP slot, even Attack and EX, reaches this branch, which assumes icon and
        // cover are bound.
        if (skillID == 0 && _slotID != E_SkillSlotID.HP)
        {
            this.ClearCD(_slotID);
            data.m_skillIcon.spriteName = "empty";
            data.m_skillCDCover.spriteName = "empty";

            data.m_skillIcon.MakePixelPerfect();
            data.m_skillCDCover.MakePixelPerfect();
            return;
        }

        // Skills without a config keep their previous icon but still get the background and EX
        // wiring below.
        ReactSkillConfig cfg = SkillConfigManager.Instance().GetSkillConfig((uint)skillID);
        if (cfg != null)
        {
            if (data.m_skillIcon != null)
            {
                data.m_skillIcon.atlas = GUIHelper.GetSkillAtlas(cfg.Icon);
                data.m_skillIcon.spriteName = cfg.Icon;
                data.m_skillIcon.MakePixelPerfect();
            }

            if (data.m_skillCDCover != null)
            {
                // Pet-soul levels take the cover sprite from the pet skill atlas, even though the
                // icon uses the skill atlas.
                if (GameInfo.Instance().LevelType == ELevelType.PetSoul)
                {
                    data.m_skillCDCover.atlas = UIAtlasManager.Ins.GetAtlas("PetSkillIconAtlasRef");
                }
                else
                {
                    data.m_skillCDCover.atlas = GUIHelper.GetSkillAtlas(cfg.Icon);
                }
                data.m_skillCDCover.spriteName = cfg.Icon;
                data.m_skillCDCover.MakePixelPerfect();
            }

        }

        if (_slotID == E_SkillSlotID.Skill_1)
        {
            SetSkillBG(0);
        }
        else if (_slotID == E_SkillSlotID.Skill_2)
        {
            SetSkillBG(1);
        }
        else if (_slotID == E_SkillSlotID.Skill_3)
        {
            SetSkillBG(2);
        }

        if (_slotID != E_SkillSlotID.HP)
        {
            this.ClearCD(_slotID);
        }

        // Registering the EX skill wires its long-press tooltip and shows the EX gauge.
        if (_slotID == E_SkillSlotID.EX)
        {
            InitExPressEvent((uint)skillID);
            ActiveExFx(true);
        }
    }

    private void RegistSkillLock(E_SkillSlotID _slotID, int _skillID, int _unlockLevel)
    {
        int slotID = (int)_slotID;
        UISprite sprite = this.GetSkillSprite(slotID);
        UILabel label = this.GetCDLabl(slotID);
        ReactSkillConfig cfg = SkillConfigManager.Instance().GetSkillConfig((uint)_skillID);
        if (cfg != null)
        {
            // Only the EX icon switches atlas; other slots assume the icon already lives in their
            // sprite's atlas.
            if (_slotID == E_SkillSlotID.EX)
            {
                sprite.atlas = GUIHelper.GetSkillAtlas(cfg.Icon);
            }

            sprite.spriteName = cfg.Icon;
            // Black marks the skill as locked. RegistSkill or SetSkillCanUsed restore the colour
            // later.
            sprite.color = Color.black;
            // An unlock level of 0 leaves the label untouched; otherwise the string-table format
            // receives the level.
            if (label != null && _unlockLevel != 0)
            {
                label.text = String.Format(GUIHelper.ParseStringTable(1050536), _unlockLevel);
                label.fontSize = 18;
                label.color = Color.white;
            }
        }
    }

    private void SetSkillEnableByMp(E_SkillSlotID _slotID, bool enable)
    {
        UISkillData data = this.GetUISkillData((int)_slotID);
        if (data == null)
        {
            return;
        }

        // The flag is stored inverted: enable true records enoughMP false, which NormalColor turns
        // into the dull red tint.
        bool bEnoughMP = !enable;
        {
            data.enoughMP = bEnoughMP;
            data.m_skillIcon.color = data.NormalColor;
        }
    }

    private void SetSkillCanUsed(E_SkillSlotID _slotID, bool canUsed)
    {
        UISkillData data = this.GetUISkillData((int)_slotID);
        if (data == null)
        {
            return;
        }

        // Debug trace of every availability change, written only when logging is enabled.
        if (Logger.ms_bEnabled)
            Logger.Log("---*-*-*-*-*-*-* _slotID " + _slotID + " /*/*/ " + canUsed);

        bool bcanUsed = canUsed;
        {
            data.canUsed = bcanUsed;
            data.m_skillIcon.color = data.NormalColor;
        }
    }

    private void SetSkillBG(int index)
    {
        // Index 0 to 2 maps to Skill_1 to Skill_3 backgrounds, as RegistSkill passes them.
        m_accessor.m_SkillBgs[index].spriteName = "jinenengdi2";
        m_accessor.m_SkillBgs[index].MakePixelPerfect();
    }

    private void SetOtherSkillActive(bool active)
    {
        // Nothing has entered cooldown since the last re-enable, so there is nothing to toggle.
        if (lastToggleSlot == 0)
        {
            return;
        }

        if (m_UISkillDataList.Count > 0)
        {
            // Walks the registered slots in registration order and stops completely at the first
            // entry whose skill id equals lastToggleSlot; entries after it keep their state.
            foreach (UISkillData data in m_UISkillDataList)
            {
                if (data.m_SkillID == lastToggleSlot)
                {
                    return;
                }

                // Only Attack and Skill_1 to Skill_4 are toggled; HP and EX keep their own state.
                if (data.m_SkillSlotID == (int)E_SkillSlotID.Skill_1 || data.m_SkillSlotID == (int)E_SkillSlotID.Skill_2
                    || data.m_SkillSlotID == (int)E_SkillSlotID.Skill_3 || data.m_SkillSlotID == (int)E_SkillSlotID.Skill_4
                    || data.m_SkillSlotID == (int)E_SkillSlotID.Attack)
                {
                    if (data.m_skillIcon != null && data.m_skillIcon.enabled)
                    {
                        GUIHelper.SetButtonActive(active, data.m_skillUIButton, data.NormalColor);
                    }
                }
            }
        }

        // Re-enabling consumes lastToggleSlot, so later calls return early until ToggleCD sets it
        // again.
        if (active)
        {
            lastToggleSlot = 0;
        }
    }

    private void ToggleCD(int skillSlotID)
    {
        UISkillData data = this.GetUISkillData(skillSlotID);
        if (data == null)
        {
            return;
        }

        // Skills with no cooldown never enter the cooldown display.
        if (data.m_SkillCD <= 0)
        {
            return;
        }

        // m_InCD is set before the coroutine starts, so canClick refuses new presses for this slot
        // at once.
        data.m_InCD = true;
        StartCoroutine(this.HandleCDView(skillSlotID, data));
        lastToggleSlot = skillSlotID;
    }

    private void ClearCD(E_SkillSlotID skillSlotID)
    {
        UISkillData data = this.GetUISkillData((int)skillSlotID);
        if (data == null)
        {
            return;
        }
        // A running cooldown is told to stop through the flag HandleCDView polls. An idle slot
        // just plays the finish effect, which has no cover to play on for Attack and EX.
        if (data.m_InCD)
        {
            data.clearCD = true;
        }
        else if (data.m_skillCDCover != null)
        {
            this.PlayCDOverVfx(data.m_skillCDCover.transform);
        }
    }

    private IEnumerator HandleCDView(int _skillSlotID, UISkillData data)
    {
        // Uses the CD length stored at registration; a fractional CD is truncated to whole seconds
        // by the uint cast at the countdown start.
        float skillCD = this.GetCDTime(_skillSlotID);
        bool end = false;

        UISprite cover = data.m_skillCDCover;
        UILabel cdLabel = data.m_skillCDLabel;

        // Slots without both a cover and a label skip the display but still clear m_InCD at the
        // end. Their cooldown ends after one frame, with no timer.
        if (cover && cdLabel)
        {
            if (!cdLabel.enabled)
            {
                cdLabel.enabled = true;
            }
            cdLabel.text = string.Empty;

            data.tcd = TimeCoolDown.Begin(cdLabel.gameObject, (uint)skillCD);
            data.tcd.mTimeType = TimeCoolDown.TimeType.FormatCountDown;
            data.tcd.eventReceiver = gameObject;
            cdLabel.enabled = true;
            // The finish callback only sets end; the loop below sees it on its next frame and then
            // resets the cover and plays the effect.
            data.tcd.OnFinish = () =>
            {
                if (Logger.ms_bEnabled)
                    Logger.Log("HandleCDViewEnd");
                end = true;
                cdLabel.enabled = false;
                cover.fillAmount = 0;
                UISprite tempSkillBG = GetSkillBG(_skillSlotID);
                if (tempSkillBG != null)
                {
                    tempSkillBG.color = Color.white;
                }
            };


            if (cover != null)
            {
                data.m_playVFX = false;

                if (Logger.ms_bEnabled)
                    Logger.Log("HandleCDViewStart");
                // A full cover and grey tint mark the slot as cooling down.
                cover.fillAmount = 1;
                UISprite tempSkillBG = GetSkillBG(_skillSlotID);
                if (tempSkillBG != null)
                {
                    tempSkillBG.color = skillCoolColor;
                }
                cover.color = skillCoolColor;
                // Runs once per frame until the countdown finishes or ClearCD sets clearCD.
                while (false == end)
                {
                    // Attack (id 0) never shows numbers; every other slot does.
                    if (_skillSlotID > (int)E_SkillSlotID.Attack)
                    {
                        if (data.tcd != null)
                        {
                            float remain = (float)data.tcd.CountTimeSpan.TotalSeconds;
                            // Remaining seconds round to the nearest whole number, with halves
                            // going to the even neighbour: 3.6 shows 4, 2.5 shows 2, and anything
                            // rounding to 0 shows no text.
                            int _v = Mathf.RoundToInt(remain);

                            if (_v <= 0)
                            {
                                cdLabel.text = string.Empty;

                            }
                            else
                            {
                                cdLabel.text = _v.ToString();
                            }
                        }
                    }

                    if (data.clearCD)
                        break;
                    yield return null;
                }

                if (Logger.ms_bEnabled)
                    Logger.Log("HandleCDViewOver  And Reset");

                // Runs once per cooldown: it clears clearCD, marks the effect as played, and
                // empties the cover and label.
                if (!data.m_playVFX)
                {
                    data.clearCD = false;
                    data.m_playVFX = true;
                    cover.fillAmount = 0;
                    cdLabel.text = string.Empty;
                    PlayCDOverVfx(cover.transform);
                }
            }
        }
        // Cleared on every exit path so canClick and IsSkillInCD see the slot as ready again.
        data.m_InCD = false;
        yield return null;
    }

    void PlayCDOverVfx(Transform cover)
    {
        //if the Battle hud don't act return
        if (!Defines.ACTIVE_BATTLE_HUD) return;

        // The effect plays only when the battle HUD is enabled in Defines. It is spawned at the
        // cover's world position, then reparented next to the cover and scaled by 100 to match UI
        // units.
        VFX vfx = BattleHelper.PlayVFX(COOLDOWNVFX_PATH, 1.0f, cover.position, Quaternion.identity, true);
        if (vfx != null)
        {
            vfx.Transform.parent = cover.transform.parent;
            vfx.Transform.localScale = new Vector3(100, 100, 100);
        }
    }

    private float GetCDTime(int skillSlotID)
    {
        // An unregistered slot counts as having no cooldown.
        UISkillData data = this.GetUISkillData(skillSlotID);
        if (data == null)
        {
            return 0;
        }

        return data.m_SkillCD;
    }

    private UISprite GetCover(int skillSlotID)
    {
        // Only the three skill slots and HP have a cooldown cover; Attack, Skill_4 and EX return
        // null.
        switch ((E_SkillSlotID)skillSlotID)
        {
            case E_SkillSlotID.Skill_1:
                return m_accessor.m_Skill_1CDSprite;
            case E_SkillSlotID.Skill_2:
                return m_accessor.m_Skill_2CDSprite;
            case E_SkillSlotID.Skill_3:
                return m_accessor.m_Skill_3CDSprite;
            case E_SkillSlotID.HP:
                return m_accessor.m_BloodCDSprite;
            default:
                break;
        }

        return null;
    }

    private UILabel GetCDLabl(int skillSlotID)
    {
        // The CD labels match GetCover's slots: Skill_1 to Skill_3 and HP.
        switch ((E_SkillSlotID)skillSlotID)
        {
            case E_SkillSlotID.Skill_1:
                return m_accessor.m_Skill_1CDLabel;
            case E_SkillSlotID.Skill_2:
                return m_accessor.m_Skill_2CDLabel;
            case E_SkillSlotID.Skill_3:
                return m_accessor.m_Skill_3CDLabel;
            case E_SkillSlotID.HP:
                return m_accessor.m_HPCDLabel;
            default:
                break;
        }

        return null;
    }

    private UISprite GetSkillSprite(int skillSlot)
    {
        // Every slot except Skill_4 has an icon, EX included.
        switch ((E_SkillSlotID)skillSlot)
        {
            case E_SkillSlotID.Attack:
                return m_accessor.m_AttackBtnSprite;
            case E_SkillSlotID.Skill_1:
                return m_accessor.m_Skill_1BtnSprite;
            case E_SkillSlotID.Skill_2:
                return m_accessor.m_Skill_2BtnSprite;
            case E_SkillSlotID.Skill_3:
                return m_accessor.m_Skill_3BtnSprite;
            case E_SkillSlotID.HP:
                return m_accessor.m_BloodBtnSprite;
            case E_SkillSlotID.EX:
                return m_accessor.m_exSkillIcon;
            default:
                break;
        }

        return null;
    }

    private Collider GetSkillCollider(int skillSlot)
    {
        // Colliders live on the icon's parent. EX and Skill_4 return null.
        switch ((E_SkillSlotID)skillSlot)
        {
            case E_SkillSlotID.Attack:
                return m_accessor.m_AttackBtnSprite.transform.parent.GetComponent<Collider>();
            case E_SkillSlotID.Skill_1:
                return m_accessor.m_Skill_1BtnSprite.transform.parent.GetComponent<Collider>();
            case E_SkillSlotID.Skill_2:
                return m_accessor.m_Skill_2BtnSprite.transform.parent.GetComponent<Collider>();
            case E_SkillSlotID.Skill_3:
                return m_accessor.m_Skill_3BtnSprite.transform.parent.GetComponent<Collider>();
            case E_SkillSlotID.HP:
                return m_accessor.m_BloodBtnSprite.transform.parent.GetComponent<Collider>();
            default:
                break;
        }

        return null;
    }

    private UISprite GetSkillBG(int skillSlot)
    {
        // Only Skill_1 to Skill_3 have a separate background; HP and the others return null, which
        // the callers check for.
        switch ((E_SkillSlotID)skillSlot)
        {
            case E_SkillSlotID.Skill_1:
                return m_accessor.m_Skill_1BtnBG;
            case E_SkillSlotID.Skill_2:
                return m_accessor.m_Skill_2BtnBG;
            case E_SkillSlotID.Skill_3:
                return m_accessor.m_Skill_3BtnBG;
            default:
                break;
        }

        return null;
    }

    public bool IsSkillInCD(E_SkillSlotID skillID)
    {
        // An unregistered slot counts as unavailable. EX is gated by whether the gauge is full
        // (bActiveEx) instead of m_InCD, and any slot blocked by a debuff is unavailable.
        UISkillData data = this.GetUISkillData((int)skillID);
        if (data == null)
            return true;

        if (skillID == E_SkillSlotID.EX)
            return !this.bActiveEx || !data.canUsed;

        return data.m_InCD || !data.canUsed;
    }
    #endregion

    private UISkillData GetUISkillData(int skillSlot)
    {
        // Linear search returning the first entry with the slot id, or null when the slot was
        // never registered since InitData.
        return this.m_UISkillDataList.Find(x => x.m_SkillSlotID == skillSlot);
    }


    private void LockControllers(bool _lock)
    {
        // Newbie mode never hides or shows the controls through this path.
        if (type == E_MainUIType.NewBie)
            return;
        // Locking hides the skill root, the EX collider and the joystick together; unlocking shows
        // all three.
        GUIHelper.ShowActive(m_accessor.m_skillsRoot, !_lock);
        GUIHelper.ShowActive(m_accessor.m_exCollider.transform, !_lock);
        GUIHelper.ShowActive(m_accessor.m_joystickTransform, !_lock);
    }

    #region 主界面信息刷新

    private void RefreshHeroInfo(E_JOB_TYPE job, string heroName, int heroLevel)
    {
        // Pet-soul battles show the pet portrait; all other levels set the job head and level.
        if (GameInfo.Instance().LevelType == ELevelType.PetSoul)
        {
            GUIHelper.ShowActive(m_accessor.m_petIconSprite.transform.parent, true);
        }
        else
        {
            string atlas = GUIHelper.GetJobHeadIconName(job);

            // A golden-castle guarder's portrait is set by ShowGoldenGuardMonsterName instead, so
            // the job icon is skipped here.
            if (GameInfo.Instance().LevelType == ELevelType.GoldenCastle && GameInfo.Instance().IsGoldenGuarder)
            {
            }
            else if (!string.IsNullOrEmpty(atlas))
            {
                m_accessor.m_heroIconSprite.spriteName = atlas;
                m_accessor.m_heroIconSprite.MakePixelPerfect();
            }

            m_accessor.m_heroLevelLabel.text = heroLevel.ToString();
        }

        // Both pet-head steps run after the hero info; each returns early in levels without battle
        // pets.
        SetBattlePetHeadInfo();
        RefreshBattlePetHeadInfo();
    }

    private void SetBattlePetHeadInfo()
    {
        // Pet-soul, city, unknown and guarder levels, and having no active pet, skip the pet grid.
        // With no active pet the 1v1 pet view is still initialised empty.
        if (GameInfo.Instance().LevelType == ELevelType.PetSoul ||
            GameInfo.Instance().LevelType == ELevelType.City ||
            GameInfo.Instance().LevelType == ELevelType.Unknow||
            GameInfo.Instance().LevelType == ELevelType.GoldenCastle && GameInfo.Instance().IsGoldenGuarder ||
            PetManager.Instance().ActivePet == null)
        {
            if (PetManager.Instance().ActivePet == null)
            {
                GUIGlobalEvent.Instance().InitOneVOnePet(E_ONEVONE_TYPE.SELF_PET, null);
            }
            return;
        }

        // Shows the pet grid and pull-back button and binds the button to PullbackPetBtnOnClick.
        GUIHelper.ShowActive(m_accessor.m_gridPetMain.transform, true);
        GUIHelper.ShowActive(m_accessor.m_pullBackPetBtn.transform, true);

        UIEventListener.Get(m_accessor.m_pullBackPetBtn.gameObject).onClick = this.PullbackPetBtnOnClick;
        PetOneData[] petOneDataList = PetManager.Instance().PetOneDataList;
        if (petOneDataList == null)
            return;
        // index is the active pet's position in the pet list, or 3 when that pet has zero HP; it
        // stays -1 with no player pet.
        PetOneData activePet = MyPlayerInfo.Instance().PetData;
        //增加判断当前宠物是否可战斗的状态,添加标记
        int index = -1;
        if (activePet != null)
        {
            for (int i = 0; i < petOneDataList.Length; i++)
            {
                if (petOneDataList[i] != null && petOneDataList[i].id == activePet.id)
                {
                    index = i;
                }
            }
            if (activePet.currHp == 0)
                index = 3;
        }
        bool isInit = false;
        // Pets placed before index are drawn black with the no-rank colour. With the active pet at
        // position 2, slots 0 and 1 are darkened and slot 2 onward use their evolution colour. The
        // loop assumes the pet list is at least as long as the grid.
        for (int i = 0; i < m_accessor.m_gridPetMain.m_visitorList.Length; i++)
        {
            UIVisitor ui = m_accessor.m_gridPetMain.m_visitorList[i];
            if (petOneDataList[i] != null)
            {
                ui.sprites[0].spriteName = petOneDataList[i].cfg.iconHeadName;
                ui.sprites[1].color = (i < index) ? DragonData.ColorNoRank : DragonData.GetRankColor(petOneDataList[i].evoLevel);
                m_accessor.m_gridPetMain.m_rankList[i] = petOneDataList[i].evoLevel;
                ui.sprites[0].color = (i < index) ? Color.black : Color.white;
                isInit = true;
            }
            else
            {
                ui.sprites[0].enabled = false;
            }
        }
        // Both branches reset the grid to the first pet before repositioning.
        if (isInit)
            m_accessor.m_gridPetMain.SetCurIndex(0);
        else
            m_accessor.m_gridPetMain.SetCurIndex(0);
        m_accessor.m_gridPetMain.Reposition();
        GUIGlobalEvent.Instance().InitOneVOnePet(E_ONEVONE_TYPE.SELF_PET, petOneDataList);
        // The toggle shows the inverse of bPetInitiativeBattle; PetInitiativeBattleChange applies
        // the same inversion when writing back.
        m_accessor.m_PetInitiativeBattleToggle.value = !GameInfo.Instance().bPetInitiativeBattle;
        m_accessor.m_PetInitiativeBattleToggle.OnClickDelegate = PetInitiativeBattleChange;
        if (index == 3)//如果宠物处于不可战斗状态就设置按钮为锁定
        {
            for (int i = 0; i < m_accessor.m_gridPetMain.m_visitorList.Length; i++)
            {
                UIVisitor ui = m_accessor.m_gridPetMain.m_visitorList[i];
                if (ui != null)
                {
                    ui.sprites[1].color = DragonData.ColorNoRank;
                    ui.sprites[0].color = Color.black;
                }
            }
        }
    }

    private void PetInitiativeBattleChange()
    {
        // The toggle value is inverted to match the display set in SetBattlePetHeadInfo, and the
        // label switches between two string-table texts.
        GameInfo.Instance().bPetInitiativeBattle = !m_accessor.m_PetInitiativeBattleToggle.value;
        Transform tran = m_accessor.m_PetInitiativeBattleToggle.transform.FindChild("Label");
        if (tran != null)
        {
            tran.GetComponent<UILabel>().text = GameInfo.Instance().bPetInitiativeBattle ? GUIHelper.ParseStringTable(1050537) : GUIHelper.ParseStringTable(1050538);
        }
    }

    public int GetActiveIndex(PetOneData activePet)
    {
        // A null pet, or a pet not found in the list, gives 0. Matching is by config id, unlike
        // SetBattlePetHeadInfo, which compares instance ids.
        if (activePet == null)
            return 0;
        PetOneData[] petOneDataList = PetManager.Instance().PetOneDataList;
        for (int i = 0; i < petOneDataList.Length; i++)
        {
            if (petOneDataList[i] != null && petOneDataList[i].cfg.id == activePet.cfg.id)
            {
                return i;
            }
        }
        return 0;
    }


    private void RefreshBattlePetHeadInfo()
    {
        if (GameInfo.Instance().LevelType == ELevelType.GoldenCastle && GameInfo.Instance().IsGoldenGuarder)
        {
            return;
        }

        if (GameInfo.Instance().LevelType != ELevelType.PetSoul && GameInfo.Instance().LevelType != ELevelType.City
            && GameInfo.Instance().LevelType != ELevelType.Unknow)
        {
            //宠物初始化
            PetOneData activePet = PetManager.Instance().ActivePet;
            // Only a living active pet moves the grid selection and tells the 1v1 view which pet
            // to switch to.
            if (activePet != null && activePet.currHp > 0)
            {
                int index = GetActiveIndex(activePet);
                m_accessor.m_gridPetMain.CurIndex = index;
                m_accessor.m_gridPetMain.Reposition();
                GUIGlobalEvent.Instance().SwitchNextPet(E_ONEVONE_TYPE.SELF, index);
            }
        }
    }

    private void SetBattlePetHeadInfoState(bool bEnable)
    {
        // Marks the active pet's grid slot as dead, black with no rank colour, and reports the
        // death to the 1v1 view under the same index.
        if (PetManager.Instance().ActivePet != null)
        {
            //改成默认
            int index = GetActiveIndex(PetManager.Instance().ActivePet);
            m_accessor.m_gridPetMain.m_visitorList[index].sprites[0].color = Color.black;
            m_accessor.m_gridPetMain.m_visitorList[index].sprites[1].color = DragonData.ColorNoRank;
            GUIGlobalEvent.Instance().PetDieOneVOne(E_ONEVONE_TYPE.SELF_PET, index);
        }
    }

    private void RefreshHeroInfoHurt(bool visible)
    {

    }

    private void RefreshExp(int curExp, int maxExp, bool showAddExpEffect)
    {
        // Forwards to the experience control, which also decides whether to play the gain effect.
        m_accessor.m_refreshExpCtrl.RefreshExp(curExp, maxExp, showAddExpEffect);
    }

    private void ShowExp(bool visible)
    {
        GUIHelper.ShowActive(m_accessor.m_refreshExpCtrl.m_ExpLabel.transform, false);
        GUIHelper.ShowActive(m_accessor.m_refreshExpCtrl.transform, false);
    }

    /// <summary>
    /// Config of the current EX skill, set in InitExPressEvent. RefreshEXFillAmount shows its name
    /// in the percent label, and ExButtonOnPress formats its description.
    /// </summary>
    private ReactSkillConfig m_exSkillCfg;

    private void InitExPressEvent(uint exSkillID)
    {
        // Wired only while the EX collider is active. The press hint waits 0.1 s before showing
        // the tooltip and replaces the collider's onPress handler.
        if (m_accessor.m_exCollider.gameObject.activeSelf)
        {
            m_exSkillCfg = SkillConfigManager.Instance().GetSkillConfig(exSkillID);
            if (m_exSkillCfg != null && m_accessor.m_exTip != null)
            {
                PressHint hint = PressHint.Get(m_accessor.m_exCollider.gameObject, m_accessor.m_exTip.GetComponent<UIVisitor>(), m_accessor.m_exTip, this.ExButtonOnPress);
                hint.SetPressWaitDur(0.1f);

                UIEventListener.Get(m_accessor.m_exCollider.gameObject).onPress = hint.OnPressEvent;
            }
        }
    }

    private void RefreshHp(int curHp, int allHp)
    {
        // Fraction for the slider: 750 of 1000 gives 0.75. With allHp zero the float division
        // yields NaN or infinity rather than an exception.
        float valuee = (float)curHp / (float)allHp;
        m_accessor.m_HpLabel.text = curHp.ToString() + "/" + allHp.ToString();
        m_accessor.m_HpSlider.value = valuee;
        // A golden-castle guarder also mirrors the numbers onto the monster HP bar.
        if (GameInfo.Instance().IsGoldenGuarder)
        {
            m_accessor.m_MonsteHpLabel.text = curHp.ToString() + "/" + allHp.ToString();
            m_accessor.m_MonsteHpSlider.value = valuee;
        }
    }

    private void RefreshHpAlpha(bool visible)
    {
        if (m_accessor.m_heroLowHpSprite != null)
        {
            m_accessor.m_heroLowHpSprite.gameObject.SetActive(visible);
        }
        // The pulsing tween is created once, on the first visible call: alpha ping-pongs toward
        // 0.5 every 0.5 s. Later calls only enable or disable it.
        if (m_accessor.m_HpSpriteTweenAlpha == null)
        {
            if (visible)
            {
                m_accessor.m_HpSpriteTweenAlpha = TweenAlpha.Begin(m_accessor.m_HpSprite.gameObject, 0.5f, 0.5f);
                m_accessor.m_HpSpriteTweenAlpha.style = UITweener.Style.PingPong;
            }
        }
        else
        {
            m_accessor.m_HpSpriteTweenAlpha.enabled = visible;
        }
    }

    private void RefreshMp(int curMp, int allMp)
    {
        // Pet-soul levels keep MP empty and unlabelled regardless of the values passed in.
        if (GameInfo.Instance().LevelType == ELevelType.PetSoul)
        {
            m_accessor.m_MpLabel.text = string.Empty;
            m_accessor.m_MpSlider.value = 0;
        }
        else
        {
            float valuee = (float)curMp / (float)allMp;
            m_accessor.m_MpLabel.text = curMp.ToString() + "/" + allMp.ToString();
            m_accessor.m_MpSlider.value = valuee;
        }
    }

    private void SetTeamPlayer(int UID, string playerName, int level, string atlas, E_JOB_TYPE job, bool delete)
    {
        // Members are keyed by UID. A new UID clones the template row, and a known one reuses its
        // row.
        TeamPlayerElement teamPlayer = m_TeamPlays.Find(t => t.UID == UID);
        if (teamPlayer == null)
        {
            if (m_accessor.UTeamTmp != null)
            {
                // The clone sits under the template's parent with unit scale at the origin. Layout
                // is left to that parent.
                GameObject go = m_accessor.UTeamTmp.mTrans.gameObject;
                Transform tmpParent = m_accessor.UTeamTmp.mTrans.parent;
                Transform temptf = GameObject.Instantiate(go).transform;
                temptf.parent = tmpParent;
                temptf.localScale = Vector3.one;
                temptf.transform.localPosition = Vector3.zero;
                temptf.gameObject.SetActive(true);
                teamPlayer = new TeamPlayerElement();
                m_TeamPlays.Add(teamPlayer);
                teamPlayer.thisVisitor = temptf.GetComponent<UIVisitor>();

                teamPlayer.healthBar = teamPlayer.thisVisitor.sprites[0];
                teamPlayer.magicBar = teamPlayer.thisVisitor.sprites[1];

                // Child names IconS, PlayerHead, JobHead, Slider_HP, Slider_MP and Num must exist
                // in the template, or FindChild returns null and the lookups that follow fail.
                Transform tmp = teamPlayer.thisVisitor.mTrans.FindChild("IconS");
                teamPlayer.picture = tmp.FindChild("PlayerHead").GetComponent<UITexture>();
                teamPlayer.jobpicture = tmp.FindChild("JobHead").GetComponent<UITexture>();

                teamPlayer.thisLabelL = teamPlayer.thisVisitor.labels[0];

                Transform hpT = teamPlayer.thisVisitor.mTrans.FindChild("Slider_HP");
                Transform mpT = teamPlayer.thisVisitor.mTrans.FindChild("Slider_MP");
                teamPlayer.healthLabel = hpT.FindChild("Num").GetComponent<UILabel>();
                teamPlayer.magicLabel = mpT.FindChild("Num").GetComponent<UILabel>();
            }
        }
        teamPlayer.UID = UID;

        teamPlayer.name = playerName;
        teamPlayer.level = level;
        teamPlayer.atlas = atlas;
        // The portrait texture is taken from the named atlas's material.
        teamPlayer.picture.mainTexture = UIAtlasManager.Ins.GetAtlas(atlas).spriteMaterial.mainTexture;
        teamPlayer.jobType = job;

        teamPlayer.canSeeTheRole = true;
        // Delete also arrives through this call: the row is destroyed and dropped from the list
        // after its fields were overwritten.
        if (delete)
        {
            GUIHelper.ShowActive(teamPlayer.thisVisitor.mTrans, false);
            GameObject.Destroy(teamPlayer.thisVisitor.mTrans.gameObject);
            m_TeamPlays.Remove(teamPlayer);
            return;
        }
        // The label reads as the name followed by " Lv." and the level.
        teamPlayer.thisLabelL.text = teamPlayer.name + " Lv." + teamPlayer.level;
        teamPlayer.jobpicture.mainTexture = GUIHelper.GetJobHeadTexture(job);
    }

    private void RefreshHPorMP(bool hp, int UID, int cur, int all)
    {
        TeamPlayerElement teamPlayer = m_TeamPlays.Find(t => t.UID == UID);
        if (teamPlayer != null)
        {
            if (hp)
            {
                // Both bars are fill fractions: 30 of 120 gives 0.25 and the label "30/120".
                // Unknown UIDs are ignored.
                teamPlayer.healthBar.fillAmount = (float)cur / (float)all;
                teamPlayer.healthLabel.text = string.Format("{0}/{1}", cur, all);
            }
            else
            {
                teamPlayer.magicBar.fillAmount = (float)cur / (float)all;
                teamPlayer.magicLabel.text = string.Format("{0}/{1}", cur, all);
            }
        }
    }

    private void RefreshMissionInfo(UIMissionData data, Action onNPCMissionCallBack)
    {
        // Null data hides the mission label; only LABEL-type data shows it.
        if (data == null)
        {
            m_accessor.m_missionLabelRoot.gameObject.SetActive(false);
            return;
        }

        if (data.mType == UIMissionData.Type.LABEL)
        {
            m_accessor.m_missionLabelRoot.gameObject.SetActive(true);
            StartCoroutine(LabelAnimation(data));

        }
        else
        {
            m_accessor.m_missionLabelRoot.gameObject.SetActive(false);
        }
    }

    IEnumerator LabelAnimation(UIMissionData data)
    {
        // Sets the text and then yields once; the coroutine has no further animation.
        m_accessor.m_missionLabel.text = data.msg;
        yield return null;
    }

    #endregion

    Action onNpcMissionCallBack;
    Action OnDialogCallBack;

    /// <summary>
    /// The width of a horizontal chord across a circle of radius 130 at gauge fill `value`. At 0.5
    /// the chord is the full 260. At 0.2 the offset is 78, so the width is 2·√(16900−6084) = 208.
    /// At 0.1 the offset is 104 and the width is 156, which the ≤ 200 rule turns into 0.
    /// </summary>
    double CaculateExSpriteWidth(float value)
    {
        double width = 0;

        if (value <= 0.5)
        {
            width = 2 * Math.Sqrt(radius * radius - Math.Pow((0.5 - value) * 2 * radius, 2));
            if (width <= 200)
                return 0;
        }
        else
        {
            width = 2 * Math.Sqrt(radius * radius - Math.Pow((value - 0.5) * 2 * radius, 2));
            if (width <= 200)
                return 0;
        }

        return width;
    }
    double exSpriteWidth = 300;
    /// <summary>
    /// Radius used by CaculateExSpriteWidth. Chords of 200 or less are returned as 0.
    /// </summary>
    double radius = 130;

    private GameObject completeVFX;
    UISlider exSlider;
    /// <summary>
    /// Guards the one-time burst effect in ActiveEXBtn so it plays once per full-gauge activation,
    /// until ActiveEXBtn(false) clears it.
    /// </summary>
    bool hasReleaseEx = false;

    private void RefreshEXFillAmount(int curEX, int maxEX)
    {
        // While the transform lock covers the EX button the gauge is frozen, and neither m_Rage
        // nor the slider is updated.
        if (m_accessor.m_TransExLock.gameObject.activeSelf)
        {
            return;
        }

        // Gauge fraction: 30 of 120 gives 0.25, which the percent label shows as the skill name
        // followed by "25%".
        float valuee = (float)curEX / (float)maxEX;

        // Rage is written before the checks below, so other systems see the new value even when
        // the display returns early.
        MyPlayerInfo.Instance().m_Rage = curEX;

        // A full gauge goes through ActiveEXBtn(true) and returns before the slider and label are
        // updated. That branch is only taken when bActiveEx is already set.
        if (valuee >= 1f && IsActiveEx)
        {
            ActiveEXBtn(true);
            return;
        }
        if (valuee < 0)
        {
            valuee = 0;
        }
        m_accessor.m_exSlider.value = valuee;
        if (m_accessor.m_lblExPercent != null && m_exSkillCfg != null)
        {
            m_accessor.m_lblExPercent.text = m_exSkillCfg.Name + "   " + (int)(valuee * 100) + "%";
        }

        // The top sprite's width is bound once to the slider's change event, so each later slider
        // change resizes it through CaculateExSpriteWidth.
        if (exSlider == null)
        {
            exSlider = m_accessor.m_exSprite.transform.parent.GetComponent<UISlider>();
            EventDelegate.Add(exSlider.onChange, () => { m_accessor.m_exSpriteTop.width = (int)CaculateExSpriteWidth(exSlider.value); });
        }
    }

    /// <summary>
    /// Whether the EX skill can be cast. ActiveEXBtn sets it, while EXButtonOnClick and IsSkillInCD
    /// read it.
    /// </summary>
    private bool bActiveEx = false;

    public bool IsActiveEx
    {
        get { return bActiveEx; }
    }

    private void ActiveEXBtn(bool active)
    {
        // Ignored while the EX button slot (m_guadeSkill[0]) or its icon is hidden, so a hidden
        // button never becomes active.
        if (m_accessor.m_guadeSkill[0].activeSelf == false)
            return;

        if (m_accessor.m_exSkillIcon.gameObject.activeSelf == false)
            return;

        bActiveEx = active;
        if (active)
        {
            // When active, the slider is moved to x = 4000, off screen, rather than being
            // deactivated; ShowTransform brings it back when inactive.
            m_accessor.m_exSlider.transform.localPosition = new Vector3(4000, 0, 0);
            if (!hasReleaseEx)
            {
                GUIHelper.PlayVFXByName("ui_cd_01", m_accessor.m_exSlider.transform.parent, new Vector3(280, 280, 280), Vector3.zero, 0.5f);
                hasReleaseEx = true;
            }
        }
        else
        {
            hasReleaseEx = false;
            GUIHelper.ShowTransform(m_accessor.m_exSlider.transform);
        }

        if (Defines.ACTIVE_BATTLE_HUD)
        {
            m_accessor.m_uiPower.gameObject.SetActive(active);
        }
        // The icon is white when ready and dark grey (60, 60, 60) otherwise.
        m_accessor.m_exSkillIcon.color = active ? Color.white : GUIHelper.MakeColor(60, 60, 60);
    }

    private void ActiveExFx(bool bShow)
    {
        // Hiding turns the icon black and hides the power effect; showing uses the same dark grey
        // as an inactive EX button.
        if (!bShow)
        {
            m_accessor.m_exSkillIcon.color = GUIHelper.MakeColor(0, 0, 0);
            m_accessor.m_uiPower.gameObject.SetActive(bShow);
        }
        else
        {
            m_accessor.m_exSkillIcon.color = GUIHelper.MakeColor(60, 60, 60);
        }
        // The gauge and the transform lock are mutually exclusive. Hiding also removes the press
        // handler, so the EX tooltip cannot open.
        GUIHelper.ShowActive(m_accessor.m_exSlider.transform.parent, bShow);
        GUIHelper.ShowActive(m_accessor.m_TransExLock, !bShow);
        if (!bShow)
        {
            UIEventListener.Get(m_accessor.m_exCollider.gameObject).onPress = null;
        }

        // The lock text differs depending on whether the player is currently transformed.
        if (VariantManager.Instance().m_isOnTrans)
        {
            m_accessor.m_TransExLockLabel.text = GUIHelper.ParseStringTable(1044005);
        }
        else
        {
            m_accessor.m_TransExLockLabel.text = GUIHelper.ParseStringTable(1044006);
        }
    }

    /// <summary>
    /// Offset from the cached EX button position to a HUD element in the same local space, with z
    /// dropped. EXAnim uses it as the trail's starting point.
    /// </summary>
    private Vector3 ConvertTargetPos(Transform hud)
    {
        Vector3 originPos = m_EXHUDElementPos;
        Vector3 targetHUDPos = hud.localPosition;

        Vector3 dirPos = targetHUDPos - originPos;
        dirPos.z = 0;

        return dirPos;
    }

    /// <summary>
    /// Trail effects are pooled: objects move from unused to used when fetched and back when their
    /// tween finishes, so repeated EX hits reuse them.
    /// </summary>
    private List<Transform> m_UnusedEXFVX = new List<Transform>();
    private List<Transform> m_UsedEXFVX = new List<Transform>();

    private void PlayEXAnimation(Transform targetID)
    {
        // Trails start only while the battle HUD is shown and the target has a HUD element.
        if (ComponentSingleton<BattleHUDUI>.Ins.IsShow)
        {
            HUDElement hud = ComponentSingleton<BattleHUDUI>.Ins.GetHUDElement(targetID);
            if (hud != null)
            {
                Transform animTF = this.GetEXFVX(hud.transform);
                this.PlayEXFVX(animTF, ConvertTargetPos(hud.transform), this.SetUnusedEXFVX);
            }
        }
    }

    private Transform GetEXFVX(Transform monster)
    {
        Transform tsfExFVX = null;
        if (m_UnusedEXFVX.Count > 0)
        {
            // A pooled trail is reparented to the EX button and reset to its origin before reuse.
            // Without a pooled one a new effect is spawned.
            tsfExFVX = m_UnusedEXFVX[0];
            tsfExFVX.parent = m_EXBtnTansform;
            tsfExFVX.localPosition = Vector3.zero;
            tsfExFVX.localScale = Vector3.one;
            tsfExFVX.localRotation = Quaternion.identity;
            GUIHelper.ShowActive(tsfExFVX, true);

            m_UnusedEXFVX.Remove(tsfExFVX);
            m_UsedEXFVX.Add(tsfExFVX);
        }
        else
        {
            tsfExFVX = GetEXFVXClone();
            m_UsedEXFVX.Add(tsfExFVX);
        }
        return tsfExFVX;
    }

    private void SetUnusedEXFVX(Transform fvx)
    {
        // Parked under UnUsedRoot and hidden until GetEXFVX takes it again.
        fvx.parent = m_accessor.UnUsedRoot;
        GUIHelper.ShowActive(fvx, false);

        m_UsedEXFVX.Remove(fvx);
        m_UnusedEXFVX.Add(fvx);
    }

    private Transform GetEXFVXClone()
    {
        Transform tfFVXClone = null;
        // A new trail is spawned at the EX button; it stays null if the effect cannot be loaded.
        GameObject go = GUIHelper.PlayVFXByName("ui_trail", m_EXBtnTansform, Vector3.one, Vector3.zero, 0f);
        if (go != null)
        {
            tfFVXClone = go.transform;
        }
        return tfFVXClone;
    }

    public void PlayEXFVX(Transform exFVX, Vector3 target, Action<Transform> endcallback)
    {
        StartCoroutine(EXAnim(exFVX, target, endcallback));
    }

    IEnumerator EXAnim(Transform exFVX, Vector3 target, Action<Transform> endcallback)
    {
        // The trail tweens over 0.5 s from the target offset to the origin, which is the EX
        // button, so it appears to fly from the hit target into the button.
        TweenPosition tp = TweenPosition.Begin(exFVX.gameObject, 0.5f, Vector3.zero);
        tp.from = target;
        if (endcallback != null)
        {
            // The true argument makes the callback fire once, so a recycled tween does not call an
            // old callback again.
            EventDelegate.Add(tp.onFinished, () =>
            {
                endcallback(exFVX);
            }, true);
        }
        yield return null;
    }

    private void ActiveHPBtn(bool active)
    {
        // Enables or greys the HP button's sprites, labels and collider together.
        GUIHelper.SetButtonActive(active, m_accessor.m_hpVisitor.sprites, m_accessor.m_hpVisitor.labels, m_accessor.m_hpVisitor.mTrans.GetComponent<Collider>());

    }

    private void SetHPCost(int cost, bool isEnough)
    {
        // A cost of zero or less hides the cost display and leaves the button state alone;
        // otherwise the button is enabled only when the cost can be paid, shown in red if it
        // cannot.
        if (cost <= 0)
        {
            GUIHelper.ShowActive(m_accessor.m_hpcostRoot, false);
        }
        else
        {
            GUIHelper.ShowActive(m_accessor.m_hpcostRoot, true);
            this.ActiveHPBtn(isEnough);
            m_accessor.m_hpCost.text = cost.ToString();
            m_accessor.m_hpCost.color = isEnough ? Color.white : Color.red;
            if (m_accessor.m_hpCostType != null)
            {
                m_accessor.m_hpCostType.spriteName = GetHPCostSpriteName();
            }
        }
    }

    public string GetHPCostSpriteName()
    {
        int bloodType = 0;
        // The recovery type comes from world config, defaults to 0 when the config is missing, and
        // is returned as the BloodRecoveraryType member name used as the sprite name.
        WorldParConfig bloodTypeConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GETBLOOD_CRYSTAL_TYPE);
        if (bloodTypeConfig != null)
        {
            bloodType = (int)bloodTypeConfig.parValue;
        }
        BloodRecoveraryType bhType = (BloodRecoveraryType)bloodType;
        return bhType.ToString();
    }

    private void ClearHPTimeCountDownLabel()
    {
        UISkillData data = this.GetUISkillData((int)E_SkillSlotID.HP);
        if (data != null)
        {
            // Clears the HP slot's flags and detaches and disables its countdown so the finish
            // handler does not run, then empties the label and cover and turns the label off.
            data.ResetData();

            if (data.tcd != null)
            {
                data.tcd.OnFinish = null;
                data.tcd.enabled = false;
            }
            data.m_skillCDLabel.text = string.Empty;
            UISkillData hpData = this.GetUISkillData((int)E_SkillSlotID.HP);
            if (hpData != null)
            {
                hpData.m_skillCDCover.fillAmount = 0;
            }
            UISprite tempSkillBG = GetSkillBG((int)E_SkillSlotID.HP);
            if (tempSkillBG != null)
            {
                tempSkillBG.color = Color.white;
            }
            data.m_skillCDLabel.enabled = false;
        }
    }

    #region 按钮回调
    /// <summary>
    /// True while the attack button is held; ToggleAttack loops on it.
    /// </summary>
    bool m_toggleAttack = false;

    private void AttackButtonOnPress(GameObject go, bool isPress)
    {
        // Presses are ignored while the newbie guide UI is shown and active.
        if (ComponentSingleton<NewbieUI>.Ins.IsShowAndActive())
        {
            return;
        }

        if (isPress)
        {
            if (ComponentSingleton<NewbieUI>.Ins.IsShowAndActive())
            {
                return;
            }

            m_toggleAttack = true;
            // Each press starts its own ToggleAttack coroutine, which re-queues the attack every
            // frame until release.
            StartCoroutine(ToggleAttack());
        }
        else
        {
            m_toggleAttack = false;
        }
    }

    private IEnumerator ToggleAttack()
    {
        while (m_toggleAttack)
        {
            // The guide UI or a newbie skill on the player ends the loop, but the current pass
            // still queues one attack.
            if (ComponentSingleton<NewbieUI>.Ins.IsShowAndActive())
            {
                m_toggleAttack = false;
            }

            //如果是新手技能，按钮不起作用
            if (ActorManager.Instance().LocalPlayer != null && ActorManager.Instance().LocalPlayer.isSkillNewbie)
            {
                m_toggleAttack = false;
            }
            // Re-queues Attack every frame, so a held button keeps the pending slot set for
            // GetIssuedSkillSlotID to consume.
            TogleBtnClick((int)E_SkillSlotID.Attack);
            yield return null;
        }

        yield return null;
    }

    private void Skill_1ButtonOnClick()
    {
        this.TogleBtnClick((int)E_SkillSlotID.Skill_1);
    }

    private void Skill_2ButtonOnClick()
    {
        this.TogleBtnClick((int)E_SkillSlotID.Skill_2);
    }

    private void Skill_3ButtonOnClick()
    {
        this.TogleBtnClick((int)E_SkillSlotID.Skill_3);
    }

    private void HPButtonOnClick()
    {
        this.TogleBtnClick((int)E_SkillSlotID.HP);
    }

    private void TogleBtnClick(int slotID)
    {

        // Unregistered, blocked or cooling-down slots are ignored.
        UISkillData data = this.GetUISkillData(slotID);
        if (data == null)
        {
            return;
        }

        if (!data.canClick())
        {
            return;
        }

        // HP acts immediately through the event handler. Every other slot becomes the pending
        // skill and waits for GetIssuedSkillSlotID.
        if (slotID == (int)E_SkillSlotID.HP)
        {
            GUIGlobalEventHandler.Instance().ClickHPButton();
        }
        else
        {
            this.m_toIssueSkillSlotID = slotID;
        }
    }

    private void HeroIconBtnOnClick()
    {
        showTidyPackTip(false);
        // In 1v1 the hero icon only hides the tidy tip and opens no menu.
        if (type == E_MainUIType.OneVOne)
            return;

        GUIGlobalEventHandler.Instance().OpenCommonSystemMenu();
    }

    private void AddActionPointBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().AddActionPoint();
    }

    private void ExitBattleButtonOnClick()
    {        
        // A finished level is left directly. Otherwise the player confirms first, and only OK
        // exits.
        if (_Level.Instance() != null && _Level.Instance().IsLevelDone)
            NetworkProxy.SendLeaveCopyRequest();
        else
            Helper.ShowOpMsgWithOkAndCancel(1000003, () =>
            {
                GUIGlobalEventHandler.Instance().ExitLevel();
            }, null, null);
    }

    private void EXButtonOnClick()
    {
        // Ignored until the gauge has activated EX.
        if (bActiveEx == true)
        {
            this.TogleBtnClick((int)E_SkillSlotID.EX);
        }
    }

    private void ExButtonOnPress()
    {
        // Formats the skill description with base damage and a percentage: a DamageFactor of 1.5
        // gives "150%". The leading bracket code is NGUI's colour tag for the tooltip text.
        string desc = string.Format(m_exSkillCfg.Desc, m_exSkillCfg.BaseDamage, m_exSkillCfg.DamageFactor * 100 + "%");
        m_accessor.m_lblExTip.text = "[F7FFA5]" + desc + GUIHelper.ParseStringTable(1050539);
    }

    private void PullbackPetBtnOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().PullbackPet();
    }
    #endregion

    private void HiddenAllGuadeButton()
    {
        // Hides every slot button, EX, HP, skills and variant, by disabling its collider and
        // deactivating its direct children.
        if (m_accessor.m_guadeSkill.Length > 0)
        {
            for (int i = 0; i < m_accessor.m_guadeSkill.Length; i++)
            {
                GameObject subgo = m_accessor.m_guadeSkill[i];
                HandleShowGuadeBtton(subgo, false);
            }
        }
    }

    private void HandleShowGuadeBtton(GameObject go, bool show)
    {
        // The button object stays active; only its collider and direct children are toggled, so
        // grandchildren follow their parents.
        Collider c = go.GetComponent<Collider>();
        if (c != null)
        {
            c.enabled = show;
        }

        int childCount = go.transform.childCount;
        if (childCount > 0)
        {
            for (int i = 0; i < childCount; i++)
            {
                GUIHelper.ShowActive(go.transform.GetChild(i), show);
            }
        }
    }

    public void ShowGuadeButton(E_SkillSlotID slotID)
    {
        GameObject go = null;
        // The mapping from slot to m_guadeSkill index is EX 0, HP 1, Skill_1 2, Skill_2 3, Skill_3
        // 4; index 5 is the variant button. Attack and Skill_4 map to nothing.
        switch (slotID)
        {
            case E_SkillSlotID.Skill_1:
                go = m_accessor.m_guadeSkill[2];
                break;
            case E_SkillSlotID.Skill_2:
                go = m_accessor.m_guadeSkill[3];
                break;
            case E_SkillSlotID.Skill_3:
                go = m_accessor.m_guadeSkill[4];
                break;
            case E_SkillSlotID.HP:
                go = m_accessor.m_guadeSkill[1];
                break;
            case E_SkillSlotID.EX:
                go = m_accessor.m_guadeSkill[0];
                break;
            default:
                break;
        }

        if (go != null)
        {
            this.HandleShowGuadeBtton(go, true);

            if (slotID == E_SkillSlotID.HP)
            {
                GUIHelper.ShowActive(m_accessor.m_hpcostRoot, false);
            }
            // Revealing a slot button also unlocks the controls. For HP the cost display stays
            // hidden until SetHPCost shows it.
            LockControllers(false);
        }

        // The finish effect plays on the slot's cooldown cover when it has one, as a reveal
        // highlight.
        UISprite sprite = this.GetCover((int)slotID);
        if (sprite != null)
        {
            this.PlayCDOverVfx(sprite.transform);
        }
    }
    #region 血量预警
    public void ActiveHPWarnning(bool _active, BattleHUDUI.E_HPWarningSpeed speed)
    {
    }
    #endregion

    #region 自动战斗相关==================

    private void SetAutoBtn(bool active, E_AutoBattle_Type curAutoType)
    {
        // Devil square, 1v1 and newbie modes ignore auto-button updates.
        if (type != MainBattleUI.E_MainUIType.DevilSquare && type != MainBattleUI.E_MainUIType.OneVOne
            && type != MainBattleUI.E_MainUIType.NewBie)
        {
            // Spinner and hint show only when the auto type is not AutoAll. The hint text is set
            // only for AutoMoveNotSkill and is empty otherwise.
            bool curAutoBtnActive = GetAutoBtnActive(curAutoType);
            if (active)
            {
                GUIHelper.ShowActive(m_accessor.m_autoRoot, true);
            }
            GUIHelper.ShowActive(m_accessor.m_AutoBtn, active);

            GUIHelper.ShowActive(m_accessor.m_AutoRotation, curAutoBtnActive);
            GUIHelper.ShowActive(m_accessor.m_autoBattleHint.transform, (active && curAutoBtnActive));
            m_accessor.m_autoBattleHint.text = (active && curAutoType == E_AutoBattle_Type.AutoMoveNotSkill) ? GUIHelper.ParseStringTable(1000017) : string.Empty;
            m_accessor.m_AutoIcon.spriteName = GetAutoTypeSprite(curAutoType);
            m_accessor.m_AutoIcon.MakePixelPerfect();
        }
    }

    string GetAutoTypeSprite(E_AutoBattle_Type autoType)
    {
        // AutoAll maps to "shoudong", AutoMoveNotSkill to "banzidong", and every other type to
        // "quanzidong".
        if (autoType == E_AutoBattle_Type.AutoAll)
        {
            return "shoudong";
        }
        else if (autoType == E_AutoBattle_Type.AutoMoveNotSkill)
        {
            return "banzidong";
        }
        return "quanzidong";
    }

    bool GetAutoBtnActive(E_AutoBattle_Type autoType)
    {
        // Only AutoAll hides the spinner; every other type shows it.
        if (autoType == E_AutoBattle_Type.AutoAll)
        {
            return false;
        }
        return true;
    }

    void AutoBattleButtonOnClick()
    {
        GUIGlobalEventHandler.Instance().AutoBattleClick();
    }

    void SkipBattleButtonOnClick()
    {
        GUIGlobalEventHandler.Instance().SkipBattle();
    }

    private void ActiveAutoBattleBtn(bool active, int openVipLv)
    {
        // A locked auto button turns its sprites black and loses its collider. The VIP label then
        // shows the required VIP level from the string table, and the icon resets.
        UISprite[] sprites = m_accessor.m_AutoBtn.GetComponentsInChildren<UISprite>();
        if (sprites != null)
        {
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i].color = active ? Color.white : Color.black;
            }
        }
        BoxCollider bc = m_accessor.m_AutoBtn.GetComponent<BoxCollider>();
        if (bc != null)
        {
            bc.enabled = active;
        }
        m_accessor.m_autovipLabel.text = active ? string.Empty : GUIHelper.ParseStringTable(1013005, ((int)openVipLv));
        if (!active)
        {
            m_accessor.m_AutoIcon.spriteName = "shoudong";
            GUIHelper.ShowActive(m_accessor.m_AutoRotation, false);
        }
    }
    #endregion
    /// <summary>
    /// Size is the loop bound in InitGuideButtons, not a button.
    /// </summary>
    public enum E_GuideButtons
    {
        AutoBattle,
        EXButton,
        Size,
    }

    protected override void InitGuideButtons()
    {
        if (m_guideButtons == null)
        {
            m_guideButtons = new Dictionary<string, Transform>();
        }

        // Keys are the enum member names, "AutoBattle" and "EXButton", which guide lookups must
        // use verbatim.
        for (int i = 0; i < (int)E_GuideButtons.Size; ++i)
        {
            m_guideButtons[((E_GuideButtons)i).ToString()] = GetGuideTransform((E_GuideButtons)i);
        }
    }

    public Transform GetGuideTransform(E_GuideButtons type)
    {
        switch (type)
        {
            case E_GuideButtons.AutoBattle:
                return m_accessor.m_AutoBtn;
            case E_GuideButtons.EXButton:
                // The EX guide target is the icon's parent, the button root, not the icon itself.
                return m_accessor.m_exSkillIcon.transform.parent;
            default:
                break;
        }

        return null;
    }
    #region 玩家属性效果
    GameObject _cureTemplate = null;
    private void SetPlayerCure(int iValue)
    {
        // Only one cure number is shown at a time; a new heal destroys the previous label before
        // cloning the template.
        if (m_accessor == null || m_accessor.CureTemplate == null)
            return;
        if (_cureTemplate != null)
            GameObject.Destroy(_cureTemplate);

        _cureTemplate = GameObject.Instantiate(m_accessor.CureTemplate) as GameObject;
        if (_cureTemplate != null)
        {
            _cureTemplate.SetActive(true);
            _cureTemplate.transform.parent = m_accessor.CureTemplateParent.transform;
            _cureTemplate.transform.localScale = Vector3.one;
            _cureTemplate.transform.localPosition = Vector3.zero;
            UILabel lblCure = _cureTemplate.GetComponent<UILabel>();
            if (lblCure != null)
            {
                lblCure.text = "+" + iValue.ToString();
                lblCure.color = Color.green;
            }
            // The label stays solid for 2 s, then fades to 0 over 1 s. The object itself stays
            // until the next heal replaces it.
            TweenAlpha tweenAlpha = TweenAlpha.Begin(_cureTemplate, 1f, 0f);
			tweenAlpha.delay = 2f;
			tweenAlpha.style = UITweener.Style.Once;
        }
    }

    private void AddBuff(int index, int buffId, float leftTime, bool isBuff)
    {
        if (m_accessor != null && m_accessor.m_buff != null)
        {
            m_accessor.m_buff.AddBuff(index, buffId, leftTime, isBuff);
        }
    }

    private void RemoveBuff(int index)
    {
        if (m_accessor != null && m_accessor.m_buff != null)
        {
            m_accessor.m_buff.RemoveBuff(index);
        }
    }

    private void RemoveAllBuff()
    {
        if (m_accessor != null && m_accessor.m_buff != null)
        {
            m_accessor.m_buff.RemoveAll();
            // Clearing all buffs recreates the union buff display and asks the local player to
            // re-send which skills debuffs block, refreshing canUsed for each slot.
            m_accessor.m_unionBuffBattle.Create();
            if (ActorManager.Instance().LocalPlayer != null)
            {
                ActorManager.Instance().LocalPlayer.m_LocalActorProxy.RefreshCanUseByDebuffToUI();
            }
        }
    }
    #endregion

    Transform m_exitArrow;
    public void CreateArrowToExitBtn()
    {
        if (m_exitArrow == null)
        {
            // The arrow is created once as a sprite on the exit button; later calls only restart
            // the tween.
            UISprite arrow = NGUITools.AddSprite(m_accessor.m_ExitBattleBtn.gameObject, UIAtlasManager.Ins.GetAtlas("MUNewbieRef"), "backCityHint");
            if (arrow != null)
            {
                m_exitArrow = arrow.transform;
            }
            if (m_exitArrow != null)
            {
                m_exitArrow.localPosition = new Vector3(-84, -10, 0);
                m_exitArrow.localScale = Vector3.one;
            }

        }
        if (m_exitArrow != null)
        {
            // Ping-pongs between x = -84 and x = -121 every 0.5 s to point at the exit button.
            // While it exists, ActiveAddHpHint keeps the add-HP hint hidden.
            TweenPosition tp = TweenPosition.Begin(m_exitArrow.gameObject, 0.5f, new Vector3(-121, -10, 0));
            tp.from = new Vector3(-84, -10, 0);
            tp.style = UITweener.Style.PingPong;
        }
    }

    private void ChatButtonOnClick()
    {
        // Only acts when chat is already shown and active, and then just makes its window visible.
        if (ComponentSingleton<ChatUI>.Ins.IsShowAndActive())
            ComponentSingleton<ChatUI>.Ins.SetChatUIVisible(true);
    }



    private void OnLevelUp()
    {
        // Level-ups re-check equipment limits, and chat reopens except in newbie and 1v1 modes.
        AstrologyManager.Instance().checkEquipLimit();

        if (type != MainBattleUI.E_MainUIType.NewBie && type != MainBattleUI.E_MainUIType.OneVOne)
            GUIHelper.OpenChatUI(E_Chat_Region.City);
    }

    /// <summary>
    /// Shared by the level timer, devil square and sacred ruins countdowns; it always points at the
    /// one started last, which is the one pause requests reach.
    /// </summary>
    private TimeCoolDown m_CurLevelTimerCD;
    private void MainUI_OnPasueLevelTimerCD(bool value)
    {
        if (m_CurLevelTimerCD != null)
        {
            m_CurLevelTimerCD.Pause(value);
        }
    }
    private void MainUI_OnShowLevelTimer(uint seconds, ELevelType levelType, Action OnFinish)
    {
        // Counts down in minutes and seconds. An Abyss level gets a finish callback that reports
        // the timeout and drops the reference.
        GUIHelper.ShowActive(m_accessor.m_transTimer, true);
        m_CurLevelTimerCD = TimeCoolDown.Begin(m_accessor.m_lblTimer, seconds);
        m_CurLevelTimerCD.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;
        if (levelType == ELevelType.Abyss)
        {
            m_CurLevelTimerCD.OnFinish = () =>
            {
                GUIGlobalEventHandler.Instance().AbyssTimerOver();
                m_CurLevelTimerCD = null;
            };
        }
        // A caller-supplied OnFinish replaces the abyss callback set just above, so the two never
        // both run.
        if (OnFinish != null)
        {
            m_CurLevelTimerCD.OnFinish = OnFinish;
        }
    }

    private void MainUI_OnShowAbyssTimerNoCount(uint seconds)
    {
        // Static display with no countdown: 125 seconds shows as "02:05".
        GUIHelper.ShowActive(m_accessor.m_transTimer, true);
        m_accessor.m_lblTimerDesc.text = GUIHelper.ParseStringTable(1050540);
        m_accessor.m_lblTimer.text = string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
    }

    private void ShowSkipNewbieButton(bool show)
    {
        GUIHelper.ShowActive(m_accessor.m_skipNewbie, show);
    }

    private void SkipNewbieBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().ClickSkipNewbie();
    }

    private void PlayBattleBeginAnim(string title, string msg)
    {
        // The begin animation is a fresh instance under the accessor each call and plays the given
        // title and message.
        GameObject prefab = GUIHelper.LoadMenuPrefab("LevelBeginAnim");
        if (prefab != null)
        {
            GameObject go = GameObject.Instantiate(prefab) as GameObject;
            if (go != null)
            {
                Transform tran = go.transform;
                tran.parent = m_accessor.transform;
                tran.localPosition = Vector3.zero;
                tran.localRotation = Quaternion.identity;
                tran.localScale = Vector3.one;

                LevelBeginAnim anim = tran.GetComponent<LevelBeginAnim>();
                if (anim != null)
                {
                    anim.Play(title, msg);
                }
            }
        }
    }

    private void InitStarCoolDownCompents()
    {
        // Harder and hardest difficulties hide the star bar and centre the elapsed-time label.
        if (GameInfo.Instance().m_eLevelDiffcult == EMobileCopyDiffcult.ECopyDiffcultHarder
        || GameInfo.Instance().m_eLevelDiffcult == EMobileCopyDiffcult.ECopyDiffcultHardest)
        {
            m_accessor.m_stars.gameObject.SetActive(false);
            m_accessor.m_startCounterLabel.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Last fill written to each of the three star sprites, so RefreshStarDur only touches a sprite
    /// when its value changes.
    /// </summary>
    private float[] starDursCache;
    private bool beginTimeCounter = false;
    private bool beginCounter = false;
    /// <summary>
    /// Which band the star bar is in: 1 top, 2 middle, 3 bottom, 0 before the first update.
    /// Entering bands 2 and 3 starts the pulse animation once.
    /// </summary>
    private int Currentindex = 0;
    private TimeCounter tc;

    private void RefreshStarDur(float dur)
    {
        // The first refresh also starts the elapsed-time counter.
        BeginStartTimeCounter();
        if (starDursCache == null)
        {
            starDursCache = new float[3];
            starDursCache[0] = 1f;
            starDursCache[1] = 1f;
            starDursCache[2] = 1f;
        }

        // The cache is built even when the stars are hidden, but no sprite is updated then.
        if (!m_accessor.m_stars.gameObject.activeSelf)
            return;

        float newDur = Mathf.Clamp01(dur);

        // Three equal bands of the clamped value. At dur 0.5 the middle band applies: star 1 is
        // empty, star 2 fills to (0.5 − 0.3333) / 0.3333 ≈ 0.5, and star 3 stays full.
        if (newDur > 0.3333 && newDur < 0.6666)//中间队
        {
            if (Currentindex != 2)
            {
                Currentindex = 2;
                StartCoroutine(CounterXinganim(m_accessor.m_startCounterSprite1.transform.parent.gameObject));
            }
            if (starDursCache[0] != 0)
            {
                m_accessor.m_startCounterSprite1.fillAmount = 0;
                starDursCache[0] = 0;
            }

            float newDur1 = (dur - 0.3333f) / 0.3333f;
            if (starDursCache[1] != newDur1)
            {
                m_accessor.m_startCounterSprite2.fillAmount = newDur1;
                starDursCache[1] = newDur1;
                beginCounter = true;
            }

            if (starDursCache[2] != 1)
            {
                m_accessor.m_startCounterSprite3.fillAmount = 1;
                starDursCache[2] = 1;
            }
        }
        else if (newDur > 0.6666)//最后队
        {
            if (Currentindex != 1)
            {
                Currentindex = 1;
            }
            // Top band: at dur 0.8 star 1 fills to (0.8 − 0.6666) / 0.3333 ≈ 0.4 and the other two
            // stay full. The unclamped dur is used here.
            float newDur2 = (dur - 0.6666f) / 0.3333f;
            if (starDursCache[0] != newDur2)
            {
                m_accessor.m_startCounterSprite1.fillAmount = newDur2;
                starDursCache[0] = newDur2;
                beginCounter = true;
            }

            if (starDursCache[1] != 1)
            {
                m_accessor.m_startCounterSprite2.fillAmount = 1;
                starDursCache[1] = 1;
            }
            if (starDursCache[2] != 1)
            {
                m_accessor.m_startCounterSprite3.fillAmount = 1;
                starDursCache[2] = 1;
            }            
        }
        else//移动队
        {
            if (Currentindex != 3)
            {
                Currentindex = 3;
                StartCoroutine(CounterXinganim(m_accessor.m_startCounterSprite2.transform.parent.gameObject));
            }
            if (starDursCache[0] != 0)
            {
                m_accessor.m_startCounterSprite1.fillAmount = 0;
                starDursCache[0] = 0;
            }

            if (starDursCache[1] != 0)
            {
                m_accessor.m_startCounterSprite2.fillAmount = 0;
                starDursCache[1] = 0;
            }

            // Bottom band: at dur 0.2 star 3 fills to 0.2 / 0.3333 ≈ 0.6 and the other two are
            // empty.
            float newDur3 = (dur) / 0.3333f;
            if (starDursCache[2] != newDur3)
            {
                m_accessor.m_startCounterSprite3.fillAmount = newDur3;
                starDursCache[2] = newDur3;
                beginCounter = true;
            }
            // Reaching zero starts another pulse on the middle star's parent.
            if (dur <= 0)
            {
                StartCoroutine(CounterXinganim(m_accessor.m_startCounterSprite2.transform.parent.gameObject));
            }
        }
    }

    private IEnumerator CounterXinganim(GameObject go)
    {
        // Ten quick pulses to 1.3× and back, 0.55 s each, then a last pulse settling over 1 s,
        // about 6.6 s in all.
        beginCounter = false;
        int num = 10;
        for (int i = 0; i < num; i++)
        {
            TweenScale.Begin(go, 0.01f, Vector3.one * 1.3f);
            yield return new WaitForSeconds(0.05f);
            TweenScale.Begin(go, 0.1f, Vector3.one);
            yield return new WaitForSeconds(0.5f);
        }
        TweenScale.Begin(go, 0.01f, Vector3.one * 1.3f);
        yield return new WaitForSeconds(0.05f);
        TweenScale.Begin(go, 1f, Vector3.one);
    }

    private void BeginStartTimeCounter()
    {
        // Only the first call starts a counter; DestroyMenuProc clears the flag for the next
        // battle.
        if (beginTimeCounter)
            return;
        beginTimeCounter = true;
        tc = TimeCounter.Begin(m_accessor.m_startCounterLabel);
    }

    private void StopBattleTimeCounter()
    {
        // Unity's bool conversion skips a counter that was never created or has been destroyed.
        if (tc)
        {
            tc.Stop();
        }
    }

    private void ActiveStarTimeCounter(bool active)
    {
        GUIHelper.ShowActive(m_accessor.m_startCounterRoot, active);
    }

    /// <summary>
    /// Wave count shown on the devil-square box label; it is displayed before being incremented, so
    /// the first wave shows x0.
    /// </summary>
    private int devilRound = 0;
    public void SetDevilSquareData(string des, int time)
    {
        m_accessor.DevilSquareDesGO.SetActive(true);
        m_accessor.DevilSquareTimeGO.SetActive(true);

        m_accessor.DevilSquareDesLabel.text = des;

        // Replaces the shared level timer. OnUpdate drives the colour and pulse once per whole
        // second, and the postfix comes from the string table.
        m_CurLevelTimerCD = TimeCoolDown.Begin(m_accessor.DevilSquareTimeLabel, (uint)time);
        m_CurLevelTimerCD.mTimeType = TimeCoolDown.TimeType.FormatCountDown;
        m_CurLevelTimerCD.OnUpdate = () => { MainUI_OnLevelTimerUpdate(); };
        m_CurLevelTimerCD.postfix = GUIHelper.ParseStringTable(1050209);
        //倒计时加到2秒内动效
        TweenScale tween = m_accessor.DevilSquareTimeLabel.GetComponent<TweenScale>();
        if (tween != null)
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }

        //其他
        m_accessor.DevilBoxLabel.text = string.Format("x{0}", devilRound);
        devilRound += 1;

        tween = m_accessor.DevilBoxLabel.GetComponent<TweenScale>();
        if (tween != null)
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }

        // Cleared on the first call; DestroyMenuProc sets it back to true.
        if (FirstTimeEnterDevilSquare)
        {
            FirstTimeEnterDevilSquare = !FirstTimeEnterDevilSquare;
        }
    }

    private void SetDevilSquareChallengeTime(int time)
    {
        // Negative bonuses are ignored. Each bonus clones the template label, which drifts up 70
        // units while fading over 2 s.
        if (time < 0)
            return;

        GameObject go = GameObject.Instantiate(m_accessor.DevilAddTimeTemplate.gameObject) as GameObject;
        if (go != null)
        {
            go.SetActive(true);
            UILabel lbl = go.GetComponent<UILabel>();
            if (lbl != null)
            {
                lbl.text = string.Format(GUIHelper.ParseStringTable(1050541), time.ToString());
            }
            go.transform.parent = m_accessor.DevilAddTimeParent.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localPosition = Vector3.zero;

            TweenAlpha.Begin(go, 2, 0);
            TweenPosition.Begin(go, 2, new Vector3(0, 70, 0));
        }
    }

    private bool FirstTimeEnterDevilSquare = true;
    private int m_CurLevelTimersecnd;

    private void MainUI_OnLevelTimerUpdate()
    {
        // Whole seconds remaining, truncated. The body runs only when that number changes, so the
        // pulse below triggers once per second.
        int newSeconds = (int)m_CurLevelTimerCD.CountTimeSpan.TotalSeconds;
        //只刷新一秒
        if (m_CurLevelTimersecnd == newSeconds)
            return;
        m_CurLevelTimersecnd = newSeconds;

        // Below 10 seconds the label turns red and pulses with a sound every second; otherwise it
        // stays green.
        if (newSeconds < 10)
        {
            m_accessor.DevilSquareTimeLabel.color = UnityEngine.Color.red;
            StartCoroutine(DevilTimerdaojishi());
        }
        else
        {
            m_accessor.DevilSquareTimeLabel.color = UnityEngine.Color.green;
        }
    }
    private IEnumerator DevilTimerdaojishi()
    {
        GameObject go = m_accessor.DevilSquareTimeLabel.gameObject;
        // Pulses the devil-square countdown label to 1.3× for 0.18 s and plays the countdown
        // sound.
        TweenScale.Begin(go, 0.15f, new Vector3(1.3f, 1.3f, 1.3f));
        GUISFXHelper.PlaySFX("emoguangchang_daojishi");
        yield return new WaitForSeconds(0.18f);
        TweenScale.Begin(go, 0.1f, Vector3.one);
    }

    private void ShowGoldenGuardMonsterName(Monster monster)
    {
        // Only runs when the monster name block is visible, which SetCityOrBattle enables for
        // golden-castle guarders.
        if (m_accessor.m_MonsterHeroNameL.transform.parent.gameObject.activeSelf)
        {
            m_accessor.m_MonsterHeroNameL.text = monster.MonsterCfg.Name;
            // The guarder's HP bar starts from the monster's initial HP values through RefreshHp.
            RefreshHp(monster.InitCurrHP, monster.InitMaxHP);
            if (GameInfo.Instance().LevelType == ELevelType.GoldenCastle && GameInfo.Instance().IsGoldenGuarder)
            {
                string atlas = GUIHelper.GetMonsterHeadIconName(monster.MonsterCfg.ID);
                if (!string.IsNullOrEmpty(atlas))
                {
                    m_accessor.m_heroIconSprite.spriteName = atlas;
                    m_accessor.m_heroIconSprite.MakePixelPerfect();
                }
            }
        }
    }

    /// <summary>
    /// Manor fight rows for both teams, matched by UIVisitor.roleId against player ids.
    /// </summary>
    private List<UIVisitor> m_playerManorList = new List<UIVisitor>();
    private UnionManorHUD m_unionManorHUD;

    /// <summary>
    /// The manor HUD is loaded under the centre root at (180, -55) on first access, so every
    /// handler below creates it if needed.
    /// </summary>
    private UnionManorHUD mUnionManorHUD
    {
        get
        {
            if (m_unionManorHUD == null)
            {
                GameObject go = GUIHelper.LoadMenuComponent("UnionManorHUD", m_accessor.m_centerRoot, gameObject);
                if (go != null)
                {
                    go.transform.localPosition = new Vector3(180, -55, 0);
                    m_unionManorHUD = go.GetComponent<UnionManorHUD>();
                }
            }

            return m_unionManorHUD;
        }
    }

    private void InitManorFightHUD(uint leftTime, PlayerInfo[] myTeams, PlayerInfo[] oppTeams)
    {
        // Starts the match countdown, removes every row from an earlier init, then builds left
        // rows for the player's team and right rows for the opponents.
        TimeCoolDown tcd = TimeCoolDown.Begin(mUnionManorHUD.m_timecounter, leftTime);
        tcd.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;

        if (m_playerManorList.Count > 0)
        {
            for (int i = 0, imax = m_playerManorList.Count; i < imax; ++i)
            {
                if (m_playerManorList[i] == null)
                    continue;
                GameObject.Destroy(m_playerManorList[i].gameObject);
            }
        }
        m_playerManorList.Clear();

        if (myTeams.Length > 0)
        {
            CreateManorPlayers(mUnionManorHUD.m_leftIconEX, myTeams);
        }

        if (oppTeams.Length > 0)
        {
            CreateManorPlayers(mUnionManorHUD.m_rightIconEX, oppTeams);
        }
    }

    private void CreateManorPlayers(UITableEX ex, PlayerInfo[] players)
    {
        for (int i = 0, imax = players.Length; i < imax; ++i)
        {
            // Each row comes from the table's Add; rows without a UIVisitor are not tracked, and
            // SetManorPalyerInfo skips them.
            Transform tran = ex.Add(string.Empty, true, false);
            tran.localRotation = Quaternion.identity;
            UIVisitor visitor = tran.GetComponent<UIVisitor>();

            if (visitor != null)
            {
                m_playerManorList.Add(visitor);
            }
            SetManorPalyerInfo(visitor, players[i]);
        }
    }

    private void AddManorPlayerHUD(bool myTeam, PlayerInfo player)
    {
        if (player == null)
        {
            return;
        }

        // A player already present by id is not added twice.
        UIVisitor visitor = m_playerManorList.Find(x => { return x.roleId == player.ID; });
        if (visitor != null)
        {
            return;
        }

        UITableEX ex = myTeam ? mUnionManorHUD.m_leftIconEX : mUnionManorHUD.m_rightIconEX;
        Transform tran = ex.Add(string.Empty, true, false);
        tran.localRotation = Quaternion.identity;
        UIVisitor mVisitor = tran.GetComponent<UIVisitor>();

        if (mVisitor != null)
        {
            m_playerManorList.Add(mVisitor);
        }
        SetManorPalyerInfo(mVisitor, player);
    }

    private void DeleteManorPlayerHUD(uint playerID, Transform roleTransform)
    {
        // Unknown ids are ignored; roleTransform is not used here.
        UIVisitor visitor = m_playerManorList.Find(x => { return x.roleId == playerID; });
        if (visitor != null)
        {
            GameObject.Destroy(visitor.gameObject);
            m_playerManorList.Remove(visitor);
        }
    }

    private void SetManorPalyerInfo(UIVisitor visitor, PlayerInfo info)
    {
        if (visitor == null)
        {
            return;
        }
        // labels[0] is the level, labels[1] the respawn countdown and labels[2] the job name;
        // sprites[0] is the job icon and sprites[1] holds the HP slider.
        visitor.roleId = info.ID;
        visitor.labels[0].text = "Lv " + info.Level.ToString();
        visitor.labels[2].text = GUIHelper.GetJobStr((E_JOB_TYPE)info.JobType);
        visitor.sprites[0].spriteName = GUIHelper.GetSquareIconName((E_JOB_TYPE)info.JobType);
    }

    private void RefreshScore(int myScore, int oppScore)
    {
        mUnionManorHUD.m_myScore.text = myScore.ToString();
        mUnionManorHUD.m_oppScore.text = oppScore.ToString();
    }

    private void SetManorPlayerDead(uint targetID, uint rebornLeftTime)
    {
        UIVisitor visitor = m_playerManorList.Find(x => { return x.roleId == targetID; });
        if (visitor != null)
        {
            // A dead player's row greys out except the countdown label, which counts down respawn
            // and restores the row at zero.
            GUIHelper.SetButtonActive(false, visitor.sprites, new UILabel[] { visitor.labels[0] }, null);

            TimeCoolDown tcd = TimeCoolDown.Begin(visitor.labels[1], rebornLeftTime);
            tcd.mTimeType = TimeCoolDown.TimeType.FormatCountDown;
            tcd.OnFinish = () =>
            {
                GUIHelper.SetButtonActive(true, visitor.sprites, new UILabel[] { visitor.labels[0] }, null);
                visitor.labels[1].text = string.Empty;
            };
        }
    }

    private void RefreshManorPlayerBloodSlider(uint targetID, int maxHp, int curHp)
    {
        UIVisitor visitor = m_playerManorList.Find(x => { return x.roleId == targetID; });
        if (visitor != null)
        {
            // Fraction 300 of 1200 gives 0.25. The multiplication by 1.0f forces float division.
            visitor.sprites[1].GetComponent<UISlider>().value = curHp * 1.0f / maxHp;
        }
    }

    private Transform m_addHpHintCom;

    /// <summary>
    /// The hint component is loaded under the HP button at (-94, 0) on first use.
    /// </summary>
    private Transform AddHpHintCom
    {
        get
        {
            if (m_addHpHintCom == null)
            {
                GameObject go = GUIHelper.LoadMenuComponent("AddHPHint", m_accessor.m_hpVisitor.mTrans, gameObject);
                if (go != null)
                {
                    m_addHpHintCom = go.transform;
                    m_addHpHintCom.localPosition = new Vector3(-94, 0, 0);
                }
            }
            return m_addHpHintCom;
        }
    }

    private bool showAddHpHint = false;

    public void ActiveAddHpHint(bool active)
    {
        // While the exit arrow exists a shown hint is hidden, and new requests are ignored until
        // the arrow is gone.
        if (m_exitArrow && showAddHpHint)
        {
            if (m_addHpHintCom != null)
            {
                GUIHelper.ShowActive(m_addHpHintCom, false);
            }
            showAddHpHint = false;
            return;
        }

        // Only a change of state is applied, so repeated calls with the same value do nothing.
        if (showAddHpHint != active && m_exitArrow == null)
        {
            showAddHpHint = active;
            if (active)
            {
                GUIHelper.ShowActive(AddHpHintCom, true);
            }
            else if (m_addHpHintCom != null)
            {
                GUIHelper.ShowActive(m_addHpHintCom, false);
            }
        }
    }

    private bool showOrHidePlayer = false;

    /// <summary>
    /// Outside boss fights the request is ignored. In a boss fight the sprite and local state are
    /// set directly from the argument.
    /// </summary>
    private void SetShowOrHidePlayers(bool show)
    {
        if (type == E_MainUIType.Boss)
        {
            m_accessor.m_showOrHidePlayers.spriteName = show ? "showPlayers" : "hidePlayers";
            showOrHidePlayer = show;
        }
    }

    private void ShowOrHidePlayersOnClick()
    {
        if (type == E_MainUIType.Boss)
        {
            // Flips the local state and asks the handler to apply it; SetShowOrHidePlayers later
            // confirms it with the sprite.
            showOrHidePlayer = !showOrHidePlayer;
            GUIGlobalEventHandler.Instance().ShowOrHidePlayersInBossFight(showOrHidePlayer);
        }
    }

    private void SetSkillPageInfo()
    {
        // Page 0 shows "I"; any other page shows "II".
        m_accessor.m_lblSkillPage.text = string.Format("{0}{1}", GUIHelper.ParseStringTable(1005007), SkillManager.Instance().SkillPage == 0 ? "I" : "II");
    }



    /// <summary>
    /// Panel accessor shared by crystal land and sacred ruins; null in other modes, which every
    /// handler using it checks.
    /// </summary>
    private CrystalLandInBattleAccessor _crystalLandAccessor;
    /// <summary>
    /// Line list from SetCrystalLandInfo, kept so CrystalLandLineCallback can map a chosen name
    /// back to a line id.
    /// </summary>
    private List<stLine> _cacheCystalLandLines;

    private void InitCrystalLand()
    {
        if (_crystalLandAccessor == null)
        {
            return;
        }

        SetCrystalLandMode(ECrystalGatherMode.ECGM_UNION);
        GUIHelper.HideTransform(_crystalLandAccessor.ModeRoot.transform);
    }

    /// <summary>
    /// Dropdown items are the line names in list order, with the default line preselected by name.
    /// </summary>
    private void SetCrystalLandInfo(List<stLine> info, stLine defaultSelect)
    {
        if (_crystalLandAccessor == null)
        {
            return;
        }

        _cacheCystalLandLines = info;
        List<string> items = new List<string>();
        for (int i = 0; i < info.Count; i++)
        {
            items.Add(info[i].m_strName.ToString());
        }

        _crystalLandAccessor.linesList.items = items;
        _crystalLandAccessor.linesList.value = defaultSelect.m_strName.ToString();
    }

    private void SetCrystalLandCollectTimes(int times)
    {
        if (_crystalLandAccessor == null)
        {
            return;
        }

        _crystalLandAccessor.timesLabel.text = GUIHelper.ParseStringTable(1050542) + times.ToString();
    }

    /// <summary>
    /// Treats a local position of zero as shown: clicking then hides the mode picker, and any other
    /// position shows it.
    /// </summary>
    private void SwitchCrystalModeOnClick()
    {
        if (_crystalLandAccessor.ModeRoot.transform.localPosition == Vector3.zero)
        {
            GUIHelper.HideTransform(_crystalLandAccessor.ModeRoot.transform);
        }
        else
        {
            GUIHelper.ShowTransform(_crystalLandAccessor.ModeRoot.transform);
        }
    }

    /// <summary>
    /// Each mode button updates the local display, reports the mode and closes the picker.
    /// </summary>
    private void PeaceModeOnClick()
    {
        SetCrystalLandMode(ECrystalGatherMode.ECGM_PEACE);
        GUIGlobalEventHandler.Instance().SetCrystalLandInBattleChangeMode(ECrystalGatherMode.ECGM_PEACE);
        GUIHelper.HideTransform(_crystalLandAccessor.ModeRoot.transform);
    }

    private void TeamModeOnClick()
    {
        SetCrystalLandMode(ECrystalGatherMode.ECGM_UNION);
        GUIGlobalEventHandler.Instance().SetCrystalLandInBattleChangeMode(ECrystalGatherMode.ECGM_UNION);
        GUIHelper.HideTransform(_crystalLandAccessor.ModeRoot.transform);
    }

    private void KillModeOnClick()
    {
        SetCrystalLandMode(ECrystalGatherMode.ECGM_ANY);
        GUIGlobalEventHandler.Instance().SetCrystalLandInBattleChangeMode(ECrystalGatherMode.ECGM_ANY);
        GUIHelper.HideTransform(_crystalLandAccessor.ModeRoot.transform);
    }

    private void SetCrystalLandMode(ECrystalGatherMode mode)
    {
        if (_crystalLandAccessor == null)
        {
            return;
        }

        // Clear color
        _crystalLandAccessor.PeaceDesLabel.color = Color.white;
        _crystalLandAccessor.TeamDesLabel.color = Color.white;
        _crystalLandAccessor.KillDesLabel.color = Color.white;

        if (mode == ECrystalGatherMode.ECGM_PEACE)
        {
            _crystalLandAccessor.currentModeLabel.text = GUIHelper.ParseStringTable(1050543);
            _crystalLandAccessor.PeaceDesLabel.color = Color.yellow;
            _crystalLandAccessor.currentModeSprite.spriteName = "heping";
        }
        else if (mode == ECrystalGatherMode.ECGM_UNION)
        {
            _crystalLandAccessor.currentModeLabel.text = GUIHelper.ParseStringTable(1050544);
            _crystalLandAccessor.TeamDesLabel.color = Color.yellow;
            _crystalLandAccessor.currentModeSprite.spriteName = "qishituan";
        }
        else if (mode == ECrystalGatherMode.ECGM_ANY)
        {
            _crystalLandAccessor.currentModeLabel.text = GUIHelper.ParseStringTable(1050545);
            _crystalLandAccessor.KillDesLabel.color = Color.yellow;
            _crystalLandAccessor.currentModeSprite.spriteName = "shalu";
        }
    }

    private void CrystalLandLineCallback(string content)
    {
        if (string.IsNullOrEmpty(content) || _cacheCystalLandLines == null)
        {
            return;
        }

        // The line is found by exact name match; empty content or a missing cache does nothing.
        stLine line = _cacheCystalLandLines.Find(x => x.m_strName == content);
        GUIGlobalEventHandler.Instance().SetCrystalLandEnterGame(line.m_iID);
    }

    private void ShowCollectInCrystalLand(Transform tsf)
    {
        if (tsf == null)
        {
            return;
        }

        // Followers are reused: a target already tracked returns at once, the first free follower
        // (null target) is retargeted, and a new follower is created only when none is free.
        if (_cacheFollow == null)
        {
            _cacheFollow = new List<CrystalLandCollect>();
        }

        for (int i = 0; i < _cacheFollow.Count; i++)
        {
            if (_cacheFollow[i].target == tsf)
            {
                return;
            }
            if (_cacheFollow[i].target == null)
            {
                _cacheFollow[i].target = tsf;
                _cacheFollow[i].ShowTarget();
                _cacheFollow[i].callback = StartCollectCrystal;
                return;
            }
        }

        CreateCrystalChild(tsf);
    }

    private void CreateCrystalChild(Transform tsf)
    {
        if (tsf == null)
        {
            return;
        }
        if (_crystalLandAccessor == null)
        {
            return;
        }

        // New followers are cloned from the template under FollowRoot and added to the cache only
        // when they carry CrystalLandCollect.
        GameObject go = NGUITools.AddChild(_crystalLandAccessor.FollowRoot, _crystalLandAccessor.FollowTemplate);
        if (go != null)
        {
            CrystalLandCollect temp = go.GetComponent<CrystalLandCollect>();
            if (temp != null)
            {
                _cacheFollow.Add(temp);

                temp.target = tsf;
                temp.ShowTarget();
                temp.callback = StartCollectCrystal;
            }
        }
    }

    private void HideCollectInCrystalLand(Transform tsf)
    {
        if (tsf == null)
        {
            return;
        }

        if (_cacheFollow == null)
        {
            return;
        }

        // Hides every follower showing this target; the follower keeps its target, so it is not
        // freed for reuse.
        for (int i = 0; i < _cacheFollow.Count; i++)
        {
            if (_cacheFollow[i] != null && _cacheFollow[i].target == tsf)
            {
                _cacheFollow[i].HideTarget();
            }
        }
    }

    private void StartCollectCrystal(Transform tsf)
    {
        if (tsf == null)
        {
            return;
        }
        GUIGlobalEventHandler.Instance().StartCollectCrystalLandInBattle(tsf);
    }


    /// <summary>
    /// Follower widgets for collectable crystals, each bound to a scene transform; null until the
    /// first ShowCollectInCrystalLand.
    /// </summary>
    private List<CrystalLandCollect> _cacheFollow;

    private void ClearCrystalLandData()
    {
        _cacheFollow = null;
    }

    private void SetCrystalLandInBattleCount(Transform tsf,int count)
    {
        if (_cacheFollow == null)
        {
            return;
        }
        // Only the first follower tracking the target gets the count.
        for (int i = 0; i < _cacheFollow.Count; i++)
        {
            if (_cacheFollow[i].target == tsf)
            {
                _cacheFollow[i].CountTarget(tsf, count);
                break;
            }
        }
    }


    private void SetSacredRuinsShowScore(uint blueScore, uint redScore)
    {
        if (_crystalLandAccessor != null)
        {
            _crystalLandAccessor.RedScore.text = redScore.ToString();
            _crystalLandAccessor.BlueScore.text = blueScore.ToString();
        }
    }

    private void MainUI_OnShowSacredRuinsLeftTime(uint seconds)
    {
        if (_crystalLandAccessor != null)
        {
            // Sacred ruins time replaces the shared level timer, so pause requests now reach this
            // countdown.
            m_CurLevelTimerCD = TimeCoolDown.Begin(_crystalLandAccessor.TimeCount, seconds);
            m_CurLevelTimerCD.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;
        }
    }
    /// <summary>
    /// Countdown used by tip 5, stopped whenever a new tip arrives so the label is not overwritten
    /// by an old timer.
    /// </summary>
    private TimeCoolDown tcd;

    private void MainUI_OnSacredRuinsLeftTips(byte showId)
    {
        // Tips always read sacred-level config 0. The panel is shown with a flash effect, and
        // showId 1 to 5 picks the text and icon; other ids keep the previous text.
        SacredLevelConfig _slConfig = SacredLevelConfigManager.Instance().GetSacredLevelConfig(0);
        UIVisitor _visitor = m_accessor.m_sacredRuinsInfoPanel.GetComponent<UIVisitor>();
        if (_slConfig != null && _visitor != null)
        {
            if (tcd != null)
            {
                TimeCoolDown.StopTimeCoolDown(tcd);
            }

            GUIHelper.ShowActive(m_accessor.m_sacredRuinsInfoPanel.transform, true);
            GUIHelper.PlayVFXByName("ui_flash_21", _visitor.labels[0].transform, new Vector3(90, 90, 1), new Vector3(0, 0, 0), 1.5f);

            switch (showId)
            {
                case 1:
                    {
                        _visitor.labels[0].text = _slConfig.describe1;
                        _visitor.sprites[0].spriteName = "halidom";
                    }
                    break;

                case 2:
                    {
                        _visitor.labels[0].text = _slConfig.describe2;
                        _visitor.sprites[0].spriteName = "halidom";
                    }
                    break;

                case 3:
                    {
                        _visitor.labels[0].text = _slConfig.describe3;
                        _visitor.sprites[0].spriteName = "taizi";
                    }
                    break;

                case 4:
                    {
                        _visitor.labels[0].text = _slConfig.describe4;
                        _visitor.sprites[0].spriteName = "qiangduo";
                    }
                    break;

                case 5:
                    {
                        if (string.IsNullOrEmpty(_slConfig.describe5))  return;
                        string _formatString = _slConfig.describe5;

                        // Splits on the characters '{', '0' and '}', not on the token. "Refresh in
                        // {0}s" gives "Refresh in ", "", "" and "s", so part 0 becomes the prefix
                        // and part 3 the suffix around the countdown.
                        string[] _parts = _formatString.Split("{0}".ToCharArray());
                        tcd = TimeCoolDown.Begin(_visitor.labels[0], (uint)_slConfig.refreshtime);
                        tcd.mTimeType = TimeCoolDown.TimeType.FormatCountDown;
                        if (_parts.Length >= 4)
                        {
                            tcd.coolTimePrefix = _parts[0];
                            tcd.postfix = _parts[3];
                        }

                        _visitor.sprites[0].spriteName = "halidom";
                    }
                    break;
            }
        }
    }

    private void MainUI_OnSacredRuinsKillCount(int count)
    {
        if (_crystalLandAccessor != null)
        {
            _crystalLandAccessor.KillCount.text = count.ToString();
        }
    }

    /// <summary>
    /// Map markers keyed by unit id; added, moved and removed by the three sacred-ruins mini map
    /// handlers.
    /// </summary>
    private Dictionary<ulong, GameObject> m_points = new Dictionary<ulong, GameObject>();

    private void MainUI_OnDeleteSacredRuinsMinMapPoint(ulong ID)
    {
        if (this.m_points.ContainsKey(ID))
        {
            GameObject _point = this.m_points[ID];
            UnityEngine.Object.Destroy(_point.gameObject);
            this.m_points.Remove(ID);
        }
    }

    private void MainUI_OnAddSacredRuinsMinMapPoint(ulong ID, MainBattleUI.E_MinMapPointType type, float x, float y)
    {
        // Each id gets one marker; repeat adds are ignored.
        if (this.m_points.ContainsKey(ID)) return;

        GameObject go = (GameObject)GameObject.Instantiate(this.m_accessor.m_pointTemplate.gameObject);
        GUIHelper.ShowActive(go.transform, true);

        if (go == null)
        {
            return;
        }

        UISprite _sprite = go.GetComponentInChildren<UISprite>();
        go.transform.parent = this.m_accessor.m_minMapContainer.transform;
        go.transform.localScale = UnityEngine.Vector3.one;
        go.transform.localRotation = UnityEngine.Quaternion.identity;
        // Converted from world coordinates through ExchangeCoordinates, which needs initMiniMap to
        // have run.
        go.transform.localPosition = this.ExchangeCoordinates(x, y);

        if (_sprite != null)
        {
            // Each marker type picks a sprite. Halidom also sits at (4, 4), draws above others at
            // depth 100 and gets a flash effect.
            if (type == MainBattleUI.E_MinMapPointType.Self)
            {
                _sprite.spriteName = "ziji";
                _sprite.transform.localPosition = new Vector3(0, 0, 0);
            }
            else if (type == MainBattleUI.E_MinMapPointType.Halidom)
            {
                _sprite.spriteName = "huangqi";
                _sprite.transform.localPosition = new Vector3(4, 4, 0);
                _sprite.depth = 100;
                GUIHelper.PlayVFXByName("ui_buttom_flash_07", _sprite.transform, new Vector3(90, 90, 1), new Vector3(0, 0, 0), 2f);
            }
            else if (type == MainBattleUI.E_MinMapPointType.Friend)
            {
                _sprite.spriteName = "lvdian";
                _sprite.transform.localPosition = new Vector3(0, 0, 0);
            }
            else if (type == MainBattleUI.E_MinMapPointType.Enmy)
            {
                _sprite.spriteName = "hongdian";
                _sprite.transform.localPosition = new Vector3(0, 0, 0);
            }
            else if (type == MainBattleUI.E_MinMapPointType.BluePlaceItem)
            {
                _sprite.spriteName = "lanjudian";
                _sprite.transform.localPosition = new Vector3(0, 0, 0);
            }
            else if (type == MainBattleUI.E_MinMapPointType.RedPlaceItem)
            {
                _sprite.spriteName = "hongjudian";
                _sprite.transform.localPosition = new Vector3(0, 0, 0);
            }

            _sprite.MakePixelPerfect();
            // The marker is registered only when it has a sprite; without one it stays in the
            // scene untracked.
            this.m_points.Add(ID, go);
        }
    }
    /// <summary>
    /// Mini map size in UI units (200 × 200) and its half, used to centre converted points on the
    /// map origin.
    /// </summary>
    private Vector2 minMapSize = new Vector2(m_mapWidth, m_mapheight);
    private Vector2 minMapHalfSize = new Vector2(m_mapWidth * 0.5f, m_mapheight * 0.5f);

    private Vector3 ExchangeCoordinates(float x, float y)
    {
        x *= 100f;  // 因为MapPointWhs是一比一比例缩放 导致坐标差人100倍
        y *= 100f;
        // With corners from x 0 to 100 and a point at x 0.5 (50 after scaling), the ratio is 0.5,
        // giving |0.5·200| − 100 = 0, the map centre. The vertical axis maps the same way using
        // the z of the top-left and bottom-left corners.
        float worldWidth = worldTopRightPos.x - worldTopLeftPos.x;
        float worldOffect = x - worldTopLeftPos.x;
        float worldRatio = (worldOffect / worldWidth);
        float rx = Mathf.Abs(worldRatio * minMapSize.x) - minMapHalfSize.x;

        float worldHigh = worldBottomLeftPos.z - worldTopLeftPos.z;
        float worldOffectHigh = y - worldBottomLeftPos.z;
        float worldRatioHigh = (worldOffectHigh / worldHigh);
        float ry = Mathf.Abs(worldRatioHigh * minMapSize.y) - minMapHalfSize.y;
        return new Vector3(rx, ry, 0f);
    }

    /// <summary>
    /// World corners of the playable area, loaded from sacred-level config 0. Only top-left,
    /// top-right and bottom-left are read by ExchangeCoordinates.
    /// </summary>
    private Vector3 worldTopLeftPos;
    private Vector3 worldTopRightPos;
    private Vector3 worldBottomLeftPos;
    private Vector3 worldBottomRightPos;

    private void MainUI_OnSacredRuinsMinMapUpdate(ulong ID, float x, float y, Quaternion rot)
    {
        if (m_points.ContainsKey(ID))
        {
            GameObject _point = m_points[ID];
            if (_point != null)
            {
                _point.transform.localPosition = this.ExchangeCoordinates(x, y);

                float angel;
                Vector3 axis;
                // A marker rotates about the screen axis by the unit's yaw. An angle about a
                // downward axis is mirrored, so 90° about −Y becomes 270°.
                rot.ToAngleAxis(out angel, out axis);
                if (axis.y < 0)
                    angel = 360 - angel;
                _point.transform.localRotation = Quaternion.AngleAxis(angel, Vector3.back);
            }
            else
            {
                // An entry whose GameObject was destroyed elsewhere is dropped instead of updated.
                m_points.Remove(ID);
            }
        }
    }

    private void initMiniMap()
    {
        // With no config the corners stay zero, so ExchangeCoordinates divides by zero widths.
        SacredLevelConfig _slConfig = SacredLevelConfigManager.Instance().GetSacredLevelConfig(0);
        if (_slConfig != null)
        {
            worldTopLeftPos = _slConfig.minimap1;
            worldTopRightPos = _slConfig.minimap2;
            worldBottomLeftPos = _slConfig.minimap3;
            worldBottomRightPos = _slConfig.minimap4;
        }
    }

    private void ActivityMiniMapButtonOnClick()
    {
        // Toggles the map container; the arrow points to 270° when collapsed and 90° when
        // expanded.
        if (m_accessor.m_minMapContainer.activeSelf)
        {
            GUIHelper.ShowActive(m_accessor.m_minMapContainer.transform, false);
            m_accessor.m_activityMiniMapBtnArrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));
        }
        else
        {
            GUIHelper.ShowActive(m_accessor.m_minMapContainer.transform, true);
            m_accessor.m_activityMiniMapBtnArrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
        }
    }
}
