/*
 * Runs the in-battle heads-up display. InitMenuProc subscribes handlers to global GUI events,
 * DestroyMenuProc removes them, and each handler updates widgets reached through the
 * BattleHUIAccessor. HP bars over actors are HUDElement clones keyed by the actor's Transform in
 * m_hpViewsDic. Enemy and friend bars have separate free lists, and the local player has one
 * dedicated clone. Drop hints, chat bubbles, buff countdowns, cast bars and damage-warning markers
 * are cloned from prototypes and tracked in their own dictionaries or lists. Mode panels (world
 * boss, golden castle, blood castle, escort, tower waves) are animated by coroutines timed in
 * multiples of GUIHelper.SPF, and extra-skill tips play one at a time with later skill IDs queued.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Other code reaches the running instance through ComponentSingleton&lt;BattleHUDUI&gt;.Ins, as
/// CastQuarztElement does to clone its cast bar and to check that the HUD is shown and active.
/// </summary>
public class BattleHUDUI : UILogicBase<BattleHUDUI>
{
    /// <summary>
    /// Stored in HUDElement.m_HUDType and drives visibility. In AddBattleHUD only Pet and Player
    /// frames get their slider enabled outside the golden castle and escort special cases. In
    /// RefreshHpSlider, Boss and AutoPVPOtherPlayer bars are made visible but never receive a
    /// slider value.
    /// </summary>
    [System.Serializable]
    public enum E_HUDFrame_Type
    {
        Moster,
        Elite,
        Boss,
        NPC,
        Player,
        Pet,
        OtherPlayer,    //玩家其他PVP
        AutoPVPOtherPlayer,    //自动挂机时的玩家,只显示血条
        EscortDartCar,
    }


    /// <summary>
    /// GetColor gives Enemy, Friend and Neutrality their own tints and every other value white. On
    /// removal only Enemy and Friend bars go back to a free list.
    /// </summary>
    [System.Serializable]
    public enum E_HUDColor_Type
    {
        Enemy,
        Friend,
        Neutrality,
        EnemyPet,
        Red,
        Blue,
        ERed,
        EGreen,
        Green,
    }

    [SerializeField]
    public enum E_BOSSType
    {
        NormalBoss,

        /// <summary>
        /// 联盟召唤BOSS,
        /// </summary>
        UnionBoss,

        WorldBoss,                      //世界BOSS
    }

    /// <summary>
    /// GetHPSpeed maps Slow to 3 and Quick to 1.5 for the warning effect duration. GetHPSize maps
    /// them to relative sizes 0.8 and 0.7.
    /// </summary>
    public enum E_HPWarningSpeed
    {
        Slow = 0,
        Quick,
    }

    public BattleHUIAccessor m_accessor;
    public E_BOSSType m_bossType = E_BOSSType.NormalBoss;
    /// <summary>
    /// Number of pooled font-hint entries created up front for enemy bars. BossHUDPopAnim also uses
    /// it as the pop count when the boss percent is between 0.15 and 0.75.
    /// </summary>
    private const int PRE_CREATE_FONT_HINT_ENEMY = 15;
    /// <summary>
    /// Number of pooled font-hint entries created up front for the local player's bar.
    /// BossHUDPopAnim also uses it as the player-count threshold and as the pop count at high boss
    /// percent.
    /// </summary>
    private const int PRE_CREATE_FONT_HINT_LOACL = 10;

    /// <summary>
    /// Enemy HP bars cloned during PreCreateObject so the first few AddBattleHUD calls take a
    /// pooled bar instead of instantiating one.
    /// </summary>
    private const int PRE_CREATE_HPVIEW = 6;

    /// <summary>
    /// Holds one entry per tracked actor Transform. AddBattleHUD reconfigures an existing entry
    /// rather than adding a second, and RemoveHUDElement deletes it.
    /// </summary>
    private Dictionary<Transform, HUDElement> m_hpViewsDic = new Dictionary<Transform, HUDElement>();

    /// <summary>
    /// Free enemy bars parented under m_parent. GetHPElement takes from the front and
    /// RemoveHUDElement appends to the end.
    /// </summary>
    private List<HUDElement> m_hpUnUsedElement = new List<HUDElement>();

    /// <summary>
    /// Free friend bars, which were cloned under m_PlayerHpRoot rather than m_parent.
    /// </summary>
    private List<HUDElement> m_hpFriendUnUsedElement = new List<HUDElement>();

    /// <summary>
    /// One widget per AddTimeCountDown call. RemoveHUDElement destroys the first widget whose
    /// _target matches the removed actor.
    /// </summary>
    private List<TimeCountDownElement> m_timeCountDownList = new List<TimeCountDownElement>();

    private Camera m_uiCamera;

    private Transform m_parent;

    /// <summary>
    /// Set by ShowAllHUD. While true, RefreshHpSlider and ShowHint return early so incoming damage
    /// does not re-show hidden bars.
    /// </summary>
    private bool m_allHide;

    /// <summary>
    /// The local player's bar, cloned from m_PlayerProtorype on first use and reused afterwards. It
    /// never enters a free list.
    /// </summary>
    private Transform m_playerHudElment;


    /// <summary>
    /// Drop hints keyed by drop ID. A second AddDropHint for the same ID only logs a warning.
    /// </summary>
    private Dictionary<ulong, DropHintElement> m_dropDic = new Dictionary<ulong, DropHintElement>();

    /// <summary>
    /// Chat bubbles keyed by actor ID. GetChatBubbe reuses a bubble per ID, so a new line of dialog
    /// overwrites the old one.
    /// </summary>
    private Dictionary<uint, DropHintElement> m_ChatBubbeDic = new Dictionary<uint, DropHintElement>();

    /// <summary>
    /// Skill IDs that arrived while a tip animation was running. PlayNextTips dequeues one each
    /// time an animation finishes.
    /// </summary>
    private Queue<int> m_SkillQueue = new Queue<int>();


    /// <summary>
    /// Costs captured by HandleRefreshBuffWorldBoss, later compared with the player's gold and
    /// crystal in HandleSetBuffBuyBtnEnable.
    /// </summary>
    private int m_BuyBuffGoldCost = 0;
    private int m_BuyBuffCrystalCost = 0;

    /// <summary>
    /// 额外伤害提示动画特性参数。
    /// </summary>

    float m_ExtraSkillStopTime = 0.8f;   // 相邻技能之间的间隔时间。
    float m_ExtraSkillDurTime = 0.15f;  // 每个技能提示图放大的时间。
    float m_ExtraSkillLeaveDurTime = 0.2f; // 技能提示图消失时间。
    float m_ExtraSkillComoboTextHideTime = 0f; // 显示“x 额外连击伤害”提示时间。
    /// <summary>
    /// Duration of the short snap from the overshoot position to the resting position, run by
    /// PlayNextPositionTween when the entry tween ends.
    /// </summary>
    float m_ExtraSkillShakeTime =0.05f;
    float m_ExtraSkillEffectWaitTime =0f;  //播放文字背后炸开的特效等待时间

    /// <summary>
    /// The tip sprite starts at m_TipsSourcePos (x 325) and flies to m_TipsTargetShakePos (x -8),
    /// overshooting the rest point. It snaps back to m_TipsTargetPos (x 7) and finally leaves
    /// toward m_TipsTargetPos2 (x -175).
    /// </summary>
    Vector3 m_TipsTargetPos = new Vector3(7f, -2.7f, 0f);
    Vector3 m_TipsTargetShakePos = new Vector3(-8f, -2.7f, 0f);
    Vector3 m_TipsTargetPos2 = new Vector3(-175f, -2.7f, 0f);
    Vector3 m_TipsSourcePos = new Vector3(325f, -2.7f, 0f);
    public AnimationCurve m_positionCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(0.699f, 0.107f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));


    /// <summary>
    /// True from the first frame of PlayExtraSkillTipsAnim until PlayNextTips clears it. While
    /// true, PlayExtraSkillTips queues new IDs instead of starting another animation.
    /// </summary>
    bool m_ExtraSkillAnimIsPlaying = false;
    /// <summary>
    /// The current tip transform, shared by the running coroutine and the PlayNextPositionTween
    /// callback fired from its tween.
    /// </summary>
    private Transform _item;

    /// <summary>
    /// Loaded from world parameter 319 in InitData, where only a value of 1 enables tips. When
    /// false, PlayExtraSkillTips drops every request.
    /// </summary>
    private bool m_isShowExtraSkillTips = true; 

    /// <summary>
    /// Previous crystal HP. It is -1 until RefreshcrystalAngry first runs, so the first update
    /// shows no damage number.
    /// </summary>
    private int lastCrystalhp = -1;

    #region 排行榜成员

    UnityEngine.Color[] rankColor = { GUIHelper.MakeColor(231, 130, 1), GUIHelper.MakeColor(255, 0, 255), GUIHelper.MakeColor(75, 84, 255), GUIHelper.MakeColor(31, 203, 44), GUIHelper.MakeColor(225, 200, 150) };

    /// <summary>
    /// Maps a role UID to the ranking row currently showing it, so VIP levels arriving later in
    /// BattleHUDUI_OnRoleVipInfoRstDelegate land on the right row.
    /// </summary>
    Dictionary<ulong, UIVisitor> m_rankInfoDic = new Dictionary<ulong, UIVisitor>();

    /// <summary>
    /// VIP levels already received, by role UID. RefreshBattleRank applies a cached level directly
    /// and only requests UIDs missing here.
    /// </summary>
    Dictionary<ulong, uint> m_rankVipLevDic = new Dictionary<ulong, uint>();

    #endregion
    #region 全局动画配置参数

    /// <summary>
    /// Created once, the first time the fury ratio exceeds 0.8. After that it is only shown or
    /// hidden.
    /// </summary>
    private GameObject m_FuryVFX;


    private float startTime;
    private float endTime;
    private bool playing = false;

    #endregion
    /// <summary>
    /// Frame duration captured from GUIHelper.SPF. The wave animations express their timings as
    /// frame counts multiplied by this value.
    /// </summary>
    float spf = GUIHelper.SPF;
    #region 世界BOSS相关引用

    /// <summary>
    /// Filled from the accessor in PlayBossStartCountDown before the countdown coroutines use them.
    /// </summary>
    public UISprite m_spBossCountDown;
    public Transform m_TransBossCountDown;
    public UISprite m_spZDKS;
    public UISprite m_spBossCountLight;
    public UITexture m_texFight;

    /// <summary>
    /// 世界BOSS动画相关
    /// </summary>
    public UISprite bossSp;
    /// <summary>
    /// Filled from the accessor in RefreshCurTower just before BossWaveAnim and BossWaveRedBgAnim
    /// start.
    /// </summary>
    public UISprite bossBgSp;
    public UISprite redBgSp;
    public Transform bossWave;

    #endregion

    #region  playerHpWarnning

    private bool _lowMpEffecting = false;

    #endregion

    #region 飘血字
    /// <summary>
    /// Damage-warning markers created by ShowDS, at most one per target. The list is null until the
    /// first ShowDS and again after ClearDS.
    /// </summary>
    private List<BattleHUDUIHurt> _battleHUDUIHurt;
    /// <summary>
    /// Accumulates frame time in Update. Every 5 seconds ClearCacheHurt purges markers whose target
    /// is gone, and the timer resets.
    /// </summary>
    private float _dsTimeer = 0f;//清除_battleHUDUIHurt空目标
    #endregion

    #region 血色城堡

    /// <summary>
    /// Seconds over which Update eases the displayed blood castle experience toward _tagerExp.
    /// </summary>
    public float ExpStep_duration = 1f;
    /// <summary>
    /// Start of the current easing. Start sets it and BloodupdateAddAcquaredExp resets it whenever
    /// a new target arrives.
    /// </summary>
    private float ExpStep_startTime = 0f;
    /// <summary>
    /// Cached UIVisitor of the blood castle panel, fetched lazily by every method that writes its
    /// labels.
    /// </summary>
    private UIVisitor VloodHUDUIVisitor = null;
    /// <summary>
    /// Total experience shown as the denominator beside the current experience.
    /// </summary>
    private int m_LevelMonstersExpSum = 0;

    //更新进度条
    private bool isUpdateSlider = false;
    private UISlider m_BloodSlider = null;
    /// <summary>
    /// Kept so setBloodLevelTimeCountDownPause can pause or resume the most recently started blood
    /// castle timer.
    /// </summary>
    private TimeCoolDown m_currTimeCoolDown = null;
    /// <summary>
    /// Starts at -1 so the first eased value differs from any target and Update begins easing.
    /// </summary>
    private int _currEXP = -1;
    private int _tagerExp = 0;

    /// <summary>
    /// Each assignment rewrites label 2 as the current value over m_LevelMonstersExpSum. Update
    /// relies on this to refresh the text every easing frame.
    /// </summary>
    public int m_currExp{
        get { return _currEXP; }
        set {
            _currEXP = value; 
            if (null == VloodHUDUIVisitor)
            {
                VloodHUDUIVisitor = m_accessor.m_BloodCastleInfoTip.GetComponent<UIVisitor>();
            }
            VloodHUDUIVisitor.labels[2].text = string.Format(GUIHelper.ParseStringTable(1050305), _currEXP, m_LevelMonstersExpSum);
        }
    }
    #endregion

    #region 水晶战的排行榜
    /// <summary>
    /// One element per target ID that has started a cast. CastQuarzt searches this list by ID.
    /// </summary>
    private List<CastQuarztElement> m_castQuarztElement = new List<CastQuarztElement>();

    ////////////////////
    class CastQuarztElement
    {
        /// <summary>
        /// Each CastQuarztElement owns at most one cast-bar clone that follows its target. The bar
        /// restarts from full on every cast and hides itself when its tween finishes.
        /// </summary>
        public int targetID;
        public Transform mTrans;

        /// <summary>
        /// Tween that drives the slider from 1 to 0 over the cast time. It is replaced by every
        /// SetQuartz or CastQuartz call.
        /// </summary>
        TweenSlider tb = null;
        UISlider m_quartzSlider = null;
        UILabel m_name = null;
        UILabel m_times = null;
        /// <summary>
        /// Cast duration, used to turn the slider value back into remaining seconds for the times
        /// label.
        /// </summary>
        private float m_castTime = 0f;

        public CastQuarztElement()
        {
        }

        /// <summary>
        /// True once a slider clone exists. DisableAllQuarzt uses it to skip elements whose clone
        /// never got created.
        /// </summary>
        public bool HasQuartz()
        {
            if (m_quartzSlider == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// On first use it clones the prototype, but only while the HUD is shown and active. If it
        /// cannot obtain a clone with a UISlider it returns without starting a tween, and later
        /// CastQuartz calls then do nothing. An existing slider is simply re-shown. Either way the
        /// bar then restarts from 1 toward 0 over castTime.
        /// </summary>
        public void SetQuartz(int targetid, string targetName, Transform target, float castTime, Camera gameCamera, Camera uiCamera)
        {
            targetID = targetid;
            mTrans = target;

            m_castTime = castTime;

            if (m_quartzSlider == null && ComponentSingleton<BattleHUDUI>.Ins.IsShowAndActive())   
            {
                Transform clone = ComponentSingleton<BattleHUDUI>.Ins.GetQuartzClone();
                if (clone == null)
                {
                    return;
                }

                // UIFollowTarget keeps the clone positioned over the target by projecting through
                // the game and UI cameras.
                UIFollowTarget uit = clone.GetComponent<UIFollowTarget>();
                if (uit != null)
                {
                    uit.gameCamera = gameCamera;
                    uit.uiCamera = uiCamera;
                    uit.target = target;
                }

                m_quartzSlider = clone.GetComponent<UISlider>();
                if (m_quartzSlider == null)
                {
                    return;
                }

                // The "_Name" and "_Times" children are optional. If either is missing, its label
                // stays null and the writes below skip it.
                Transform name = clone.FindChild("_Name");
                Transform times = clone.FindChild("_Times");

                if (name != null)
                {
                    m_name = name.GetComponent<UILabel>();
                }

                if (times != null)
                {
                    m_times = times.GetComponent<UILabel>();
                }
            }
            else if (m_quartzSlider != null)
            {
                GUIHelper.ShowActive(m_quartzSlider.transform, true);
            }

            if (m_quartzSlider == null)
            {
                return;
            }

            if (m_name != null)
            {
                m_name.text = targetName;
            }

            // The value resets to full before the tween starts so the bar always counts down from
            // 1. DisActiveQuartz is added as a one-shot finish callback.
            m_quartzSlider.value = 1f;
            tb = TweenSlider.Begin(m_quartzSlider.gameObject, castTime, 0f);
            EventDelegate.Add(tb.onFinished, DisActiveQuartz, true);

            RegistOnUpdateEvent();
        }

        private void RegistOnUpdateEvent()
        {
            if (tb != null)
            {
                tb.onUpdateEvent = UpdateNameAndTimes;
            }
        }

        /// <summary>
        /// Remaining time is castTime times the current slider value. For example, a 3-second cast
        /// at slider 0.5 shows "1.5/3.0".
        /// </summary>
        public void UpdateNameAndTimes() 
        {
            if (m_times != null && m_castTime > 0)
            {
                float curTimes = m_castTime * m_quartzSlider.value;
                m_times.text = string.Format("{0}/{1}", curTimes.ToString("#0.0"), m_castTime.ToString("#0.0"));
            }
        }

        /// <summary>
        /// Clears the old tween's finish callbacks and disables it before starting a new one, so
        /// the previous cast cannot hide the bar partway through this one.
        /// </summary>
        public void CastQuartz(float castTime)
        {
            if (m_quartzSlider == null)
            {
                return;
            }

            if (tb != null)
            {
                tb.onFinished.Clear();
                tb.enabled = false;
            }

            GUIHelper.ShowActive(m_quartzSlider.transform, true);
            m_quartzSlider.value = 1f;
            tb = TweenSlider.Begin(m_quartzSlider.gameObject, castTime, 0f);
            EventDelegate.Add(tb.onFinished, DisActiveQuartz, true);

            RegistOnUpdateEvent();
        }

        /// <summary>
        /// Detaches the update callback before hiding so the times label stops changing. The clone
        /// is kept and reused by the next CastQuartz.
        /// </summary>
        public void DisActiveQuartz()
        {
            if (tb != null)
            {
                tb.onUpdateEvent = null;
            }

            if (m_quartzSlider != null)
            {
                GUIHelper.ShowActive(m_quartzSlider.transform, false);
            }
        }

        /// <summary>
        /// Disables the tween first so it stops driving the slider, then hides the bar.
        /// </summary>
        public void StopQuartz() 
        {
            if(tb != null)
            {
                tb.enabled = false;
            }

            DisActiveQuartz();
        }
    }
    #endregion

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuBattleHUD; }
    }

    protected override E_Gamepad_Type gamepadType
    {
        get 
        {
            return E_Gamepad_Type.None;
        }
    }

    protected override bool NeedModal
    {
        get { return false; }
    }

    /// <summary>
    /// The accessor must be fetched before InitData, which reads its fields. Every handler added
    /// here has a matching removal in DestroyMenuProc, and new subscriptions need the same pairing
    /// so the global event objects stop calling a destroyed menu.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<BattleHUIAccessor>();
        }

        InitData();

        GUIGlobalEvent.Instance().OnAddBattleHUD += AddBattleHUD;
        GUIGlobalEvent.Instance().OnDeleteBattleHUD += RemoveHUDElement;
        GUIGlobalEvent.Instance().OnRefreshHUDHPSlider += RefreshHpSlider;
        GUIGlobalEvent.Instance().OnShowBattleHUDHint += ShowHint;
        GUIGlobalEvent.Instance().OnShowAllBattleHUD += ShowAllHUD;
        GUIGlobalEvent.Instance().OnShowAndHideSimpleBattleHUD += ShowSingleHUD;
        GUIGlobalEvent.Instance().OnAddComobo += AddComoboCount;
        GUIGlobalEvent.Instance().OnResetComobo += ResetComobo;
        GUIGlobalEvent.Instance().OnRefreshMiddleHp += RefreshMiddleHP;
        GUIGlobalEvent.Instance().OnHpWarnning += ActiveHPWarnning;

        GUIGlobalEvent.Instance().OnRefreshBattleRank += HandlerRefreshBattleRank;
        GUIGlobalEvent.Instance().onRefreshBattlePlayerRank += HandlerRefreshBattlePlayerRank;
        GUIGlobalEvent.Instance().OnShowQuesWorldBoss += HandleShowQuesWorldBoss;
        GUIGlobalEvent.Instance().OnHideQuesWorldBoss += HandleHideQuesWorldBoss;
        GUIGlobalEvent.Instance().OnRefreshBuffWorldBoss += HandleRefreshBuffWorldBoss;
        GUIGlobalEvent.Instance().OnSetBuffBuyBtnEnable += HandleSetBuffBuyBtnEnable;
        GUIGlobalEvent.Instance().OnRefreshWorldBossCorrectQuestionCount += HandleRefreshWorldBossCurrectQuestionCount;
        GUIGlobalEvent.Instance().OnShowWorldBossTimer += HandlerShowWorldBossTimer;
        GUIGlobalEvent.Instance().OnShowWorldBossCountDown += HandlerShowWorldBossCountDown;
        GUIGlobalEvent.Instance().OnWorldBossHUDPop += HandleWorldBossHUDPop;
        GUIGlobalEvent.Instance().OnWorldBossQuestionResultCallback += HandleWorldBossQuestionResultCallback;
        GUIGlobalEvent.Instance().OnAddDropHint += AddDropHint;
        GUIGlobalEvent.Instance().OnRemoveDropHint += RemoveDropHint;
        GUIGlobalEvent.Instance().OnAddChatBubbe += AddChatBubbe;
        GUIGlobalEvent.Instance().OnRemoveChatBubbe += RemoveChatBubbe;
        GUIGlobalEvent.Instance().OnRefreshCurTowerlayer += RefreshCurTower;

        GUIGlobalEvent.Instance().OnSetPlayerLowMpDelegate += SetPlayerLowMp;
        GUIGlobalEvent.Instance().OnShowVictoryCountDown += ShowVictoryCountDown;

        GUIGlobalEvent.Instance().OnShowBattleRoleDB += ShowDS;

        //添加计时器(Buff)
        GUIGlobalEvent.Instance().OnStartHeadTimeCountDown += AddTimeCountDown;

        GUIGlobalEvent.Instance().OnAddBossBuff += AddBuff;
        GUIGlobalEvent.Instance().OnRemoveBossBuff += RemoveBuff;
        GUIGlobalEvent.Instance().OnRemoveAllBossBuff += RemoveAllBuff;

        GUIGlobalEvent.Instance().OnCloseAllQuartz += DisableAllQuarzt;
        GUIGlobalEvent.Instance().OnCastQuartz += CastQuarzt;
        GUIGlobalEvent.Instance().OnStopCastQuartz += StopCastQuarzt;


        GUIGlobalEvent.Instance().OnMonsterNearInfo += BattleHUDUI_OnMonsterNearInfo;

        GUIGlobalEvent.Instance().OnBloodLevelTimeCountDown += setBloodLevelTimeCountDown;
        GUIGlobalEvent.Instance().OnBloodTimePause += setBloodLevelTimeCountDownPause;  

        GUIGlobalEvent.Instance().OnBloodupdateAddAcquaredExp += BloodupdateAddAcquaredExp;
        GUIGlobalEvent.Instance().OnshowBloodCastleLevelstate += showBloodCastleLevelstate;
        GUIGlobalEvent.Instance().OnBloodyCastleMonsterDie += BloodyCastleMonsterDie;

        GlobalEvent.Instance().OnCliNoticePetRelife += BattleHUDUI_OnActivatedPet;

        GUIGlobalEvent.Instance().OnGlobalCastleDateUpdate += RefreshCastleDate;

        GUIGlobalEvent.Instance().OnRoleVipInfoRstDelegate += BattleHUDUI_OnRoleVipInfoRstDelegate;

        GUIGlobalEvent.Instance().OnEscortObjChangeNtf += EscortObjChangeNtf;
        GUIGlobalEvent.Instance().OnToggleExtraSkillTips += PlayExtraSkillTips;       
        // Resets the crystal HP baseline so the first golden castle refresh after init shows no
        // damage number.
        lastCrystalhp = -1;    
    }

    /// <summary>
    /// Stores the revived pet's data first, removes the old pet instance, refreshes the head panel,
    /// then spawns the pet for the local player from MyPlayerInfo.
    /// </summary>
    void BattleHUDUI_OnActivatedPet(PetOneData data)
    {
        MyPlayerInfo.Instance().PetData = data;
        ActorManager.Instance().RemovePet(MyPlayerInfo.Instance().PetInstID, true);
        GUIGlobalEvent.Instance().RefreshBattlePetHeadInfo();
        ActorHelper.SpawnPet(ActorManager.Instance().LocalPlayer, MyPlayerInfo.Instance());
    }

    
    /// <summary>
    /// Hiding the menu destroys every damage-warning marker. ShowDS recreates them on demand.
    /// </summary>
    protected override void OnHideActive()
    {
        base.OnHideActive();

        ClearDS();
    }

    /// <summary>
    /// m_parent becomes the root for enemy bars, chat bubbles, countdowns and cast bars.
    /// PreCreateObject runs before the prototypes are hidden, and every clone method activates its
    /// clone explicitly.
    /// </summary>
    private void InitData()
    {
        m_parent = m_accessor.m_HPViewPrototype.parent;
        // World parameter 303 is divided by 1000, giving the seconds that WaitForSeconds expects.
        m_ExtraSkillStopTime = (float)WorldParConfigManager.Instance().getParConfig(303).parValue / 1000f;
        WorldParConfig parConfig = WorldParConfigManager.Instance().getParConfig(319);
        if(null != parConfig)
        {
            // Only a value of exactly 1 enables tips. A missing config keeps the default of true.
            m_isShowExtraSkillTips = (parConfig.parValue == 1) ? true : false;
        }
        PreCreateObject();
        m_accessor.m_HPViewPrototype.gameObject.SetActive(false);
        GUIHelper.ShowActive(m_accessor.m_PlayerProtorype, false);
        GUIHelper.ShowActive(m_accessor.m_wbBuffInner, false);
        GUIHelper.ShowActive(m_accessor.m_worldBossBuff, false);
        GUIHelper.ShowActive(m_accessor.m_tranRankInfo, false);
        GUIHelper.ShowActive(m_accessor.m_questionPanel, false);

        // The menu camera is the UI camera handed to every follow-target widget created below.
        m_uiCamera = MenuPlatform.Ins.m_MenuCamera;
        m_accessor.m_bossHp.gameObject.SetActive(false);

        GUIHelper.ShowActive(m_accessor.m_bloodVFX, false);

        GUIHelper.ShowActive(m_accessor.m_dropHint, false);
        GUIHelper.ShowActive(m_accessor.m_ChatBubble, false);

        GUIHelper.ShowActive(m_accessor.m_TimeCoolDownProtorype, false);
        GUIHelper.ShowActive(m_accessor.m_QuartzProtorype, false);

        GUIHelper.ShowActive(m_accessor.m_bossBeginTimer, false);

        // Every widget under the countdown root is set to alpha 0 with zero duration. Each piece
        // then stays invisible until its own tween in BossCountDescAnim or BossStartCountDownAnim
        // fades it in.
        AlphaGradual(m_accessor.m_TransBossCountDown, 0f, 0f);
        GUIHelper.ShowActive(m_accessor.m_TransBossCountDown, false);

        GUIHelper.ShowActive(m_accessor.m_BloodCastleInfoTip, false);

        GUIHelper.ShowActive(m_accessor.m_GoldenCastleBossFury.transform.parent, false);

        GUIHelper.ShowActive(m_accessor.EscortinfoNode.transform, false);

        // Empties the rank, name and value labels of the first five ranking rows so nothing stale
        // shows before the first ranking update.
        for (int i = 0; i < 5; ++i)
        {
            m_accessor.m_arrRankInfoVisitor[i].labels[0].text = string.Empty;
            m_accessor.m_arrRankInfoVisitor[i].labels[1].text = string.Empty;
            m_accessor.m_arrRankInfoVisitor[i].labels[2].text = string.Empty;
        }
    }

    private void Test()
    {
        ResetComobo();
        CancelInvoke("Test1");
    }

    private void Test1()
    {
        AddComoboCount(0.3f);
    }

    /// <summary>
    /// Empties every pool and lookup so the next InitMenuProc starts with fresh containers. The
    /// font-hint pools and damage markers are cleared, and every event subscription from
    /// InitMenuProc is removed.
    /// </summary>
    protected override void DestroyMenuProc()
    {
        m_SkillQueue.Clear();
        m_hpViewsDic.Clear();
        m_hpUnUsedElement.Clear();
        m_hpFriendUnUsedElement.Clear();
        m_dropDic.Clear();
        m_ChatBubbeDic.Clear();
        m_castQuarztElement.Clear();
        m_timeCountDownList.Clear();
        m_rankInfoDic.Clear();
        m_rankVipLevDic.Clear();
        StopCoroutine("HideMiddleHp");

        if(null != _battleHUDUIHurt)
        {
            _battleHUDUIHurt.Clear();
        }
        MUHUDHP.ClearFontHintPools();
        ClearDS();
        m_playerHudElment = null;
        m_ExtraSkillAnimIsPlaying = false;
        GUIGlobalEvent.Instance().OnAddBattleHUD -= AddBattleHUD;
        GUIGlobalEvent.Instance().OnDeleteBattleHUD -= RemoveHUDElement;
        GUIGlobalEvent.Instance().OnRefreshHUDHPSlider -= RefreshHpSlider;
        GUIGlobalEvent.Instance().OnShowBattleHUDHint -= ShowHint;
        GUIGlobalEvent.Instance().OnShowAllBattleHUD -= ShowAllHUD;
        GUIGlobalEvent.Instance().OnShowAndHideSimpleBattleHUD -= ShowSingleHUD;
        GUIGlobalEvent.Instance().OnAddComobo -= AddComoboCount;
        GUIGlobalEvent.Instance().OnResetComobo -= ResetComobo;
        GUIGlobalEvent.Instance().OnRefreshMiddleHp -= RefreshMiddleHP;
        GUIGlobalEvent.Instance().OnHpWarnning -= ActiveHPWarnning;

        GUIGlobalEvent.Instance().OnRefreshBattleRank -= HandlerRefreshBattleRank;
        GUIGlobalEvent.Instance().onRefreshBattlePlayerRank -= HandlerRefreshBattlePlayerRank;
        GUIGlobalEvent.Instance().OnShowQuesWorldBoss -= HandleShowQuesWorldBoss;
        GUIGlobalEvent.Instance().OnHideQuesWorldBoss -= HandleHideQuesWorldBoss;
        GUIGlobalEvent.Instance().OnRefreshBuffWorldBoss -= HandleRefreshBuffWorldBoss;
        GUIGlobalEvent.Instance().OnSetBuffBuyBtnEnable -= HandleSetBuffBuyBtnEnable;
        GUIGlobalEvent.Instance().OnRefreshWorldBossCorrectQuestionCount -= HandleRefreshWorldBossCurrectQuestionCount;
        GUIGlobalEvent.Instance().OnShowWorldBossTimer -= HandlerShowWorldBossTimer;
        GUIGlobalEvent.Instance().OnShowWorldBossCountDown -= HandlerShowWorldBossCountDown;
        GUIGlobalEvent.Instance().OnWorldBossHUDPop -= HandleWorldBossHUDPop;
        GUIGlobalEvent.Instance().OnWorldBossQuestionResultCallback -= HandleWorldBossQuestionResultCallback;
        GUIGlobalEvent.Instance().OnAddDropHint -= AddDropHint;
        GUIGlobalEvent.Instance().OnRemoveDropHint -= RemoveDropHint;
        GUIGlobalEvent.Instance().OnAddChatBubbe -= AddChatBubbe;
        GUIGlobalEvent.Instance().OnRemoveChatBubbe -= RemoveChatBubbe;
        GUIGlobalEvent.Instance().OnRefreshCurTowerlayer -= RefreshCurTower;
        GUIGlobalEvent.Instance().OnSetPlayerLowMpDelegate -= SetPlayerLowMp;
        GUIGlobalEvent.Instance().OnShowVictoryCountDown -= ShowVictoryCountDown;
        GUIGlobalEvent.Instance().OnShowBattleRoleDB -= ShowDS;

        GUIGlobalEvent.Instance().OnStartHeadTimeCountDown -= AddTimeCountDown;


        GUIGlobalEvent.Instance().OnAddBossBuff -= AddBuff;
        GUIGlobalEvent.Instance().OnRemoveBossBuff -= RemoveBuff;
        GUIGlobalEvent.Instance().OnRemoveAllBossBuff -= RemoveAllBuff;

        GUIGlobalEvent.Instance().OnCloseAllQuartz -= DisableAllQuarzt;
        GUIGlobalEvent.Instance().OnCastQuartz -= CastQuarzt;
        GUIGlobalEvent.Instance().OnStopCastQuartz -= StopCastQuarzt;

        GUIGlobalEvent.Instance().OnMonsterNearInfo -= BattleHUDUI_OnMonsterNearInfo;

        GUIGlobalEvent.Instance().OnBloodLevelTimeCountDown -= setBloodLevelTimeCountDown;
        GUIGlobalEvent.Instance().OnBloodTimePause -= setBloodLevelTimeCountDownPause;
        GUIGlobalEvent.Instance().OnBloodupdateAddAcquaredExp -= BloodupdateAddAcquaredExp;
        GUIGlobalEvent.Instance().OnshowBloodCastleLevelstate -= showBloodCastleLevelstate;
        GUIGlobalEvent.Instance().OnBloodyCastleMonsterDie -= BloodyCastleMonsterDie;

        GlobalEvent.Instance().OnCliNoticePetRelife -= BattleHUDUI_OnActivatedPet;   

        GUIGlobalEvent.Instance().OnGlobalCastleDateUpdate -= RefreshCastleDate;

        GUIGlobalEvent.Instance().OnRoleVipInfoRstDelegate -= BattleHUDUI_OnRoleVipInfoRstDelegate;

        GUIGlobalEvent.Instance().OnEscortObjChangeNtf -= EscortObjChangeNtf;
        GUIGlobalEvent.Instance().OnToggleExtraSkillTips -= PlayExtraSkillTips;

        if(null != _battleHUDUIHurt)
        {
            _battleHUDUIHurt.Clear();
        }
        base.DestroyMenuProc();
    }

    /// <summary>
    /// Pre-fills the font-hint pools: 15 entries for enemy bars under the prototype's parent and 10
    /// for the local player under m_PlayerHpRoot. Each uses its prototype's pool type and atlas
    /// with the sprite prefix plus "1". Six enemy bars are then cloned, deactivated and put on the
    /// enemy free list.
    /// </summary>
    private void PreCreateObject()
    {
        Transform parent = m_accessor.m_HPViewPrototype.parent;
        if (parent != null)
        {

            HUDElement hudEle = m_accessor.m_HPViewPrototype.GetComponent<HUDElement>();
            if (null != hudEle) {
                if (null != hudEle.m_hudText) {
                    MUHUDHP.PreCreateEntrysInPool((int)hudEle.m_hudText.mPoolType, PRE_CREATE_FONT_HINT_ENEMY, parent, hudEle.m_hudText.mAtlas, hudEle.m_hudText.mSpritePrefix + "1");
                }
            }

            HUDElement loachPlayer = m_accessor.m_PlayerProtorype.GetComponent<HUDElement>();
            parent = m_accessor.m_PlayerHpRoot;

            if (null != loachPlayer) {
                if (null != loachPlayer.m_hudText) {
                    MUHUDHP.PreCreateEntrysInPool((int)loachPlayer.m_hudText.mPoolType, PRE_CREATE_FONT_HINT_LOACL, parent, loachPlayer.m_hudText.mAtlas, loachPlayer.m_hudText.mSpritePrefix + "1");
                }
            }
        }

        for (int i = 0; i < PRE_CREATE_HPVIEW; i++)
        {
            Transform HPView = GetHPViewClone(true);
            HUDElement element = HPView.GetComponent<HUDElement>();
            element.ActiveMe(false);
            if (element != null)
            {
                m_hpUnUsedElement.Add(element);
            }
        }
    }

    /// <summary>
    /// Binds a bar to an actor. A new Transform gets the local player's dedicated bar, a
    /// friend-pool bar for Friend, or an enemy-pool bar for any other color. Its cameras, name,
    /// color and frame type are set, then visibility depends on level and frame type. For an
    /// already tracked Transform only cameras, name, color and frame type are updated; visibility
    /// is left as it was.
    /// </summary>
    private void AddBattleHUD(
        Camera gameCamera, Transform target, string targetName, uint targetID,
        E_HUDColor_Type type, BattleHUDUI.E_HUDFrame_Type frameType)
    {
        if (!Defines.ACTIVE_BATTLE_HUD)
        {
            return;
        }

        bool isSpecialFrame = GameInfo.Instance() != null && GameInfo.Instance().LevelType == ELevelType.PetSoul;
        bool isPet = Helper.IsMyPet(targetID);

        // In PetSoul levels the player's own pet gets an empty name on its bar.
        bool isAddingMyPetAndSpecialFrame = isSpecialFrame && isPet;

        if (!m_hpViewsDic.ContainsKey(target))
        {
            Logger.Log(string.Format("AddBattleHUD# targetName:{0} targetID:{1} frameType : {2}", targetName, targetID, frameType.ToString()));
            Transform hp = null;
            // The dedicated bar is used only when the frame is Player and the ID is the local
            // player's. Player frames for other IDs draw from the pools.
            if (frameType == E_HUDFrame_Type.Player && targetID == MyPlayerInfo.Instance().ID)
            {
                if (m_playerHudElment == null)
                {
                    m_playerHudElment = GetPlayViewClone();
                }

                hp = m_playerHudElment;
            }
            else
            {
                if (type == E_HUDColor_Type.Friend)
                {
                    hp = GetHPElement(false);
                }
                else
                {
                    hp = GetHPElement();
                }
            }

            if (hp == null)
            {
                return;
            }

            HUDElement element = hp.GetComponent<HUDElement>();
            string strName = isAddingMyPetAndSpecialFrame ? string.Empty : targetName;
            element.SetCameras(gameCamera, m_uiCamera, target, strName, targetID);
            element.SetViewType(GetColor(type));
            element.m_HUDType = frameType;

            // Hit-type display is configured for everyone except the local player.
            if (targetID != MyPlayerInfo.Instance().ID)
            {
                element.SetShowHitType(type);
            }

            // Golden castle shows every non-pet bar immediately. Escort shows the dart car's frame
            // without its slider.
            if (GameInfo.Instance().LevelType == ELevelType.GoldenCastle && element.m_HUDType != E_HUDFrame_Type.Pet)
            {
                element.ActiveMe(true);
            }
            else if (GameInfo.Instance().LevelType == ELevelType.Escort && element.m_HUDType == E_HUDFrame_Type.EscortDartCar)
            {
                element.ActiveMe(true);
                element.ActiveHpSlider(false);
            }
            else
            {
                // The frame is already active from GetHPElement here, so only the slider is
                // toggled. Other players' bars (not own pet) hide their slider in union boss and
                // world boss levels.
                if (element.m_HUDType == E_HUDFrame_Type.Pet || element.m_HUDType == E_HUDFrame_Type.Player)
                {
                    if (!isPet)
                    {
                        if (GameInfo.Instance().LevelType == ELevelType.UnionBoss ||
                            GameInfo.Instance().LevelType == ELevelType.WorldBoss)
                        {
                            element.ActiveHpSlider(false);
                        }
                        else 
                        {
                            element.ActiveHpSlider(true);
                        }
                    }
                    else
                    {
                        element.ActiveHpSlider(true);
                    }
                }
                else 
                {
                    // Monsters, elites, bosses, NPCs and the remaining frame types start hidden.
                    // The first RefreshHpSlider or ShowHint for them makes them visible.
                    element.ActiveMe(false);
                }
            }

            // The local player's own bar is hidden regardless of the branches above.
            if (targetID == MyPlayerInfo.Instance().ID)
            {
                element.ActiveMe(false);
            }

            m_hpViewsDic.Add(target, element);
        }
        else
        {
            Logger.Log(string.Format("ChangeBattleHUD# targetName:{0} targetID:{1} frameType : {2}", targetName, targetID, frameType.ToString()));
            HUDElement element = m_hpViewsDic[target];
            if (element != null)
            {
                string strName = isAddingMyPetAndSpecialFrame ? string.Empty : targetName;
                element.SetCameras(gameCamera, m_uiCamera, target, strName, targetID);
                element.SetViewType(GetColor(type));
                element.m_HUDType = frameType;
            }
        }
    }
    /// <summary>
    ///获取血条的element
    /// </summary>
    /// <param name="enemy"></param>
    /// <returns></returns>
    private Transform GetHPElement(bool enemy = true)
    {
        if (enemy)
        {
            if (m_hpUnUsedElement.Count > 0)
            {
                HUDElement element = m_hpUnUsedElement[0];
                element.ActiveMe(true);
                element.ActiveHpSlider(true);
                m_hpUnUsedElement.RemoveAt(0);

                return element.transform;
            }
        }
        else
        {
            if (m_hpFriendUnUsedElement.Count > 0)
            {
                HUDElement element = m_hpFriendUnUsedElement[0];
                element.ActiveMe(true);
                element.ActiveHpSlider(true);
                m_hpFriendUnUsedElement.RemoveAt(0);

                return element.transform;
            }
        }

        return GetHPViewClone(enemy).transform;
    }

    /// <summary>
    /// Returns null when the Transform is not tracked.
    /// </summary>
    public HUDElement GetHUDElement(Transform targetID)
    {
        HUDElement element = null;
        if (m_hpViewsDic.TryGetValue(targetID, out element))
        {
            return element;
        }

        return null;
    }
    /// <summary>
    /// 移除HUD血条 并回收life
    /// </summary>
    private void RemoveHUDElement(uint targetID, Transform targetTransform)
    {
        HUDElement element = GetHUDElement(targetTransform);
        if (element != null)
        {
            element.HandleRecycle();
            element.ActiveMe(false);

            if (element.m_HUDType != E_HUDFrame_Type.Player)
            {
                if (element.m_ColorType == E_HUDColor_Type.Enemy)
                {
                    m_hpUnUsedElement.Add(element);
                }
                else if (element.m_ColorType == E_HUDColor_Type.Friend)
                {
                    m_hpFriendUnUsedElement.Add(element);
                }
            }

            m_hpViewsDic.Remove(targetTransform);
        }

        TimeCountDownElement timeCountDown = m_timeCountDownList.Find(x => x._target == targetTransform);
        if (timeCountDown != null)
        {
            UnityEngine.Object.Destroy(timeCountDown.gameObject);
            m_timeCountDownList.Remove(timeCountDown);
        }

    }

    /// <summary>
    /// Returns early when the HUD feature is off, all bars are hidden, or the menu is shown but
    /// inactive. Escort dart cars, and bars limited in boss levels, are skipped. Otherwise the bar
    /// is shown, and except for Boss and AutoPVPOtherPlayer frames it receives cur/max clamped to
    /// 0..1. For example, 1500 of 1000 gives 1.5, which is clamped to 1.
    /// </summary>
    private void RefreshHpSlider(Transform targetID, int curHp, int maxHp)
    {
        if (!Defines.ACTIVE_BATTLE_HUD)
        {
            return;
        }

        if (m_allHide)
        {
            return;
        }

        if (IsShow && !IsActive)
        {
            return;
        }

        if (m_hpViewsDic.ContainsKey(targetID))
        {
            
            HUDElement element = GetHUDElement(targetID);
            if (null == element) {
                return;
            }
            if (GameInfo.Instance().LevelType == ELevelType.Escort)
            {
                if (element.m_HUDType == E_HUDFrame_Type.EscortDartCar)
                {                    
                    return;
                }
            }
            else if (GameInfo.Instance().LevelType == ELevelType.WorldBoss || GameInfo.Instance().LevelType == ELevelType.UnionBoss)
            {
                if (element.isBossBattleLimit())
                {
                    return;
                }
            }
            element.ActiveMe(true);
            element.ActiveHpSlider(true);
            if (element.m_HUDType == E_HUDFrame_Type.AutoPVPOtherPlayer
                || element.m_HUDType == E_HUDFrame_Type.Boss)
            {
                return;
            }

            float value = (float)curHp / (float)maxHp;

            if (value < 0f)
            {
                value = 0f;
            }

            if (value > 1f)
            {
                value = 1f;
            }

            element.RefreshHPSlider(value);
            
        }
    }

    /// <summary>
    /// 显示伤害、加血
    /// </summary>
    private void ShowHint(Transform targetID, string msg, EHintType hintType, EActorType attackerType)
    {
        if (!Defines.ACTIVE_BATTLE_HUD)
        {
            return;
        }

        if (m_allHide)
        {
            return;
        }

        if (m_hpViewsDic.ContainsKey(targetID))
        {
            HUDElement element = GetHUDElement(targetID);
            element.ActiveMe(true);
            string hintString = string.Empty;
            if (hintType == EHintType.Crit)
            {
                hintString = MUHUDHP.CRIT;
            }
            else if (hintType == EHintType.ExcellenceBlow)
            {
                hintString = MUHUDHP.BLOW;
            }

            msg = hintString + msg;
            element.ShowHit(msg, attackerType);
        }
    }

    /// <summary>
    /// With no tracked bars nothing happens and m_allHide keeps its value. Showing also re-enables
    /// each slider; hiding leaves slider state alone.
    /// </summary>
    private void ShowAllHUD(bool show)
    {
        if (!Defines.ACTIVE_BATTLE_HUD)
        {
            return;
        }

        if (m_hpViewsDic.Count > 0)
        {
            foreach (KeyValuePair<Transform, HUDElement> kv in m_hpViewsDic)
            {
                kv.Value.ActiveMe(show);
                if (show)
                {
                    kv.Value.ActiveHpSlider(show);
                }
            }
            m_allHide = !show;
        }
    }

    /// <summary>
    /// With bIsSneakShow, hiding marks the bar as sneaking before deactivating it, and showing
    /// clears the mark before re-enabling the slider. Without it the sneak flag is untouched.
    /// </summary>
    private void ShowSingleHUD(Transform targetid, bool show, bool bIsSneakShow)
    {
        if (m_hpViewsDic.ContainsKey(targetid))
        {
            HUDElement element = GetHUDElement(targetid);
            if (element != null)
            {
                if (bIsSneakShow && !show)
                {
                    element.isSneak = !show;
                }

                element.ActiveMe(show);
                if (show)
                {
                    if (bIsSneakShow)
                    {
                        element.isSneak = !show;
                    }
                    element.ActiveHpSlider(show);
                }
            }
        }
    }

    private void AddComoboCount(float decideTime)
    {
        if (!Defines.ACTIVE_BATTLE_HUD)
        {
            return;
        }

        // Each call adds one hit to the combo counter, passing decideTime through to the counter.
        m_accessor.m_ComoboText.Add(1, Color.white, decideTime);
    }

    private void ResetComobo()
    {
        m_accessor.m_ComoboText.ResetVal();
    }
    // 额外伤害技能提示表现脚本入口。
    IEnumerator PlayExtraSkillTipsAnim(int skillID)
    {                
        // Waits until the end of the frame before starting. A skill ID of 0 skips straight to
        // PlayNextTips, which moves on to the next queued ID.
        yield return new WaitForEndOfFrame();
        // Each run sets the hold time to 0.5 s before it is used in the wait below.
        m_ExtraSkillStopTime = 0.5f;
        m_ExtraSkillAnimIsPlaying = true;
        if (skillID!=0)
        {
            _item = GetExtraSkillTipsItem(skillID);
            if(_item == null)
            {
                StartCoroutine(PlayNextTips());
                yield break;
            }

            GUIHelper.ShowActive(m_accessor.m_ExtraSkillBlurEffect.transform, true);

            // Entry starts at x 325, squashed to scale (2, 0.1) and transparent. Over 0.15 s it
            // grows to scale 1, fades in and moves to the overshoot point; the one-shot finish
            // callback then snaps it to rest.
            _item.localPosition = m_TipsSourcePos;
            _item.localScale = new Vector3(2f, 0.1f, 1f);
            TweenAlpha alphaTween = TweenAlpha.Begin(_item.gameObject, m_ExtraSkillDurTime, 1f);
            alphaTween.from = 0f;
            alphaTween.to = 1f;
            TweenScale.Begin(_item.gameObject, m_ExtraSkillDurTime, new Vector3(1f, 1f, 1f));

            TweenPosition vta = TweenPosition.Begin(_item.gameObject, m_ExtraSkillDurTime, m_TipsTargetShakePos);
            EventDelegate.Add(vta.onFinished, 
                delegate() {
                    PlayNextPositionTween();
                }, true);

            StartCoroutine(PlayTipsEffect());

            // Holds for hold time plus entry time, 0.5 + 0.15 = 0.65 s from the start of the
            // entry, before the exit tweens begin.
            yield return new WaitForSeconds(m_ExtraSkillStopTime + m_ExtraSkillDurTime);

            GUIHelper.ShowActive(m_accessor.m_ExtraSkillBlurEffect.transform, true);
            TweenPosition tp = TweenPosition.Begin(_item.gameObject, m_ExtraSkillLeaveDurTime, m_TipsTargetPos2);
            tp.delay = 0f;
            TweenAlpha.Begin(_item.gameObject, m_ExtraSkillLeaveDurTime, 0f);
            TweenScale.Begin(_item.gameObject, m_ExtraSkillLeaveDurTime, new Vector3(2f, 0.1f, 1f));

            // PlayNextTips first waits the 0.2 s exit time, so the sprite is hidden only after it
            // has faded out.
            StartCoroutine(PlayNextTips());

            yield return null;
        }   
        else
        {
            StartCoroutine(PlayNextTips());
        }
    }

    void PlayNextPositionTween() 
    { 
        TweenPosition tp2 = TweenPosition.Begin(_item.gameObject, m_ExtraSkillShakeTime, m_TipsTargetPos);
        GUIHelper.ShowActive(m_accessor.m_ExtraSkillBlurEffect.transform, false);
    }

    /// <summary>
    /// Clears the playing flag, hides the tip sprite and re-shows the combo text hidden by
    /// PlayTipsEffect. It then starts at most one queued skill, so the queue drains one animation
    /// at a time.
    /// </summary>
    IEnumerator PlayNextTips()
    {
        yield return new WaitForSeconds(m_ExtraSkillLeaveDurTime);
        m_ExtraSkillAnimIsPlaying = false;
        UISprite temp = m_accessor.m_ExtraSkillItem;
        GUIHelper.ShowActive(temp.transform, false);
        GUIHelper.ShowTransform(m_accessor.m_ComoboText.transform);
        if (m_SkillQueue.Count > 0)
        {
            int skillID = m_SkillQueue.Dequeue();
            StartCoroutine(PlayExtraSkillTipsAnim(skillID));
        }
        yield return null;
    }

    /// <summary>
    /// Both waits are 0, so the combo text is hidden and the flash effect plays right after the tip
    /// starts. Raising either delay moves these later in the tip's timeline.
    /// </summary>
    IEnumerator PlayTipsEffect()
    {
        yield return new WaitForSeconds(m_ExtraSkillComoboTextHideTime);
        //播放隐藏combo伤害动画
        GUIHelper.HideTransform(m_accessor.m_ComoboText.transform);
        yield return new WaitForSeconds(m_ExtraSkillEffectWaitTime);
        //播放爆炸特效
        GUIHelper.PlayVFXByName("ui_lianji_flash", m_accessor.m_ExtraSkillItemEffectPos, new Vector3(250f, 250f, 100f), new Vector3(15f, 12f, 0f), 2f);
    }

    /// <summary>
    /// 拿到Tip需要刷新的元素。
    /// </summary>
    /// <param name="skillID"></param>
    /// <returns></returns>
    Transform GetExtraSkillTipsItem(int skillID)
    {
        UISprite result = m_accessor.m_ExtraSkillItem;

        result.spriteName = "sk" + skillID;
        GUIHelper.ShowActive(result.transform, true);
        Transform tf = result.transform;

        //这一步是为了放便编辑组修改特效位置(需要有一个中间位置挂载情况)，修改特效层级
        tf.parent = m_accessor.m_ExtraSkillItemEffectPos;
        tf.localPosition = Vector3.zero;
        tf.localScale = Vector3.one;
        tf.localRotation = Quaternion.identity;

        return tf;
    }

    /// <summary>
    /// Starts immediately only when nothing is queued and no animation is running. Otherwise the ID
    /// waits in m_SkillQueue, which keeps tips in arrival order.
    /// </summary>
    void PlayExtraSkillTips(int skillID)
    {
        if (!m_isShowExtraSkillTips)
            return;
        if (m_SkillQueue.Count == 0 && !m_ExtraSkillAnimIsPlaying)
        {
            StopCoroutine(PlayExtraSkillTipsAnim(skillID));
            StartCoroutine(PlayExtraSkillTipsAnim(skillID));
        }
        else
        {
            m_SkillQueue.Enqueue(skillID);
        }
    }

    /// <summary>
    /// Skipped in golden castle and escort levels, and only Boss and WorldBoss monsters reach the
    /// boss bar. For a world boss the HP difference pops as a number: 1000 falling to 850 shows
    /// 150.
    /// </summary>
    private void RefreshMiddleHP(uint uid, int lastHp, int curHP, int maxHP, string name, int level, EMonsterType monsterType)
    {
        if(GameInfo.Instance().LevelType == ELevelType.GoldenCastle || GameInfo.Instance().LevelType == ELevelType.Escort)
        {
            return;
        }
        if (!Defines.ACTIVE_BATTLE_BOTH)
        {
            return;
        }

        if (monsterType == EMonsterType.Boss || monsterType == EMonsterType.WorldBoss)
        {
            if (m_accessor != null && m_accessor.m_bossHp != null)
            {
                GUIHelper.ShowActive(m_accessor.m_bossHp.transform, true);
                m_accessor.m_bossHp.RefreshHP(uid, lastHp, curHP, maxHP, name, level, monsterType);
                if (monsterType == EMonsterType.WorldBoss && (lastHp - curHP)!=0)
                    m_accessor.m_bossHUDText.Add(lastHp - curHP, Color.black, 0.2f);
            }
        }
    }

    /// <summary>
    /// Golden castle only. Fury ratio is value over world parameter 121; at 45 of 50 the ratio is
    /// 0.9, which exceeds 0.8 and shows the fury effect. Crystal HP 1234 of 2000 reads
    /// "1234(61.70%)". A damage number appears only when a positive previous HP dropped.
    /// </summary>
    private void RefreshcrystalAngry(int value, int currHp, int MaxHp)
    {
        if (GameInfo.Instance().LevelType != ELevelType.GoldenCastle)
            return;
        
        Transform parentTs = m_accessor.m_GoldenCastleBossFury.transform.parent;
        if (!parentTs.gameObject.activeSelf)
            GUIHelper.ShowActive(m_accessor.m_GoldenCastleBossFury.transform.parent, true);

        uint maxv = WorldParConfigManager.Instance().getParConfig(121).parValue;

        float ff = value / (float)maxv;

        m_accessor.m_GoldenCastleBossFury.value = ff;
        if (ff > 0.8f)
        {
            if (m_FuryVFX == null)
            {
                m_FuryVFX = GUIHelper.PlayVFXByName("ui_angrybg", m_accessor.m_GoldenCastleBossFury.transform, 
                    new Vector3(100, 50, 70), new Vector3(100, 0, 0),0);
            }
            else if (!m_FuryVFX.activeSelf)
            {
                GUIHelper.ShowActive(m_FuryVFX.transform, true);
            }
        }
        else if (m_FuryVFX != null && m_FuryVFX.activeSelf)
        {
            GUIHelper.ShowActive(m_FuryVFX.transform, false);
        }

        if (MaxHp > 0)
        {
            float HpF = currHp / (float)MaxHp;
            m_accessor.m_CrystaHPLaber.text = currHp.ToString() + "(" + (HpF * 100).ToString("0.00") + "%)";
            m_accessor.m_GoldenCastleCrystalHP.value = HpF;            
        }
        else
        {
            m_accessor.m_CrystaHPLaber.text = "0";
            m_accessor.m_GoldenCastleCrystalHP.value = 0;
        }
        if (lastCrystalhp > 0 && ((lastCrystalhp - currHp) >0) )
            m_accessor.m_GoldenCastleCrystalHudText.Add("-"+(lastCrystalhp-currHp).ToString(), Color.white, 0.2f);

        lastCrystalhp = currHp;
    }

    /// <summary>
    /// Refreshes the crystal bars from the golden hall info, hides the first five ranking rows,
    /// then refills them by side. Defenders see up to five contributor rows and attackers up to
    /// three union rows. Each array has one slot more than the rows filled, because
    /// RefreshBattleRank treats the last slot as the player's own entry and does not draw it.
    /// </summary>
    private void RefreshCastleDate()
    {
        if (GameInfo.Instance().LevelType != ELevelType.GoldenCastle)
            return;

        RefreshcrystalAngry(
                GameInfo.Instance().GoldenHallInfo.goldenHallInfo.crystalAngry,
                (int)GameInfo.Instance().GoldenHallInfo.goldenHallInfo.crystalHP,
                (int)GameInfo.Instance().GoldenHallInfo.goldenHallInfo.crystalHPMax);

        if (!m_accessor.m_tranRankInfo.gameObject.activeSelf)
        {
            m_accessor.m_tranRankInfo.gameObject.SetActive(true);
        }
        for (int i = 0; i < 5; ++i)
        {
            m_accessor.m_arrRankInfoVisitor[i].transform.gameObject.SetActive(false);
        }

        if (GameInfo.Instance().IsGoldenGuarder)
        //防守者
        {
            //先填贡献排行榜

            m_accessor.m_arrRankInfoVisitor[5].labels[0].text = GUIHelper.ParseStringTable(1050297);
            m_accessor.m_arrRankInfoVisitor[6].labels[0].text = string.Empty;
            m_accessor.m_lblFightPlayerNum.text = string.Empty;
            ActivityFightInfo[] activityInfo = GameInfo.Instance().GoldenHallInfo.goldenHallInfo.guardPlayerRankInfo;
            UnionBossRankData[] datas = new UnionBossRankData[6];
            // Entries with an empty name are skipped, and RefreshBattleRank hides rows that have
            // no name.
            for (int i = 0; i < activityInfo.Length && i < 5; ++i)
            {
                if (activityInfo[i].resInsName == string.Empty)
                    continue;

                datas[i].iRank = i + 1;
                datas[i].StrName = activityInfo[i].resInsName;
                datas[i].fDamage = (decimal)activityInfo[i].resValue;
                datas[i].uRoldUID = activityInfo[i].resInsUID;
                datas[i].fPercent = 0;
            }
            this.RefreshBattleRank(datas, false);
            m_accessor.m_lblSelfRank_desc.text = GameInfo.Instance().GoldenHallInfo.selfContri.ToString();
        }
        else
        //破坏者
        {
            //先填联盟排行榜

            m_accessor.m_arrRankInfoVisitor[5].labels[0].text = GUIHelper.ParseStringTable(1050298);
            m_accessor.m_arrRankInfoVisitor[6].labels[0].text = string.Empty;
            m_accessor.m_lblFightPlayerNum.text = string.Empty;
            ActivityFightInfo[] activityInfo = GameInfo.Instance().GoldenHallInfo.goldenHallInfo.unionRankInfo;
            UnionBossRankData[] datas = new UnionBossRankData[4];
            for (int i = 0; i < activityInfo.Length && i < 3; ++i)
            {
                if (activityInfo[i].resInsName == string.Empty)
                    continue;

                datas[i].iRank = i + 1;
                datas[i].StrName = activityInfo[i].resInsName;
                datas[i].fDamage = (decimal)activityInfo[i].resValue;
                datas[i].fPercent = (float)activityInfo[i].resPercent / 100;
                // Union rows carry no role UID, so RefreshBattleRank makes no VIP lookup for them.
                datas[i].uRoldUID = 0;
            }
            this.RefreshBattleRank(datas, false);
            m_accessor.m_lblSelfRank_desc.text = GameInfo.Instance().GoldenHallInfo.selfContri.ToString();
        }


    }

    private IEnumerator HideMiddleHp()
    {
        while (startTime < endTime)
        {
            yield return new WaitForSeconds(1);
            startTime++;
            yield return null;
        }
        playing = false;
    }

    /// <summary>
    /// Toggles the blood-edge effect and sets its duration and stretch size from the speed: Slow
    /// gives 3 s at 0.8, Quick 1.5 s at 0.7. The same call goes to MainBattleUI when it is showing.
    /// </summary>
    private void ActiveHPWarnning(bool _active, E_HPWarningSpeed speed)
    {
        if (!Defines.ACTIVE_BATTLE_BOTH)
        {
            return;
        }

        GUIHelper.ShowActive(m_accessor.m_bloodVFX, _active);
        m_accessor.m_NCA.m_fDurationTime = GetHPSpeed(speed);
        m_accessor.m_NcStretch.relativeSize = GetHPSize(speed);
        m_accessor.m_NcStretch.enabled = true;
        if (ComponentSingleton<MainBattleUI>.Ins.IsShow)
        {
            ComponentSingleton<MainBattleUI>.Ins.ActiveHPWarnning(_active, speed);
        }
    }

    private Vector2 GetHPSize(E_HPWarningSpeed speed)
    {
        if (speed == E_HPWarningSpeed.Slow)
        {
            return new Vector2(0.8f, 0.8f);
        }

        return new Vector2(0.7f, 0.7f);
    }

    /// <summary>
    /// PVE levels only. Shows the victory timer and hides it again in the countdown's finish
    /// callback.
    /// </summary>
    void ShowVictoryCountDown(uint seconds)
    {
        if (GameInfo.Instance().LevelType != ELevelType.PVE)
        {
            return;
        }

        m_accessor.m_CountDownVictory.gameObject.SetActive(true);
        TimeCoolDown timeCoolDown = TimeCoolDown.Begin(m_accessor.m_lblCDV, seconds);
        timeCoolDown.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;
        timeCoolDown.OnFinish = delegate()
        {
            m_accessor.m_CountDownVictory.gameObject.SetActive(false);
        };
    }

    /// <summary>
    /// The last array entry is the player's own result. RefreshBattleRank does not draw it; it
    /// feeds the self line instead, with the percent rounded to two places, so 12.3456 shows as
    /// 12.35. Boss levels clear row 6's labels; other levels show the current player count.
    /// </summary>
    private void HandlerRefreshBattleRank(UnionBossRankData[] datas, uint curPlayerNum)
    {
        if (!Defines.ACTIVE_BATTLE_BOTH)
        {
            return;
        }

        if (GameInfo.Instance().LevelType == ELevelType.WorldBoss || GameInfo.Instance().LevelType == ELevelType.UnionBoss)
        {
            m_accessor.m_arrRankInfoVisitor[6].labels[0].text = string.Empty;
            m_accessor.m_arrRankInfoVisitor[6].labels[1].text = string.Empty;
        }
        else
        {
            m_accessor.m_lblFightPlayerNum.text = curPlayerNum.ToString();
        }

        if (!m_accessor.m_tranRankInfo.gameObject.activeSelf)
        {
            m_accessor.m_tranRankInfo.gameObject.SetActive(true);
        }
        RefreshBattleRank(datas);
        m_accessor.m_lblSelfRank_desc.text = string.Format("{0}[{1}%]", datas[datas.Length-1].fDamage, Math.Round(datas[datas.Length - 1].fPercent, 2));
    }

    /// <summary>
    /// Draws every entry except the last into the row with the same index, hiding rows without a
    /// name. UIDs without a cached VIP level are requested in one batch, and the reply is applied
    /// through m_rankInfoDic. Union boss rows show only "[p%]". Other rows show the damage alone
    /// when the percent is 0, otherwise "damage [p.pp%]".
    /// </summary>
    private void RefreshBattleRank(UnionBossRankData[] datas, bool isUnionBoss = true)
    {
        //vip
        List<ulong> uids = new List<ulong>();
        for (int i = 0; i < datas.Length -1; ++i)
        {
            if (string.IsNullOrEmpty(datas[i].StrName))
            {
                m_accessor.m_arrRankInfoVisitor[i].transform.gameObject.SetActive(false);
            }
            else
            {
                m_accessor.m_arrRankInfoVisitor[i].transform.gameObject.SetActive(true);

                if (datas[i].uRoldUID != 0)
                {
                    if (m_rankVipLevDic.ContainsKey(datas[i].uRoldUID))
                    {
                        SetVipLev(m_accessor.m_arrRankInfoVisitor[i], m_rankVipLevDic[datas[i].uRoldUID]);
                    }
                    else
                    {
                        uids.Add(datas[i].uRoldUID);
                    }
                    if (m_rankInfoDic.ContainsKey(datas[i].uRoldUID))
                    {
                        m_rankInfoDic[datas[i].uRoldUID] = m_accessor.m_arrRankInfoVisitor[i];
                    }
                    else
                    {
                        m_rankInfoDic.Add(datas[i].uRoldUID, m_accessor.m_arrRankInfoVisitor[i]);
                    }
                }
            }

            m_accessor.m_arrRankInfoVisitor[i].labels[0].text = datas[i].iRank.ToString() + ".";
            m_accessor.m_arrRankInfoVisitor[i].labels[1].text = datas[i].StrName;
            if (!isUnionBoss)
            {
                if (datas[i].fPercent == 0)
                {
                    m_accessor.m_arrRankInfoVisitor[i].labels[2].text = datas[i].fDamage.ToString();
                }
                else
                {
                    m_accessor.m_arrRankInfoVisitor[i].labels[2].text = string.Format("{0} [{1}%]", datas[i].fDamage, datas[i].fPercent.ToString("0.00"));
                }
                // For attackers the value label is moved to x 193.
                if (!GameInfo.Instance().IsGoldenGuarder)
                    m_accessor.m_arrRankInfoVisitor[i].labels[2].transform.localPosition = new Vector3(193, 0, 0);
            }
            else
            {
                m_accessor.m_arrRankInfoVisitor[i].labels[2].text = string.Format("[{0}%]", Math.Round(datas[i].fPercent, 2));
            }
        }

        if (uids.Count > 0)
        {
            VipManager.Instance().RequestPlayerVipInfo(uids.ToArray());
        }

        m_accessor.m_rankInfoVisitor.Reposition();
    }

    private void HandlerRefreshBattlePlayerRank(UnionBossRankData data)
    {
        //设置自己的信息
        if (!Defines.ACTIVE_BATTLE_BOTH)
        {
            return;
        }
        m_accessor.m_lblSelfRank_desc.text = string.Format("{0}[{1}%]", data.fDamage, data.fPercent);
    }

    /// <summary>
    /// Entries with UID 0 are ignored. A row mapped to the UID gets the level immediately, and only
    /// the first level received for a UID is cached.
    /// </summary>
    void BattleHUDUI_OnRoleVipInfoRstDelegate(System.Collections.Generic.List<RoleVipLvData> vipInfoList)
    {
        if (vipInfoList == null)
        {
            return;
        }
       
        for (int i = 0; i < vipInfoList.Count; ++i)
        {
            if (vipInfoList[i].roleUID == 0)
            {
                continue;
            }
            if (m_rankInfoDic.ContainsKey(vipInfoList[i].roleUID))
            {
                SetVipLev(m_rankInfoDic[vipInfoList[i].roleUID], vipInfoList[i].vipLv);
            }

            if (!m_rankVipLevDic.ContainsKey(vipInfoList[i].roleUID))
            {
                m_rankVipLevDic.Add(vipInfoList[i].roleUID, (uint)vipInfoList[i].vipLv);
            }
        }
    }

    /// <summary>
    /// Updates an existing VipImage under the row's VIP anchor, or creates a left-pivoted one if
    /// none exists. A row without an anchor is left unchanged.
    /// </summary>
    void SetVipLev(UIVisitor vi, uint vipLv)
    {
        if(vi == null)
        {
            return;
        }

        Transform vipTs = vi.vipParentTs;
        if (vipTs != null)
        {
            VipImage vip = vipTs.GetComponentInChildren<VipImage>();
            if (vip != null)
            {
                vip.ChangeVipLevel(vipLv);
            }
            else
            {
                VipManager.Instance().CreateVipImage(vipTs.gameObject, vipLv, UIWidget.Pivot.Left, 20, VipImage.Type.v);
            }
        }
    }

    private float GetHPSpeed(E_HPWarningSpeed speed)
    {
        if (speed == E_HPWarningSpeed.Slow)
        {
            return 3f;
        }

        return 1.5f;
    }
     
    /// <summary>
    /// Enemy is red (208, 34, 34), Friend green (34, 208, 49), Neutrality yellow (218, 189, 30),
    /// and every other type white.
    /// </summary>
    private Color GetColor(E_HUDColor_Type type)
    {
        switch (type)
        {
            case E_HUDColor_Type.Enemy:
                return GUIHelper.MakeColor(208, 34, 34);
            case E_HUDColor_Type.Friend:
                return GUIHelper.MakeColor(34, 208, 49);
            case E_HUDColor_Type.Neutrality:
                return GUIHelper.MakeColor(218, 189, 30);
            default:
                return Color.white;
        }
    }

    private void SetFrameType(E_HUDFrame_Type type)
    {
        switch (type)
        {
            case E_HUDFrame_Type.Moster:
                break;
            case E_HUDFrame_Type.Elite:
                break;
            case E_HUDFrame_Type.Boss:
                break;
            case E_HUDFrame_Type.NPC:
                break;
            case E_HUDFrame_Type.Player:
                break;
            case E_HUDFrame_Type.Pet:
                break;
            default:
                break;
        }
    }

     /// <summary>
     /// Creates one hint per drop ID, following the drop's Transform. A repeated ID keeps the first
     /// hint and only logs a warning.
     /// </summary>
     private void AddDropHint(Camera gameCamera, Transform target, ulong targetID, bool isEquipment, E_UI_ITEMS_QUALITY quality, string msg)
    {
        if (!Defines.ACTIVE_BATTLE_BOTH)
        {
            return;
        }

        if (!m_dropDic.ContainsKey(targetID))
        {
            Transform clone = GetDropHintClone();
            if (clone == null)
            {
                return;
            }

            DropHintElement element = clone.GetComponent<DropHintElement>();
            element.SetCameras(gameCamera, m_uiCamera, target, isEquipment, quality, msg);
            m_dropDic[targetID] = element;
        }
        else
        {
            Logger.LogWarning("Exist targetID : " + targetID.ToString());
        }
    }

    /// <summary>
    /// The Unity object check skips destroying a hint whose object is already gone, but the
    /// dictionary entry is removed either way.
    /// </summary>
    private void RemoveDropHint(ulong targetID)
    {
        DropHintElement element = null;

        if (m_dropDic.TryGetValue(targetID, out element))
        {
            if (element)
            {
                UnityEngine.Object.Destroy(element.gameObject);
            }
            m_dropDic.Remove(targetID);
        }
    }

    /// <summary>
    /// Reuses the bubble for this actor ID, so new dialog replaces the old text instead of stacking
    /// bubbles.
    /// </summary>
    private void AddChatBubbe(Camera gameCamera, Transform target, uint targetID, string dialog)
    {
        if (!Defines.ACTIVE_BATTLE_BOTH)
        {
            return;
        }

        DropHintElement element = GetChatBubbe(targetID);
        element.SetCameras(gameCamera, m_uiCamera, target, false, E_UI_ITEMS_QUALITY.White, dialog);
    }

    private DropHintElement GetChatBubbe(uint targetID)
    {
        DropHintElement element = null;
        if (!m_ChatBubbeDic.TryGetValue(targetID, out element))
        {
            Transform clone = GetChatBubbleClone();
            element = clone.GetComponent<DropHintElement>();
            m_ChatBubbeDic[targetID] = element;
        }

        return element;
    }

    private void RemoveChatBubbe(uint targetID)
    {
        DropHintElement element = null;

        if (m_ChatBubbeDic.TryGetValue(targetID, out element))
        {
            if (element)
            {
                UnityEngine.Object.Destroy(element.gameObject);
            }
            m_ChatBubbeDic.Remove(targetID);
        }
    }

    #region FindChildTool

    /// <summary>
    /// Enemy bars are parented under m_parent and friend bars under m_PlayerHpRoot. The local
    /// transform is reset so the follow logic starts from the parent's origin.
    /// </summary>
    private Transform GetHPViewClone(bool enemy)
    {
        Transform clone = Instantiate(m_accessor.m_HPViewPrototype) as Transform;
        clone.gameObject.SetActive(true);
        clone.parent = enemy ? m_parent : m_accessor.m_PlayerHpRoot;
        clone.localPosition = Vector3.zero;
        clone.localRotation = Quaternion.identity;
        clone.localScale = Vector3.one;

        return clone;
    }

    private Transform GetPlayViewClone()
    {
        Transform clone = Instantiate(m_accessor.m_PlayerProtorype) as Transform;
        clone.gameObject.SetActive(true);
        clone.parent = m_accessor.m_PlayerHpRoot;
        clone.localPosition = Vector3.zero;
        clone.localRotation = Quaternion.identity;
        clone.localScale = Vector3.one;

        return clone;
    }

    private Transform GetDropHintClone()
    {
        Transform clone = Instantiate(m_accessor.m_dropHint) as Transform;
        clone.gameObject.SetActive(true);
        clone.parent = m_accessor.m_DropHintRoot;
        clone.localPosition = Vector3.zero;
        clone.localRotation = Quaternion.identity;
        clone.localScale = Vector3.one;

        return clone;
    }

    private Transform GetChatBubbleClone()
    {
        Transform clone = Instantiate(m_accessor.m_ChatBubble) as Transform;
        clone.gameObject.SetActive(true);
        clone.parent = m_parent;
        clone.localPosition = Vector3.zero;
        clone.localRotation = Quaternion.identity;
        clone.localScale = Vector3.one;

        return clone;
    }

    private Transform GetTimeCoolDownClone()
    {
        Transform clone = Instantiate(m_accessor.m_TimeCoolDownProtorype) as Transform;
        clone.gameObject.SetActive(true);
        clone.parent = m_parent;
        clone.localPosition = Vector3.zero;
        clone.localRotation = Quaternion.identity;
        clone.localScale = Vector3.one;

        return clone;
    }

    /// <summary>
    /// Public because CastQuarztElement calls it through the singleton. The clone starts 6 units
    /// above the parent's origin.
    /// </summary>
    public Transform GetQuartzClone()
    {
        Transform clone = Instantiate(m_accessor.m_QuartzProtorype) as Transform;
        clone.gameObject.SetActive(true);
        clone.parent = m_parent;
        clone.localPosition = new UnityEngine.Vector3(0, 6, 0);
        clone.localRotation = Quaternion.identity;
        clone.localScale = Vector3.one;

        return clone;
    }
    #endregion

    private void HandleHideQuesWorldBoss()
    {
        m_accessor.m_questionPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the question with both options. Korean localization shows the options as given; other
    /// languages prefix each with a string-table label. When the timer ends, the handler is told
    /// the time is up and the panel hides.
    /// </summary>
    private void HandleShowQuesWorldBoss(Question ques, uint time)
    {
        m_accessor.m_questionPanel.gameObject.SetActive(true);
        UIVisitor quesVisitor = m_accessor.m_questionPanel.GetComponent<UIVisitor>();
        quesVisitor.labels[0].text = ques.question;

        switch (LocalizationRectiflerBase.CurLocaliztionType)
        {
            case E_LocalizationType.Korean:
                {
                    quesVisitor.labels[1].text = ques.optionO;
                    quesVisitor.labels[2].text = ques.optionX;
                    break;
                }

            default:
                {
                    quesVisitor.labels[1].text = GUIHelper.ParseStringTable(1050299) + ques.optionO;
                    quesVisitor.labels[2].text = GUIHelper.ParseStringTable(1050300) + ques.optionX;
                    break;
                }
        }

        TimeCoolDown timecool = TimeCoolDown.Begin(m_accessor.m_questionTimerlbl, time);
        timecool.OnFinish = delegate () {
            GUIGlobalEventHandler.Instance().QuestionTimerFinish();
            m_accessor.m_questionPanel.gameObject.SetActive(false);
        };
    }

    /// <summary>
    /// Reads two buff slots. A slot counts as present when its description is non-empty, and the
    /// placeholder label shows only when neither is. Percent labels take the first digit run from
    /// the description plus "%", so "Atk+20%" shows "20%". Names are the first four characters.
    /// Costs are formatted and stored, and a success or failure effect plays only while the detail
    /// panel is open.
    /// </summary>
    private void HandleRefreshBuffWorldBoss(WorldBossBuff[] buffs, WorldBossBuffCost cost, bool result)
    {
        bool hasActive = m_accessor.m_worldBossBuff.gameObject.activeSelf;
        if (!hasActive)
            m_accessor.m_worldBossBuff.gameObject.SetActive(true);

        bool hasBuff = (buffs[0].buffDesc != string.Empty || buffs[1].buffDesc != string.Empty);
        bool hasBuff1 = buffs[0].buffDesc != string.Empty;
        bool hasBuff2 = buffs[1].buffDesc != string.Empty;
        m_accessor.m_wbBuffOuterLbls[0].enabled = hasBuff1;
        m_accessor.m_wbBuffOuterLbls[1].enabled = hasBuff2;
        m_accessor.m_wbBuffOuterLbls[2].enabled = !hasBuff;

        GUIHelper.ShowActive(m_accessor.m_wbBuffInnerLbls[4].transform, hasBuff1);
        GUIHelper.ShowActive(m_accessor.m_wbBuffInnerLbls[5].transform, hasBuff2);
        GUIHelper.ShowActive(m_accessor.m_wbBuffInnerLbls[6].transform, !hasBuff);

        m_accessor.m_bufSmallIcons[0].enabled = hasBuff1;
        m_accessor.m_bufSmallIcons[1].enabled = hasBuff2;

        if (hasBuff)
        {
            if (hasBuff1)
            {
                m_accessor.m_wbBuffOuterLbls[0].text = GetNumInStr(buffs[0].buffDesc) + "%";
                m_accessor.m_wbBuffInnerLbls[0].text = GetNumInStr(buffs[0].buffDesc) + "%";
                m_accessor.m_wbBuffInnerLbls[4].text = GetBuffName(buffs[0].buffDesc);
            }

            if (hasBuff2)
            { 
                m_accessor.m_wbBuffInnerLbls[1].text = GetNumInStr(buffs[1].buffDesc) + "%";
                m_accessor.m_wbBuffOuterLbls[1].text = GetNumInStr(buffs[1].buffDesc) + "%";
                m_accessor.m_wbBuffInnerLbls[5].text = GetBuffName(buffs[1].buffDesc);
            }
        }

        m_accessor.m_wbBuffInnerLbls[2].text = ConvertNumToCH(cost.goldCost);
        m_accessor.m_wbBuffInnerLbls[3].text = ConvertNumToCH(cost.crystalCost);

        m_BuyBuffGoldCost = cost.goldCost;
        m_BuyBuffCrystalCost = cost.crystalCost;

        bool buffListEmpty = string.IsNullOrEmpty(buffs[0].buffName) && string.IsNullOrEmpty(buffs[1].buffName);

        if (m_accessor.m_wbBuffInner.gameObject.activeSelf)
        {
            if (result)
                GUIHelper.PlayVFX(GUIHelper.m_successVFXPath, m_accessor.m_vfxRootBuf, Vector3.one, Vector3.zero, 1);
            else
                GUIHelper.PlayVFX(GUIHelper.m_failVFXPath, m_accessor.m_vfxRootBuf, Vector3.one, Vector3.zero, 1);
        }
    }

    private string ConvertNumToCH(int num)
    {
        return GUIHelper.FormatNumStr(num);
    }

    /// <summary>
    /// Returns the first run of digits, or an empty string when the input is empty or contains no
    /// digits. Regex exceptions are logged and yield an empty string.
    /// </summary>
    private string GetNumInStr(string str)
    {
        if (string.IsNullOrEmpty(str))
            return string.Empty;
        try
        {
            Match mh = Regex.Match(str, @"\d+");
            return mh.Value;
        }
        catch (System.Exception e)
        {
            Logger.LogException(e);
            return string.Empty;
        }
    }
    private string GetBuffName(string str)
    {
        return str.Substring(0, 4);
    }

    /// <summary>
    /// Disabling turns both buttons off. Enabling re-checks each against the player's funds, so a
    /// gold cost of 500 with 300 gold leaves the gold button disabled.
    /// </summary>
    private void HandleSetBuffBuyBtnEnable(bool enable)
    {
        this.EnableButton(m_accessor.m_bufGoldBtn.transform, enable);
        this.EnableButton(m_accessor.m_bufCrystalBtn.transform, enable);

        if (enable)
        {
            if (this.m_BuyBuffGoldCost > MyPlayerInfo.Instance().MyAssetProperty.gold)
            {
                this.EnableButton(m_accessor.m_bufGoldBtn.transform, false);
            }
            else
            {
                this.EnableButton(m_accessor.m_bufGoldBtn.transform, true);
            }

            if (this.m_BuyBuffCrystalCost > (long)MyPlayerInfo.Instance().MyAssetProperty.totalCrystal)
            {
                this.EnableButton(m_accessor.m_bufCrystalBtn.transform, false);
            }
            else
            {
                this.EnableButton(m_accessor.m_bufCrystalBtn.transform, true);
            }
        }
    }

    /// <summary>
    /// Makes the correct-answer counter visible and shows the count.
    /// </summary>
    private void HandleRefreshWorldBossCurrectQuestionCount(int questionCount)
    {
        GUIHelper.ShowActive(m_accessor.m_correctQuestion, true);
        m_accessor.m_lblCorrectQuestion.text = questionCount.ToString();
    }

    /// <summary>
    /// Reuses the tower wave banner for the answer result: white for correct, black for wrong,
    /// played through OrdinaryWaveAnim.
    /// </summary>
    private void HandleWorldBossQuestionResultCallback(bool isCorrect)
    {
        m_accessor.m_spWave.height = 380;
        m_accessor.m_spWave.color = isCorrect ? Color.white : Color.black;
        m_accessor.m_lblTowerWave.spacingX = -2;
        m_accessor.m_lblTowerWave.text = isCorrect ? GUIHelper.ParseStringTable(1050301) : GUIHelper.ParseStringTable(1050302);
        StartCoroutine(OrdinaryWaveAnim());
    }

    /// <summary>
    /// A change of 0 pops nothing.
    /// </summary>
    private void HandleWorldBossHUDPop(int change, int curHP ,float percent, float frequency, int curPlayerNum)
    {
        Logger.Log("【HandleWorldBossHUDPop】 frequency：" + frequency + " curPlayerNum：" + curPlayerNum + " change：" + change);
        if (change == 0)
            return;

        StartCoroutine(BossHUDPopAnim(change, percent,frequency, curPlayerNum));
    }

    /// <summary>
    /// Below 10 players there is one pop per player. Otherwise the boss percent picks the count:
    /// 0.75 to 1 gives 10, above 0.15 and below 0.75 gives 15, and anything else 25. Each pop is
    /// change / players * factor / 100 in integer math, with factor drawn from 80 to 250: 10000
    /// across 20 players at factor 120 shows 600.
    /// </summary>
    private IEnumerator BossHUDPopAnim(int change , float percent , float frequency ,int curPlayerNum)
    {
        int times = 0;

        if (curPlayerNum < PRE_CREATE_FONT_HINT_LOACL)
        {
            times = curPlayerNum;
        }
        else
        {
            if (percent >= 0.75 && percent <= 1)
                times = PRE_CREATE_FONT_HINT_LOACL;
            else if( percent > 0.15 && percent < 0.75)
                times = PRE_CREATE_FONT_HINT_ENEMY;
            else
                times = 25;
        }

        System.Random rd = new System.Random();
        for (int i = 0; i < times; i++)
        {
            int factor = rd.Next(80, 251);
            int popDamage = change / curPlayerNum * factor / 100;
            m_accessor.m_bossHUDText.Add(popDamage, Color.black, 0.2f);
            // Fewer than 10 pops are spaced frequency/10 apart, so 5 pops at frequency 2 take 1 s.
            // Ten or more are spaced frequency/times so they span one frequency period.
            if (times < PRE_CREATE_FONT_HINT_LOACL)
                yield return new WaitForSeconds(frequency / 10);
            else
                yield return new WaitForSeconds(frequency / times);
        }
        yield return null;
    }

    /// <summary>
    /// A preparation time of -1 means the fight is already running, so only the main timer starts,
    /// and only when time remains. Otherwise the preparation countdown runs first and then starts
    /// the main timer with the remainder: 30 s of preparation with 600 s total leaves 570 s.
    /// </summary>
    private void HandlerShowWorldBossTimer(int bossPreparingSeconds, int leftEndSeconds)
    {
        if (bossPreparingSeconds != -1)
        {
            GUIHelper.ShowActive(m_accessor.m_bossBeginTimer.transform, true);
            TimeCoolDown timeCoolDown = TimeCoolDown.Begin(m_accessor.m_lblBossBeginTimer, (uint)bossPreparingSeconds);
            timeCoolDown.mTimeType = TimeCoolDown.TimeType.FormatCountDown;
            timeCoolDown.OnFinish = delegate {
                GUIHelper.ShowActive(m_accessor.m_bossBeginTimer, false);
                GUIHelper.ShowActive(ComponentSingleton<MainBattleUI>.Ins.m_accessor.m_transTimer, true);
                TimeCoolDown mainTimer = TimeCoolDown.Begin(ComponentSingleton<MainBattleUI>.Ins.m_accessor.m_lblTimer, (uint)(leftEndSeconds - bossPreparingSeconds));
                mainTimer.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;
            };
        }
        else
        {
            if (leftEndSeconds > 0)
            {
                GUIHelper.ShowActive(ComponentSingleton<MainBattleUI>.Ins.m_accessor.m_transTimer, true);
                TimeCoolDown mainTimer = TimeCoolDown.Begin(ComponentSingleton<MainBattleUI>.Ins.m_accessor.m_lblTimer, (uint)leftEndSeconds);
                mainTimer.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;
            }
        }
    }

    private void HandlerShowWorldBossCountDown(int seconds)
    {
        // Plays a countdown from 3.
        PlayBossStartCountDown(3);
    }


    /// <summary>
    /// Copies the countdown widgets from the accessor, shows the root and sets its alpha to 1 at
    /// once. BossCountDescAnim later starts the number sequence.
    /// </summary>
    private void PlayBossStartCountDown(int seconds)
    {
        m_TransBossCountDown = m_accessor.m_TransBossCountDown;
        m_spBossCountDown = m_accessor.m_spBossCountDown;
        m_spZDKS = m_accessor.m_spZDKS;
        m_spBossCountLight = m_accessor.m_spBossCountLight;
        m_texFight = m_accessor.m_texFight;
        GUIHelper.ShowActive(m_TransBossCountDown, true);
        TweenAlpha.Begin(m_TransBossCountDown.gameObject, 0f, 1f);
        StartCoroutine(BossCountDescAnim(seconds));
    }

    /// <summary>
    /// For each number from seconds down to 1, it sets sprite "djs" plus the number and scales it
    /// from 50 to 2 over 10 frames. It then grows to 3, 4.33 and 6 over 3, 4 and 5 frames while
    /// fading out. Waits total 17 frames plus (0.8 s minus 17 frames), so each number lasts 0.8 s.
    /// After the final number the fight texture pops in, a flash plays, and the texture fades out.
    /// </summary>
    IEnumerator BossStartCountDownAnim(int seconds)
    {
        yield return null;
        bool bContinue = true;
        float durShow =10f * GUIHelper.SPF;
        while (bContinue)
        {
            for (int i = seconds; i >= 1; --i)
            {
                //respin
                {
                    this.m_spBossCountDown.spriteName = "djs" + i.ToString();                
                    TweenScale.Begin(m_spBossCountDown.gameObject, durShow, new Vector3(2f, 2f, 2f)).from = new Vector3(50, 50, 50);
                    TweenAlpha.Begin(m_spBossCountDown.gameObject, durShow, 1f).from = 1f;
                    yield return new WaitForSeconds(durShow);
                }
                //spinEffect
                {
                    TweenScale.Begin(m_spBossCountDown.gameObject, 3f * GUIHelper.SPF, new Vector3(3f, 3f, 3f));
                    yield return new WaitForSeconds(3f * GUIHelper.SPF);
                    TweenScale.Begin(m_spBossCountDown.gameObject, 4f * GUIHelper.SPF, new Vector3(4.33f, 4.33f, 4.33f));
                    yield return new WaitForSeconds(4f * GUIHelper.SPF);
                    TweenScale.Begin(m_spBossCountDown.gameObject, 5f * GUIHelper.SPF, new Vector3(6f, 6f, 6f));
                    TweenAlpha.Begin(m_spBossCountDown.gameObject, 5f * GUIHelper.SPF, 0f);
                    if (i == 1)
                    {           
                        yield return new WaitForSeconds(0.2f);
                        TweenAlpha.Begin(m_texFight.gameObject, 5f * GUIHelper.SPF, 1f).from = 0;
                        TweenScale.Begin(m_texFight.gameObject, 5f * GUIHelper.SPF, new Vector3(1.1f, 1.1f, 1.1f)).from = Vector3.zero; 
                        yield return new WaitForSeconds(5f * GUIHelper.SPF);
                        TweenScale.Begin(m_texFight.gameObject, 5f * GUIHelper.SPF, Vector3.one);                         
                        GUIHelper.PlayVFXByName("ui_flash07", m_TransBossCountDown, new Vector3(150f, 150f, 150f), Vector3.zero, 2);
                        yield return new WaitForSeconds(10f * GUIHelper.SPF);
                        TweenAlpha.Begin(m_texFight.gameObject, 3f * GUIHelper.SPF, 0f).from = 1f;
                        TweenScale.Begin(m_texFight.gameObject, 3f * GUIHelper.SPF, new Vector3(2, 2, 2));
                        yield return new WaitForSeconds(0.8f - 17f * GUIHelper.SPF - 0.2f);
                    }
                    else {
                        yield return new WaitForSeconds(0.8f - 17f * GUIHelper.SPF);
                    }
                }

            }
            bContinue = false;
        }
    }

    /// <summary>
    /// After 0.5 s the banner slides in from x -500, fades in and widens while a light flashes
    /// behind it. Eleven frames later the number countdown starts, and four frames after that the
    /// banner leaves toward x 500 and fades.
    /// </summary>
    IEnumerator BossCountDescAnim(int seconds)
    {
        yield return new WaitForSeconds(0.5f);
        TweenPosition.Begin(m_spZDKS.gameObject, 10f * GUIHelper.SPF, new Vector3(0f, 0f, 0f)).from = new Vector3(-500f, 0f, 0f);
        TweenAlpha.Begin(m_spZDKS.gameObject, 10f * GUIHelper.SPF, 1f).from = 0;
        TweenScale.Begin(m_spZDKS.gameObject, 8f * GUIHelper.SPF, new Vector3(2.36f, 1f, 1f));
        yield return new WaitForSeconds(5f * GUIHelper.SPF);
        TweenAlpha.Begin(m_spBossCountLight.gameObject, 5f * GUIHelper.SPF, 1f);
        yield return new WaitForSeconds(3f * GUIHelper.SPF);
        TweenScale.Begin(m_spZDKS.gameObject, 2f * GUIHelper.SPF, new Vector3(1.5f, 1.5f, 1.5f));
        yield return new WaitForSeconds(2f * GUIHelper.SPF);
        TweenAlpha.Begin(m_spBossCountLight.gameObject, 5f * GUIHelper.SPF, 0f);
        yield return new WaitForSeconds(GUIHelper.SPF);

        StartCoroutine(BossStartCountDownAnim(seconds));

        yield return new WaitForSeconds(4f * GUIHelper.SPF);
        TweenPosition.Begin(m_spZDKS.gameObject, 5f * GUIHelper.SPF, new Vector3(500f, 0f, 0f));
        TweenAlpha.Begin(m_spZDKS.gameObject, 5f * GUIHelper.SPF, 0f);
        TweenScale.Begin(m_spZDKS.gameObject, 5f * GUIHelper.SPF, new Vector3(3.86f, 1.5f, 1.5f));
    }

    /// <summary>
    /// Tweens every UIWidget under root, the root's own included, to the given alpha over dur. A
    /// null root is ignored.
    /// </summary>
    public static void AlphaGradual(Transform root, float dur, float alpha)
    {
        if (root == null)
            return;

        UIWidget[] componse = root.GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < componse.Length; ++i)
        {
            TweenAlpha.Begin(componse[i].gameObject, dur, alpha);
        }
    }

    private void WBHaveBuffOnClick(GameObject go)
    {
        GUIHelper.ShowActive(m_accessor.m_wbBuffInner, true);
    }

    private void WBCloseBtnOnClick(GameObject go)
    {
        GUIHelper.ShowActive(m_accessor.m_wbBuffInner, false);
    }

    private void WBCrystalBtnOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().BuffCrystalBtnCallBack(go);
    }

    private void WBGoldBtnOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().BuffGoldBtnCallBack(go);
    }

    /// <summary>
    /// Toggles the UIButton found on the given transform through GUIHelper.
    /// </summary>
    private void EnableButton(Transform trans, bool enabled)
    { 
        GUIHelper.SetButtonActive(enabled, trans.GetComponent<UIButton>());
    }

    /// <summary>
    /// Shows the opening countdown panel with the given number.
    /// </summary>
    public void ShowOpeningCountDown(int iTime)
    {
        m_accessor.m_CountDown.gameObject.SetActive(true);
        m_accessor.m_lblCountDown.text = iTime.ToString();
    }

    /// <summary>
    /// Writes the layer and wave labels. The last wave plays the boss zoom and the red background
    /// pulse together; other waves play the ordinary banner. Exceptions from starting these
    /// animations are logged instead of propagated.
    /// </summary>
    private void RefreshCurTower(int layer, int wave, bool isLast)
    {
        m_accessor.m_towerLabel.enabled = true;
        m_accessor.m_towerLabel.text = string.Format(GUIHelper.ParseStringTable(1050303), layer);
        m_accessor.m_lblTowerWave.text = string.Format(GUIHelper.ParseStringTable(1050304), wave);
        try
        {
            if (isLast)
            {
                this.bossBgSp = m_accessor.m_bossBgSp;
                this.bossSp = m_accessor.m_bossSp;
                this.redBgSp = m_accessor.m_bossWaveRedBgSp;
                this.bossWave = m_accessor.m_bossWave;
                StartCoroutine(BossWaveAnim());
                StartCoroutine(BossWaveRedBgAnim());
            }
            else
            {
                StartCoroutine(OrdinaryWaveAnim());
            }
        }
        catch (System.Exception e)
        {
            Logger.Log(e.Message);
        }
    }

    /// <summary>
    /// Scales are reset to 1 first because the previous run left the label at 3 and the panel at 2.
    /// The label fades in over 8 frames and the panel at frame 3, both hold until about frame 30,
    /// then each fades while growing.
    /// </summary>
    IEnumerator OrdinaryWaveAnim()
    {
        m_accessor.m_lblTowerWave.transform.localScale = Vector3.one;
        m_accessor.m_spWave.transform.localScale = Vector3.one;

        TweenAlpha.Begin(m_accessor.m_lblTowerWave.gameObject, 8 * spf, 1);

        yield return new WaitForSeconds(3 * spf);

        TweenAlpha.Begin(m_accessor.m_spWave.gameObject, 10 * spf, 1);
        yield return new WaitForSeconds(27 * spf);

        TweenAlpha.Begin(m_accessor.m_lblTowerWave.gameObject, 6 * spf, 0);
        TweenScale.Begin(m_accessor.m_lblTowerWave.gameObject, 6 * spf, new Vector3(3, 3, 3));

        yield return new WaitForSeconds(5 * spf);

        TweenAlpha.Begin(m_accessor.m_spWave.gameObject, 9 * spf, 0);
        TweenScale.Begin(m_accessor.m_spWave.gameObject, 9 * spf, new Vector3(2, 2, 2));
    }

    /// <summary>
    /// The background and boss icon zoom in from 10x and 20x over 12 frames, with the boss sound at
    /// frame 6. Both then pulse through several short scale steps, and finally zoom to 20x while
    /// fading out.
    /// </summary>
    IEnumerator BossWaveAnim()
    {
        yield return null;

        TweenAlpha.Begin(bossBgSp.gameObject, 12 * spf, 1);
        TweenScale.Begin(bossBgSp.gameObject, 12 * spf, new Vector3(2, 2, 2)).from = new Vector3(10,10,10);
        TweenScale.Begin(bossSp.gameObject, 12 * spf, new Vector3(3.385f, 3.385f, 3.385f)).from = new Vector3(20,20,20);
        TweenAlpha.Begin(bossSp.gameObject, 12 * spf, 1);

        yield return new WaitForSeconds(6 * spf);
        GUISFXHelper.PlaySFX(E_SfxType.qianchongta_boss);
        yield return new WaitForSeconds(6 * spf);

        TweenScale.Begin(bossSp.gameObject, spf, new Vector3(2, 2, 2));
        TweenScale.Begin(bossBgSp.gameObject, spf, new Vector3(2.25f, 2.25f, 2.25f));
        yield return new WaitForSeconds(spf);
        TweenScale.Begin(bossSp.gameObject, spf, new Vector3(2.25f, 2.25f, 2.25f));
        TweenScale.Begin(bossBgSp.gameObject, spf, new Vector3(2.5f, 2.5f, 2.5f));
        yield return new WaitForSeconds(spf);
        TweenScale.Begin(bossSp.gameObject, spf, new Vector3(2.5f, 2.5f, 2.5f));
        TweenScale.Begin(bossBgSp.gameObject, spf, new Vector3(2.25f, 2.25f, 2.25f));
        yield return new WaitForSeconds(spf);
        TweenScale.Begin(bossSp.gameObject, spf, new Vector3(2.25f, 2.25f, 2.25f));
        TweenScale.Begin(bossBgSp.gameObject, spf, new Vector3(2f, 2f, 2f));
        yield return new WaitForSeconds(spf);
        TweenScale.Begin(bossSp.gameObject, spf, new Vector3(2f, 2f, 2f));
        yield return new WaitForSeconds(8 * spf);

        TweenScale.Begin(bossSp.gameObject, 4 * spf, new Vector3(1.5f, 1.5f, 1.5f));
        yield return new WaitForSeconds(4 * spf);
        TweenScale.Begin(bossSp.gameObject, 5 * spf, new Vector3(2.5f, 2.5f, 2.5f));
        yield return new WaitForSeconds(2 * spf);
        TweenScale.Begin(bossBgSp.gameObject, 3 * spf, new Vector3(2.5f, 2.5f, 2.5f));
        yield return new WaitForSeconds(3 * spf);

        TweenScale.Begin(bossSp.gameObject, 5 * spf, new Vector3(2, 2, 2));
        TweenScale.Begin(bossBgSp.gameObject, 4 * spf, new Vector3(2, 2, 2));
        yield return new WaitForSeconds(9 * spf);

        TweenScale.Begin(bossSp.gameObject, 3 * spf, new Vector3(1.8f, 1.8f, 1.8f));
        yield return new WaitForSeconds(3 * spf);
        TweenScale.Begin(bossSp.gameObject, 5 * spf, new Vector3(2.5f, 2.5f, 2.5f));
        yield return new WaitForSeconds(2 * spf);
        TweenScale.Begin(bossBgSp.gameObject, 3 * spf, new Vector3(2.5f, 2.5f, 2.5f));
        yield return new WaitForSeconds(3 * spf);
        TweenScale.Begin(bossSp.gameObject, 5 * spf, new Vector3(2, 2, 2));
        TweenScale.Begin(bossBgSp.gameObject, 5 * spf, new Vector3(2, 2, 2));
        yield return new WaitForSeconds(14 * spf);

        TweenScale.Begin(bossBgSp.gameObject, 23 * spf, new Vector3(20, 20, 20));
        TweenAlpha.Begin(bossBgSp.gameObject, 10 * spf, 0);

        yield return new WaitForSeconds(spf);
        TweenScale.Begin(bossSp.gameObject, 23 * spf, new Vector3(20, 20, 20));
        yield return new WaitForSeconds(2 * spf);
        TweenAlpha.Begin(bossSp.gameObject, 10 * spf, 0);
    }

    /// <summary>
    /// Pulses the red background three times up to 0.5 alpha, holding near 0.45 before each fade,
    /// ending with a 31-frame fade to 0.
    /// </summary>
    IEnumerator BossWaveRedBgAnim()
    {
        yield return new WaitForSeconds(spf);

        TweenAlpha.Begin(redBgSp.gameObject, 9 * spf, 0.5f).from = 0;
        yield return new WaitForSeconds(9 * spf);
        TweenAlpha.Begin(redBgSp.gameObject, 10 * spf, 0.45f);
        yield return new WaitForSeconds(10 * spf);
        TweenAlpha.Begin(redBgSp.gameObject, 13 * spf, 0);

        yield return new WaitForSeconds(13 * spf);
        TweenAlpha.Begin(redBgSp.gameObject, 3 * spf, 0.5f);
        yield return new WaitForSeconds(3 * spf);
        TweenAlpha.Begin(redBgSp.gameObject, 4 * spf, 0.45f);
        yield return new WaitForSeconds(4 * spf);
        TweenAlpha.Begin(redBgSp.gameObject, 15 * spf, 0);

        yield return new WaitForSeconds(15 * spf);
        TweenAlpha.Begin(redBgSp.gameObject, 3 * spf, 0.5f);
        yield return new WaitForSeconds(3 * spf);
        TweenAlpha.Begin(redBgSp.gameObject, 4 * spf, 0.45f);
        yield return new WaitForSeconds(4 * spf);
        TweenAlpha.Begin(redBgSp.gameObject, 6 * spf, 0.3f);
        yield return new WaitForSeconds(3 * spf);
        TweenAlpha.Begin(redBgSp.gameObject, 9 * spf, 0.4f);
        yield return new WaitForSeconds(9 * spf);
        TweenAlpha.Begin(redBgSp.gameObject, 10 * spf, 0.5f);
        yield return new WaitForSeconds(10 * spf);
        TweenAlpha.Begin(redBgSp.gameObject, 31 * spf, 0);
    }

    /// <summary>
    /// Reuses the tower wave banner to show the nearby-monster message.
    /// </summary>
    private void BattleHUDUI_OnMonsterNearInfo(string strInfo)
    {
        m_accessor.m_lblTowerWave.text = strInfo;
        StartCoroutine(OrdinaryWaveAnim());
    }
    /// <summary>
    /// Plays the job's out-of-mana voice line. Jobs not listed in GetLowMpvoice get an empty name
    /// and no voice.
    /// </summary>
    private void SetPlayerLowMp(Camera gameCamera, Transform target)
    {
        string voice = GetLowMpvoice(MyPlayerInfo.Instance().JobType);
        if (!string.IsNullOrEmpty(voice))
        {
            Logger.Log("PlayVoice : " + voice);
            BattleHelper.PlayVoice(voice);
        }
    }
    private string GetLowMpvoice(int jobType)
    {
        switch (jobType)
        {
            case (int)EJOB.ARCHR: return "A_NoMana";
            case (int)EJOB.WIZARD: return "M_NoMana";
            case (int)EJOB.SPEARMM: return "W_NoMana";
            case (int)EJOB.ASSASSIN: return "C_NoMana";
        }
        return string.Empty;
    }

    private void PlayerLowMpCallBack()
    {
        _lowMpEffecting = !_lowMpEffecting;
    }

    /// <summary>
    /// Each indicator method forwards to the accessor's indicator component and does nothing before
    /// the accessor is set.
    /// </summary>
    public void ShowEnemyIndicator(Camera worldCam, uint uiID, Transform enemy)
    {
        if (m_accessor != null)
            m_accessor.m_EnemyIndicator.ShowEnemyIndicator(worldCam, uiID, enemy);
    }

    public void RemoveEnemyIndicator(uint uiID)
    {
        if (m_accessor != null)
            m_accessor.m_EnemyIndicator.RemoveEnemyIndicator(uiID);
    }
    public void ShowPVPIndicator(Camera worldCam, uint uiID, Transform target, UIEnemyIndicator.E_INDICATOR_PVP_TYPE type, E_JOB_TYPE job, string buffIcon = "")
    {
        if (m_accessor != null)
        {
            m_accessor.m_PVPIndicator.ShowPVPIndicator(worldCam, uiID, target, type, job, buffIcon);
        }
    }

    public void ChangeIndicatorHead(uint uiID,UIEnemyIndicator.E_INDICATOR_PVP_TYPE type,E_JOB_TYPE job)
    {
        if (m_accessor != null)
        {
              m_accessor.m_PVPIndicator.ChangeIndicatorHead(uiID,type,job);
        }
    }

    public void RemovePVPIndicator(uint uiID)
    {
        if (m_accessor != null)
        {
            m_accessor.m_PVPIndicator.RemoveEnemyIndicator(uiID);
        }
    }
    #region Boss名字
    /// <summary>
    /// The name banner shows only when ACTIVE_BATTLE_BOTH is on. The close timer still starts and
    /// MainBattleUI is still hidden either way.
    /// </summary>
    public void ShowBossName(string strName, float fDuration)
    {
        if (Defines.ACTIVE_BATTLE_BOTH)
        {
            m_accessor.m_BossShow.gameObject.SetActive(true);
            m_accessor.m_lblBossName.text = strName;

            m_accessor.m_BossShowTweenAlpha.ResetToBeginning();
            m_accessor.m_BossShowTweenAlpha.PlayForward();
            m_accessor.m_BossShowTweenPosition.ResetToBeginning();
            m_accessor.m_BossShowTweenPosition.PlayForward();
        }

        this.StartCoroutine(this._CloseBossShow(fDuration));
  
        //隐藏倒计时
        if (ComponentSingleton<MainBattleUI>.Ins.IsShow)
        {
            ComponentSingleton<MainBattleUI>.Ins.Hide(false);
        }
    }
    /// <summary>
    /// After the delay the banner hides and MainBattleUI is shown again, except in Abyss levels.
    /// </summary>
    private IEnumerator _CloseBossShow(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        m_accessor.m_BossShow.gameObject.SetActive(false);

        //设置英雄战场的血条不出现boss字样
        if (GameStatePlay.Instance().GetLevelType() != ELevelType.Abyss)
        {
            ComponentSingleton<MainBattleUI>.Ins.Show();
        }
    }
    #endregion

    #region DataSpacetime

    /// <summary>
    /// Destroys each marker object, then nulls the list so the next ShowDS starts a new one.
    /// </summary>
    private void ClearDS() 
    {
        if(null == _battleHUDUIHurt)
        {
            return;
        }
        for (int i = 0; i < _battleHUDUIHurt.Count; ++i)
        {
            if(null != _battleHUDUIHurt[i] && null != _battleHUDUIHurt[i].gameObject)
            {
                  Destroy(_battleHUDUIHurt[i].gameObject);
            }
        }
        _battleHUDUIHurt.Clear();
        _battleHUDUIHurt = null;
    }

    /// <summary>
    /// 展示血条警示时空之伤
    /// </summary>
    /// <param name="target"></param>
    /// <param name="type">0.史诗打击 1.致命一击 2.范围伤害 3.bossATK</param>
    private void ShowDS(Camera gameCamera, Transform target, EBattleRoleDB type)
    {
        if (!Defines.ACTIVE_BATTLE_HUD)
        {
            return;
        }

        if (target == null || m_accessor.m_BattleHUDUIHurt == null)
        {
            return;
        }

        if (_battleHUDUIHurt == null) _battleHUDUIHurt = new List<BattleHUDUIHurt>();
        foreach (BattleHUDUIHurt bhuh in _battleHUDUIHurt)
        {
          if (bhuh.Target == target)
          {
              bhuh.SetInfo(m_uiCamera, gameCamera, target, type);
              return;
          }
        }

        GameObject go = Instantiate(m_accessor.m_BattleHUDUIHurt.gameObject) as GameObject;
        if (null != go)
        {
            go.transform.parent = m_accessor.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.SetActive(true);
            BattleHUDUIHurt bhuh = go.GetComponent<BattleHUDUIHurt>();
            if (null != bhuh)
            {
                bhuh.SetInfo(m_uiCamera, gameCamera, target, type);
                _battleHUDUIHurt.Add(bhuh);
            }
        }
    }
    #endregion

    #region 血色城堡

    void Start()
    {
        // Sets the initial experience easing clock.
        ExpStep_startTime = Time.time;
    }

    void Update()
    {
        // Every 5 seconds of frame time, markers whose targets were destroyed are purged.
        _dsTimeer += Time.deltaTime;
        if (_dsTimeer >= 5)
        {
            ClearCacheHurt();
            _dsTimeer = 0;
        }
        
        // Once flyVfxEnd sets isUpdateSlider, each frame eases from the current displayed value
        // toward the target. With t = elapsed/duration, 0 to 100 at t 0.5 gives 50. When t reaches
        // 1, SmoothStep returns the target exactly, the values match and easing stops.
        if (isUpdateSlider)
        {
            UIVisitor BloodHUDUIVisitor = m_accessor.m_BloodCastleInfoTip.GetComponent<UIVisitor>();
            if (m_currExp != _tagerExp)
            {
                float t = (Time.time - ExpStep_startTime) / ExpStep_duration;
                m_currExp = (int)Mathf.SmoothStep(m_currExp, _tagerExp, t);
            }
            else
            {
                isUpdateSlider = false;
            }
        }
    }
    /// <summary>
    /// The Unity null check also catches destroyed targets. The index steps back after each removal
    /// so the element that shifts into that slot is still checked.
    /// </summary>
    void ClearCacheHurt()
    {
        if(null != _battleHUDUIHurt)
        {
            for(int i = 0; i < _battleHUDUIHurt.Count; ++i)
            {
                if(null == _battleHUDUIHurt[i].Target)
                {
                    Destroy(_battleHUDUIHurt[i].gameObject);
                    _battleHUDUIHurt.RemoveAt(i);
                    --i;
                }
            }
        }
    }

    #region BuffCountDown

    /// <summary>
    /// Each call clones a new countdown following the target. Calls are not de-duplicated by ID,
    /// and RemoveHUDElement destroys one per removal.
    /// </summary>
    private void AddTimeCountDown(Camera gameCamera, Int32 targetID, Transform target, uint leftTime)
    {
        if (!Defines.ACTIVE_BATTLE_BOTH)
        {
            return;
        }

        Transform clone = GetTimeCoolDownClone();
        TimeCountDownElement element = clone.GetComponent<TimeCountDownElement>();

        element.SetCameras(gameCamera, m_uiCamera, targetID, target, leftTime);
        m_timeCountDownList.Add(element);
    }

    /// <summary>
    /// Buff methods forward to the accessor's buff bar, and each does nothing when the accessor or
    /// buff bar is missing.
    /// </summary>
    private void AddBuff(int index, int buffId, float leftTime, bool isBuff)
    {
        if (!Defines.ACTIVE_BATTLE_BOTH)
        {
            return;
        }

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
        }
    }
    #endregion

    /// <summary>
    /// The first cast for an ID creates an element and clones its bar. Later casts for the same ID
    /// restart the existing bar with the new time and keep the original name and target.
    /// </summary>
    private void CastQuarzt(int targetID, string targetName, float castTime, Transform _target, Camera gameCamera)
    {
        if (!Defines.ACTIVE_BATTLE_BOTH)
        {
            return;
        }

        CastQuarztElement element = m_castQuarztElement.Find(x => x.targetID == targetID);
        if (element == null)
        {
            element = new CastQuarztElement();
            if (element != null)
            {
                element.SetQuartz(targetID, targetName, _target, castTime, gameCamera, m_uiCamera);
                m_castQuarztElement.Add(element);
            }
        }
        else
        {
            element.CastQuartz(castTime);
        }
    }

    /// <summary>
    /// Hides every bar that has been created. The elements stay in the list and reuse their bars on
    /// the next cast.
    /// </summary>
    private void DisableAllQuarzt()
    {
        foreach (CastQuarztElement element in m_castQuarztElement)
        {
            if (element == null)
            {
                continue;
            }

            if (element.HasQuartz())
            {
                element.DisActiveQuartz();
            }
        }
    }

    /// <summary>
    /// Unknown IDs are ignored.
    /// </summary>
    private void StopCastQuarzt(int targetID)
    {
        CastQuarztElement element = m_castQuarztElement.Find(x => x.targetID == targetID);
        if (element != null)
        {
            element.StopQuartz();
        }
    }

    /// <summary>
    /// On first display, when the player is not on the escort-or-plunder side, the goblin bar moves
    /// off-screen to y 1000 and the carriage bar to the origin. Both sliders take the raw values,
    /// and labels show them as percents: 0.4567 reads "45.67%".
    /// </summary>
    private void EscortObjChangeNtf(float currHurt, float carriagevalue)
    {
        if (!m_accessor.EscortinfoNode.activeSelf)
        {
            GUIHelper.ShowActive(m_accessor.EscortinfoNode.transform, true);
            if (!GameInfo.Instance().m_isEscortOrPlunder)
            {
                m_accessor.m_GoblinsHPSlider.transform.parent.localPosition = new Vector3(0f, 1000f, 0f);
                m_accessor.m_CarriageHPSlider.transform.parent.localPosition = new Vector3(0f, 0f, 0f);
            }
        }

        m_accessor.m_GoblinsHPSlider.value = currHurt;
        m_accessor.m_CarriageHPSlider.value = carriagevalue;

        UIVisitor escortVisitor = m_accessor.EscortinfoNode.GetComponent<UIVisitor>();
        escortVisitor.labels[0].text = string.Format("{0}%", (currHurt * 100f).ToString("0.00"));
        escortVisitor.labels[1].text = string.Format("{0}%", (carriagevalue * 100f).ToString("0.00"));
    }

    private void setBloodLevelTimeCountDownPause(bool pause)
    {
        if (!Defines.ACTIVE_BATTLE_BOTH)
        {
            return;
        }

        // Does nothing until setBloodLevelTimeCountDown has started a timer.
        if (null != m_currTimeCoolDown)
            m_currTimeCoolDown.Pause(pause);
    }
    /// <summary>
    /// Shows the blood castle panel and starts the timer on label 0. Each call replaces the stored
    /// timer used for pausing.
    /// </summary>
    private void setBloodLevelTimeCountDown(uint leftTime,EventDelegate.Callback cantelbtncallback)
    {
        if (!Defines.ACTIVE_BATTLE_BOTH)
        {
            return;
        }

        if (!m_accessor.m_BloodCastleInfoTip.gameObject.activeSelf)
        {
            GUIHelper.ShowActive(m_accessor.m_BloodCastleInfoTip, true);
        }
        if (null == VloodHUDUIVisitor)
            VloodHUDUIVisitor = m_accessor.m_BloodCastleInfoTip.GetComponent<UIVisitor>();
        m_currTimeCoolDown = TimeCoolDown.Begin(VloodHUDUIVisitor.labels[0], leftTime);
        m_currTimeCoolDown.mTimeType = TimeCoolDown.TimeType.FromateTimeSpan_MSM;
    }
    /// <summary>
    /// Records the new target and restarts the easing clock. Easing waits until flyVfxEnd sets
    /// isUpdateSlider. A target of 0 is written at once so the label resets without easing.
    /// </summary>
    private void BloodupdateAddAcquaredExp(int AllExp, int LevelMonstersExpSum)
    {
        if (!Defines.ACTIVE_BATTLE_BOTH)
        {
            return;
        }

        m_LevelMonstersExpSum = LevelMonstersExpSum;
        ExpStep_startTime = Time.time;
        _tagerExp = AllExp;
        if (AllExp == 0)
        {
            m_currExp = 0;
        }
    }

    private void showBloodyCastleCoffinHurtN01(BloodyCastleCoffinHurtInfo info)
    {
        if (null == VloodHUDUIVisitor)
            VloodHUDUIVisitor = m_accessor.m_BloodCastleInfoTip.GetComponent<UIVisitor>();
        VloodHUDUIVisitor.labels[2].text = string.Format("{0} , {1}", info.playerName, info.totalHurt);
    }

    /// <summary>
    /// Caches the panel's slider on first use. Both branches call flyVfxEnd, so each monster death
    /// starts easing toward the latest experience target.
    /// </summary>
    private void BloodyCastleMonsterDie(Vector3 diepoinnt)
    {
        if (!Defines.ACTIVE_BATTLE_BOTH)
        {
            return;
        }

        Vector3 pos = GUIHelper.WorldToUI(diepoinnt);
        if (null == m_BloodSlider && null != m_accessor && null != m_accessor.m_BloodCastleInfoTip)
        {
            m_BloodSlider = m_accessor.m_BloodCastleInfoTip.GetComponentInChildren<UISlider>();
        }
        if (null != m_BloodSlider)
        {
            flyVfxEnd();
        }
        else
        {
            flyVfxEnd();
        }
    }
    /// <summary>
    /// 创建飞vfx
    /// </summary>
    /// <param name="Vfxname">vfx 名</param>
    /// <param name="statePoint">开始点</param>
    /// <param name="endPos">结束点</param>
    void CreactFlyVfx(string Vfxname, Vector3 statePoint, Vector3 endPos)
    {
        GameObject vfx = GUIHelper.LoadGUIVFX(Vfxname);
        if (null == vfx)
            return;
        vfx.transform.position = statePoint;
        vfx.transform.parent = m_accessor.m_FliVfxNode;
        vfx.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        TweenBezier TB = vfx.AddComponent<TweenBezier>();
        EventDelegate eventDele = new EventDelegate();
        eventDele.target = this;
        eventDele.methodName = "flyVfxEnd";
        TB.onFinished.Add(eventDele);
        TB.from = vfx.transform.localPosition;
        TB.v2 = new Vector3(0f, TB.from.y - endPos.y, 0f);
        TB.v3 = TB.v2 - new Vector3(1f, 0f, 0f);
        TB.to = endPos;
        TB.style = UITweener.Style.Once;
        TB.Play(true);
    }
    /// <summary>
    /// Arms the easing in Update.
    /// </summary>
    void flyVfxEnd()
    {
        isUpdateSlider = true;
    }
    /// <summary>
    /// A finished state pulses label 1 to 1.3x for 0.1 s, swaps the text at the peak and snaps
    /// back. An unfinished state just sets the text.
    /// </summary>
    private void showBloodCastleLevelstate(string value, bool finish)
    {
        if (!Defines.ACTIVE_BATTLE_BOTH)
        {
            return;
        }

        if (null == VloodHUDUIVisitor)
            VloodHUDUIVisitor = m_accessor.m_BloodCastleInfoTip.GetComponent<UIVisitor>();
        StopCoroutine("LabelAnim");
        if (finish)
        {
            StartCoroutine(LabelAnim(VloodHUDUIVisitor.labels[1],value));
        }
        else
        {
            VloodHUDUIVisitor.labels[1].text = value;
        }
    }
    IEnumerator LabelAnim(UILabel label,string msg)
    {
        TweenScale.Begin(label.gameObject, 0.1f, new Vector3(1.3f, 1.3f, 1.3f));
        yield return new WaitForSeconds(0.1f);
        label.text = msg;
        TweenScale.Begin(label.gameObject, 0.01f, new Vector3(1.0f, 1.0f, 1.0f));
    }
    #endregion

    #region 水晶战
    /// <summary>
    /// Creates an anchor that follows the dead boss and plays the speed-line effect on it. Its
    /// late-update callback destroys the anchor once the target Transform is gone.
    /// </summary>
    public void AtachBossDieVFX(Camera gameCamera, Transform target)
    {
        GameObject clone = new GameObject("BossDieVFX" + target.name);
        Transform trans = clone.transform;
        trans.parent = m_accessor.transform;
        trans.localScale = Vector3.one;
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;

        UIFollowTarget uft = clone.AddComponent<UIFollowTarget>();
        uft.gameCamera = gameCamera;
        uft.uiCamera = MenuPlatform.Ins.m_MenuCamera;
        uft.target = target;

        uft.onLateUpdateEvent = delegate()
        {
            if (uft.target == null)
            {
                Destroy(uft.gameObject);
            }
        };

        GUIHelper.PlayVFXByName("ui_speedline", trans, new Vector3(750f, 750f, 1f), Vector3.zero, 0.5f);
    }

    /// <summary>
    /// Reuses the boss start timer panel for the union manor death countdown, blanking its "Label"
    /// child text. On finish it reports through the handler and hides the panel.
    /// </summary>
    public void HandleTimeCountDieInUnionManor(int leftTime)
    {
        GUIHelper.ShowActive(m_accessor.m_bossBeginTimer.transform, true);
        Transform tsLabel = m_accessor.m_bossBeginTimer.transform.FindChild("Label");
        if (null != tsLabel)
        {
            UILabel label = tsLabel.GetComponent<UILabel>();
            if (null != label)
            {
                label.text = string.Empty;
            }
        }

        TimeCoolDown timeCoolDown = TimeCoolDown.Begin(m_accessor.m_lblBossBeginTimer, (uint)leftTime);
        timeCoolDown.mTimeType = TimeCoolDown.TimeType.FormatCountDown;
        timeCoolDown.OnFinish = delegate {
            GUIGlobalEventHandler.Instance().UnionManorDieCallback();
            GUIHelper.ShowActive(m_accessor.m_bossBeginTimer, false);     
        };
    }
    #endregion
}
