/*
 * Drives the main-city HUD: it shows player stats, red-dot hints, timed event entrances and
 * fold-out button panels, and it turns joystick or WASD input into a camera-relative move
 * direction. InitMenuProc checks that the city scene is loaded, binds m_accessor, prepares
 * joystick and touch input, subscribes a long list of global-event handlers and computes the
 * time-window entrances once. DestroyMenuProc removes those handlers and cancels pending Invoke
 * calls. Movement is pulled rather than pushed: UpdateMovedirAndIssueSkill rebuilds m_moveDir and
 * GetMoveDir hands it out. Red-dot handlers record their state in per-panel dictionaries that
 * decide the fold-button tips, and timed entrances reschedule themselves through Invoke,
 * coroutines or TimeCoolDown finish callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainUI : UILogicBase<MainUI>
{
    /// <summary>
    /// Assigned in InitMenuProc from uiCtrlObj. Most handlers below dereference it without a null
    /// check, so no subscribed event may fire before InitMenuProc has bound it.
    /// </summary>
    public MainUIAccessor m_accessor;
    /// <summary>
    /// Set through the OnSetHandleInput event. While false, GetMoveDir reports a zero direction
    /// even though UpdateMovedirAndIssueSkill keeps filling m_moveDir.
    /// </summary>
    private bool m_bHandleInput = true;
    private List<GameObject> mAllMainUIVIFObjList = new List<GameObject>();

    /// <summary>
    /// Filled lazily from MenuPlatform's menu camera in InitJoyTouch. VirtualThumbCheck needs it to
    /// be non-null, and Handle uses its forward vector to turn stick input into world space.
    /// </summary>
    private Camera m_uiCamera;

    /// <summary>
    /// Direction on the XZ plane for the current input poll. It is zeroed at the start of each
    /// UpdateMovedirAndIssueSkill call and again on hide, so stale input does not carry over.
    /// </summary>
    private Vector3 m_moveDir;
    /// <summary>
    /// True after init or show and false after hide. VirtualThumbCheck ignores the stick while it
    /// is false, but the WASD path in HandleMoveKey does not check it.
    /// </summary>
    private bool canCtrlJoystick = false;

    /// <summary>
    /// ID of the boss from the last preparing or fighting broadcast that met the level limit.
    /// BtnEnterWorldBossOnClick sends it when entering.
    /// </summary>
    private uint m_worldBossID = 0;
    /// <summary>
    /// Stored by RefreshMissionInfo and invoked by ActiveMissionOnClick. Each mission update
    /// replaces the previous callback.
    /// </summary>
    private System.Action onNpcMissionCallBack;
    /// <summary>
    /// Stored by ShowDialogBtn and invoked by DialogButtonOnClick, which skips the call when it is
    /// null.
    /// </summary>
    private System.Action OnDialogCallBack;
    /// <summary>
    /// Mission-tip effect. At most one exists at a time: it is created while a mission is in the
    /// Begin or Complete status and destroyed for any other status.
    /// </summary>
    private GameObject completeVFX;
    /// <summary>
    /// Visibility last requested for the wing button through ActiveGuideButtons. JudgeWingBtVsb
    /// returns false while this is false, whatever the level or wing state.
    /// </summary>
    private bool _WingActiveBtVsb = false;
    /// <summary>
    /// Visibility last requested for the seven-day button through ActiveGuideButtons.
    /// JudgeSevenDayBtVsb returns false while this is false.
    /// </summary>
    private bool _SevenDayBtVisible = false;
    private bool freset = true;

    public static Color DULL_RED = GUIHelper.MakeColor(63, 117, 221);

    public MainUI()
    { }
    /// <summary>
    /// Identifies this logic as the main UI menu type; SetWingCanbeActive passes the same value
    /// when it asks the guide handler for a new guide.
    /// </summary>
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuMainUI;
        }
    }

    protected override E_Gamepad_Type gamepadType
    {
        get { return E_Gamepad_Type.City; }
    }

    /// <summary>
    /// A new array is built on every read, so a caller that changes the result does not affect
    /// later reads.
    /// </summary>
    protected override GUIMenuConfig.E_UINameType[] ConflictBlockMenuTypes
    {
        get
        {
            return new GUIMenuConfig.E_UINameType[] {   GUIMenuConfig.E_UINameType.MenuDialog,
                                                        GUIMenuConfig.E_UINameType.MenuBigWorld,
                                                        GUIMenuConfig.E_UINameType.MenuCommon,
                                                        GUIMenuConfig.E_UINameType.MenuItemMall,
                                                        GUIMenuConfig.E_UINameType.MenuSale,
                                                        GUIMenuConfig.E_UINameType.MenuVip};
        }
    }

    public void OnReset(){}
    
    public void init()
    { }

    /// <summary>
    /// When Defines.ACTIVE_BATTLE_BOTH is off, being shown is enough to count as shown-and-active;
    /// otherwise the base class decides. OnShowActive deactivates the window object in that same
    /// mode, so this override keeps the menu reporting as shown.
    /// </summary>
    public override bool IsShowAndActive()
    {
        if (!Defines.ACTIVE_BATTLE_BOTH && IsShow)
        {
            return true;
        }
        return base.IsShowAndActive();
    }

    /// <summary>
    /// Loads the default city if it is not the current scene. If the current scene name differs
    /// from the default city's configured scene, it switches the game state to Loading with that
    /// level's ID; a missing config does nothing.
    /// </summary>
    private void checkInCityLevel()
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("checkInCityLevel:" + Application.loadedLevelName);
        }

        LevelConfig cityLevelCfg = LevelConfigManager.Instance().GetLevelConfig(GameInfo.Instance().DefaultCityID);

        if (cityLevelCfg != null)
        {
            string scene = Application.loadedLevelName;
            if (scene != cityLevelCfg.Scene)
            {
                GameDirector.Instance().ChangeGameState(EGameState.Loading, cityLevelCfg.ID);
            }
        }
    }


    /// <summary>
    /// Order matters here. The scene check runs first, base init creates uiCtrlObj, and m_accessor
    /// must be bound before InitData and the later handlers touch it. The joystick flags are also
    /// set before any input poll.
    /// </summary>
    protected override void InitMenuProc()
    {
        checkInCityLevel();

        base.InitMenuProc();

        mAllMainUIVIFObjList.Clear();

        if (null != uiCtrlObj)
        {
            // InitData and nearly everything after it dereference m_accessor, so uiCtrlObj must
            // carry a MainUIAccessor by this point.
            m_accessor = uiCtrlObj.GetComponent<MainUIAccessor>();
        }

        InitData();
        InitJoyTouch();
        // Lets VirtualThumbCheck accept stick input from the first poll onward; OnHideActive
        // clears it again.
        canCtrlJoystick = true;
        CheckEasyTouch();
        // InitJoyTouch has already switched the joystick off when the loading screen is up; in
        // that case it comes back through HandleActiveEasyTouchEvent or OnShowActive instead.
        if (!ComponentSingleton<LoadingUI>.Ins.IsShowAndActive())
        {
            ActiveEasyJoystick(true);
        }

        // Each handler added from here on has a matching removal in DestroyMenuProc; add new ones
        // in both places so no handler outlives the menu.
        GUIGlobalEvent.Instance().OnShowNGUIJoystick += ShowNGUIJoystick;

        GUIGlobalEvent.Instance().OnGetMoveDir += GetMoveDir;
        GUIGlobalEvent.Instance().OnUpdateMoveAndSkill += UpdateMovedirAndIssueSkill;
        GUIGlobalEvent.Instance().OnSetHandleInput += SetHandleInput;

        GUIGlobalEvent.Instance().OnRefreshHeroInfo += RefreshHeroInfo;
        GUIGlobalEvent.Instance().OnRefreshExp += RefreshExp;
        GUIGlobalEvent.Instance().OnShowExp += ShowExp;
        GUIGlobalEvent.Instance().OnRefreshActionPoint += RefreshActionPoint;
        GlobalEvent.Instance().OnVipLevelChangeDelegate += RefreshVIPLevel;

        GUIGlobalEvent.Instance().OnVipTipVisibleDelegate += RefreshVipTip;
        GUIGlobalEvent.Instance().OnRefreshCoin += RefreshCoin;
        GUIGlobalEvent.Instance().OnRefreshRedCrystal += RefreshRedCrystal;
        GUIGlobalEvent.Instance().OnRefreshBlueCrystal += RefreshBlueCrystal;
        GUIGlobalEvent.Instance().OnRefreshFightForce += RefreshFightForce;
        GUIGlobalEvent.Instance().OnRefreshServerForce += RefreshServerForce;
        GUIGlobalEvent.Instance().OnRefreshMailState += RefreshMailState;
        GUIGlobalEvent.Instance().OnActiveNPCDialogBtn += ShowDialogBtn;
        GUIGlobalEvent.Instance().OnShowMissionHUD += RefreshMissionInfo;
        GUIGlobalEvent.Instance().OnShowNPCButtonBtn += ShowNPCButtonBtn;
        GUIGlobalEvent.Instance().OnGetDialogBtnIsShow += GetDialogBtnIsShow;

        GUIGlobalEvent.Instance().OnNoticeActionPoint += HandleOnNoticeActionPoint;


        //red tip
        GUIGlobalEvent.Instance().OnActivityRedTipDelegate += MainUI_OnActivityRedTipDelegate;
        GUIGlobalEvent.Instance().OnRankTip += MainUI_OnRankTipOther;
        GUIGlobalEvent.Instance().OnTowerRewardTip += MainUI_OnRankTip;
        GUIGlobalEvent.Instance().OnDailyMissionTip += MainUI_OnDailyMissionTip;
        GUIGlobalEvent.Instance().OnSignSysTipDelegate += MainUI_OnSignSysTip;
        GUIGlobalEvent.Instance().OnTotalTipDelegate += MainUI_OnTotalTip;
        GUIGlobalEvent.Instance().OnDailyTaksTip += OnDailyTasksTip;
        GUIGlobalEvent.Instance().OnGoldenCastleTip += OnGoldenCastleTip;
        GUIGlobalEvent.Instance().OnEquipCastByPropVsbDelegate += OnGoldenCastleTipByProp;
        GUIGlobalEvent.Instance().OnRoutineMissionTip += MainUI_OnRoutineMissionTip;
        GUIGlobalEvent.Instance().OnDailyTasksDiceCountTip += OnDailyTaskDiceCountTip;
        GUIGlobalEvent.Instance().OnAchievementTipDelegate += OnAchievementTip;

        GUIGlobalEvent.Instance().OnReconnnectedCallback += requestOnlineRewards;

        GlobalEvent.Instance().OnReceiveSystemBroadcast += SystemBroadcast;

        GUIGlobalEvent.Instance().OnBroadcastWorldBossStatus += MainUI_OnBroadcastWorldBossStatus;
        GUIGlobalEvent.Instance().OnSacredRuinsOpenStatus += HandleOnSacredRuinsOpenStatus;

        GUIGlobalEvent.Instance().OnCurrentPowerPercentRes += CurrentPowerPercentRes;

        GUIGlobalEvent.Instance().OnRefreshOnlineTime += RefreshOnlineTime;
        GUIGlobalEvent.Instance().OnGetOnlineRewardsRst += GetOnliineRewardsRst;

        GUIGlobalEvent.Instance().OnLevelUpCallBack += OnLevelUp;
        GUIGlobalEvent.Instance().OnTotalLoginButtonVsbDelegate += OnTotalLoginButtonVsb;

        GUIGlobalEvent.Instance().OnWingOpenTimeChangeDelegate += OnWingOpenTimeChange;

        GUIGlobalEvent.Instance().OnPopupRedTip += PopupRedTip;
        GUIGlobalEvent.Instance().OnRefreshMineRedTip += updateMineTip;

        GUIGlobalEvent.Instance().OnRefreshUnionBossQuickEnter += HandleRefreshUnionBossQuickEnterTip;
        GUIGlobalEvent.Instance().OnRefreshUnionFightQuickEnter += HandleRefreshUnionFightQuickEnterTip;

        GUIGlobalEvent.Instance().OnTotalLoginDeliverDataToUIDelegate += OnTotalLoginInfo;

        GUIGlobalEvent.Instance().OnGoldTreeIsOpenDelegate += OnGoldTreeBtVisible;

        GUIGlobalEvent.Instance().OnInviteFriendTipDelegate += OnInviteFriendTip;

        GUIGlobalEvent.Instance().OnGlobalCastleDateUpdate += RefreshCastleDate;

        GUIGlobalEvent.Instance().OnUnionManorFightCanPickAward += MainUI_OnUnionManorFightCanPickAward;
        GUIGlobalEvent.Instance().OnUnionManorFightCountDownTimer += UnionManorFightCountDownTimer;

        GUIGlobalEvent.Instance().OnOpenActivityRedPoint += OpenActivityRedPoint;
        GUIGlobalEvent.Instance().OnCarnivalRedPoint += OnCarnivalRedPoint;

        GUIGlobalEvent.Instance().OnShowCarnivalBtnInMainUI += OnShowCarnivalBtnInMainUI;
        GUIGlobalEvent.Instance().OnShowBuyLimitBtnInMainUI += OnShowBuyLimitBtnInMainUI;
        GUIGlobalEvent.Instance().OnBuyLimitBtnOnClick += OnBuyLimitBtnOnClick;

   
        // Time-window entrances are computed once here. Each one later reschedules itself through
        // Invoke, a coroutine or a TimeCoolDown finish callback.
        updatePVPDoubleTime();
        updateWorldbossEntry();
        updateCrystalLandTime();
        updateSacredRuins();

        // RefreshVIPLevel reads the level from VipManager instead of its argument, so passing 0
        // still shows the current VIP level.
        RefreshVIPLevel(0);

        // Clears the shared player-info rage value to zero on every entry into the main UI.
        MyPlayerInfo.Instance().m_Rage = 0;

        JudgeExchangeInMainUITip();
        GUIGlobalEventHandler.Instance().OnOpenMainUIBC();

        GameDataCacheUpdateManager.Instance().UpdateCacheDatas();

        // Asks for union boss info using the union ID that UnionManager currently holds.
        NetworkProxy.SendUnionBossInfoReq(UnionManager.Instance().GetUnionID());

        // World parameter 356 is only ever checked for a positive value. When it is positive,
        // sharing is enabled; no code here switches sharing off.
        var parConfig = WorldParConfigManager.Instance().getParConfig(356);
        if (parConfig!=null && parConfig.parValue>0)
        {
            ShareInfoUI.CanShareInfo = true;
        }

        if (m_accessor.m_Evaluation != null)
        {
            m_accessor.m_Evaluation.SetActive(false);
        }

        // Runs after m_Evaluation is hidden so the settings tip reflects the current config and
        // player state.
        UpdateEvaluation();
    }

    /// <summary>
    /// Enables the settings tip only if all of these hold: GAME_REVIEW_SWITCH exists and is
    /// non-zero, GAME_REVIEW_LEVEL exists and is at most the player's level, and the player has not
    /// evaluated yet. For example, a switch of 1 and a level parameter of 20 leave the tip off at
    /// level 19 and on at level 20. A missing parameter counts as disabled.
    /// </summary>
    void UpdateEvaluation()
    {
        if (m_accessor != null && m_accessor.m_SettingTips != null)
        {
            bool enable = true;

            var param1 = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GAME_REVIEW_SWITCH);
            if (param1 == null || param1.parValue == 0)
            {
                enable = false;
            }

            var param2 = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GAME_REVIEW_LEVEL);
            if (param2 == null || param2.parValue > MyPlayerInfo.Instance().Level)
            {
                enable = false;
            }

            m_accessor.m_SettingTips.enabled = !MyPlayerInfo.Instance().IsEvaluation && enable;
        }
    }

    /// <summary>
    /// Waits half a second of scaled game time, then turns MenuPlatform's animation block off.
    /// </summary>
    private IEnumerator DelayHideScreenBlock()
    {
        yield return new WaitForSeconds(0.5f);

        MenuPlatform.Ins.ActiveAnimationBlock(false);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("DelayHideScreenBlock " + Time.time);
        }
    }

    /// <summary>
    /// Drives the world boss entrance from a broadcast. The entrance is hidden when the boss config
    /// is missing or the player is below its LimitLevel. Preparing shows a countdown to the start;
    /// Fighting shows a countdown to the end; any other state hides it.
    /// </summary>
    void MainUI_OnBroadcastWorldBossStatus(uint bossID, int status, ulong time)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("MainUI_OnBroadcastWorldBossStatus Time:" + System.DateTime.Now.ToString("HH:mm:ss") + " eState:" + (EWorldBossActiveState)status + " leftTime:" + time + " BossID:" + bossID);
        }
        WorldBossConfig worldBossCfg = TSingleton<WorldBossConfigManager>.Instance(true, false).GetWorldBossConfig((int)bossID);
        if (worldBossCfg == null ||
            MyPlayerInfo.Instance().Level < worldBossCfg.LimitLevel)
        {
            GUIHelper.ShowActive(m_accessor.m_worldBossVisitor.mTrans, false);
            return;
        }
        EWorldBossActiveState eState = (EWorldBossActiveState)status;
        if (eState == EWorldBossActiveState.E_WBAT_Preparing ||
            eState == EWorldBossActiveState.E_WBAT_Fighting)
        {
            GUIHelper.ShowActive(m_accessor.m_worldBossVisitor.mTrans, true);
            m_worldBossID = bossID;

            // In the preparing state, when the countdown ends (or when no time is left), the world
            // boss status is marked dirty in the cache instead of being requested directly.
            if (eState == EWorldBossActiveState.E_WBAT_Preparing)
            {
                m_accessor.m_worldBossVisitor.labels[0].text = GUIHelper.ParseStringTable(1050547);
                if (time > 0)
                {
                    // The ulong time is cast to uint, so values above uint.MaxValue wrap. The
                    // countdown uses a minutes:seconds format.
                    TimeCoolDown cd = TimeCoolDown.Begin(m_accessor.m_worldBossVisitor.labels[1], (uint)time);
                    cd.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;
                    cd.OnFinish = () => { RequestWorldBossStatus(); };
                }
                else
                {
                    RequestWorldBossStatus();
                }
            }
            else
            {
                m_accessor.m_worldBossVisitor.labels[0].text = GUIHelper.ParseStringTable(1050548);

                // In the fighting state the same label counts down to the end of the fight, and
                // the entrance hides itself when the countdown finishes.
                TimeCoolDown cd = TimeCoolDown.Begin(m_accessor.m_worldBossVisitor.labels[1], (uint)time);
                cd.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;

                float timeElapsed = 0;
                cd.OnUpdate = () => 
                {
                    timeElapsed += Time.deltaTime;
                    if (timeElapsed >= 1f)
                    {
                        timeElapsed = 0;
                    }
                    
                };
                
                cd.OnFinish = () => 
                {
                    GUIHelper.ShowActive(m_accessor.m_worldBossVisitor.mTrans, false);
                };
            }
        }
        else
        {
            GUIHelper.ShowActive(m_accessor.m_worldBossVisitor.mTrans, false);
        }
    }

    /// <summary>
    /// powerPercent is a fraction. For example, 0.456 becomes the label "45" because the cast to
    /// int drops the fraction. The tint comes from FightEvaluationUI for that percent.
    /// </summary>
    void CurrentPowerPercentRes(float powerPercent)
    {
        if (m_accessor.m_lblFightEvaluationPercent != null)
        {
            Color destCol = FightEvaluationUI.GetColorByPercent(powerPercent);

            if (m_accessor.m_fightEvaluationRender)
            {
                // Renderer.materials returns instanced copies, so the tint changes only this
                // renderer. The colour is applied only when the shader exposes _TintColor.
                var mt = m_accessor.m_fightEvaluationRender.materials[0];
                if (mt.HasProperty("_TintColor"))
                {
                    mt.SetColor("_TintColor", destCol);
                }
            }

            m_accessor.m_lblFightEvaluationPercent.text = ((int)(powerPercent * 100)).ToString();
        }
    }

    /// <summary>
    /// The fight-evaluation button and the dialog root share one slot, and at most one is placed on
    /// screen. show=true shows the evaluation button (if the level allows) and always hides the
    /// dialog. show=false hides the button and shows the dialog, playing its tween if bHasAnim.
    /// Each branch returns early when its target is already in place, so the tween does not
    /// restart.
    /// </summary>
    private void RequestCurrentPowerPercent(bool show, bool bHasAnim = true)
    {
        if (show)
        {
            // Visibility is detected by position, because a hidden item is moved to x=2000 rather
            // than deactivated; Unity's Vector3 == compares approximately.
            bool bShowingEval = m_accessor.m_fightEvaluationBtn != null && m_accessor.m_fightEvaluationBtn.localPosition == fightEvaluationSHOW;
            if (bShowingEval)
            {
                return;
            }

            // When the level is below FIGHT_FORCE_EVALUATION, the button is not shown, but the
            // dialog root is still hidden below.
            if (CheckFightForceEvaluation())
            {
                ShowFightEvaluationBtn(true);

                var fightEvalAnimation = m_accessor.m_fightEvaluationBtn.GetComponent<TweenRotation>();
                if (fightEvalAnimation != null)
                {
                    fightEvalAnimation.ResetToBeginning();
                    fightEvalAnimation.Play(true);
                }
            }

            ShowDialogRoot(false);
        }
        else
        {
            ShowFightEvaluationBtn(false);

            bool bShowingDialog = m_accessor.m_dialogRoot != null && GetDialogBtnIsShow();
            if (bShowingDialog)
            { 
                return;
            }

            ShowDialogRoot(true);

            if (bHasAnim)
            {
                var dialogAnimation = m_accessor.m_dialogRoot.GetComponent<TweenRotation>();
                if (dialogAnimation != null)
                {
                    dialogAnimation.ResetToBeginning();
                    dialogAnimation.Play(true);
                }
            }
        }
    }

    /// <summary>
    /// On-screen positions for the two items sharing the slot. A hidden item is parked at (2000, 0,
    /// 0). GetDialogBtnIsShow and RequestCurrentPowerPercent compare against these exact vectors,
    /// so changing one here changes how visibility is detected.
    /// </summary>
    Vector3 fightEvaluationSHOW = new Vector3(4.5f, 8.0f, 0);
    Vector3 dialogRootSHOW = new Vector3(-3.84f, 26.13f, 0);
    void ShowFightEvaluationBtn(bool show)
    {
        m_accessor.m_fightEvaluationBtn.transform.localPosition = show ? fightEvaluationSHOW : new Vector3(2000f, 0, 0);
    }

    void ShowDialogRoot(bool show)
    {
        m_accessor.m_dialogRoot.transform.localPosition = show ? dialogRootSHOW : new Vector3(2000f, 0, 0);
    }

    /// <summary>
    /// Resets the slot to its default: the evaluation button if the level unlocks it, and the
    /// dialog root hidden.
    /// </summary>
    private void CheckFightEvluationBtn()
    {
        ShowFightEvaluationBtn(CheckFightForceEvaluation());
        ShowDialogRoot(false);
    }

    /// <summary>
    /// Marks the cached world boss status dirty so GameDataCacheUpdateManager handles the refresh;
    /// no request is sent from here.
    /// </summary>
    public void RequestWorldBossStatus()
    {
        GameDataCacheUpdateManager.Instance().SetDirty(GameDataCacheUpdateManager.E_CacheDataType.WorldBossStatus, true);
    }

    #region framework

    /// <summary>
    /// When Defines.ACTIVE_BATTLE_BOTH is off, the window object is deactivated and the base show
    /// logic is skipped. Otherwise the city chat opens and joystick and touch input are enabled
    /// again.
    /// </summary>
    protected override void OnShowActive()
    {
        if (!Defines.ACTIVE_BATTLE_BOTH)
        {
            GetWinObj().SetActive(false);
            return;
        }

        GUIHelper.OpenChatUI(E_Chat_Region.City);

        base.OnShowActive();

        ActiveEasyJoystick(true);

        canCtrlJoystick = true;

        CheckEasyTouch();

    }

    /// <summary>
    /// Only ever enables EasyTouch, and only when the loading screen is hidden and EasyTouch is
    /// currently off; disabling happens elsewhere.
    /// </summary>
    void CheckEasyTouch()
    {
        if (!ComponentSingleton<LoadingUI>.Ins.IsShow && !EasyTouch.instance.enable)
        {
            ActiveEasyTouch(true);
        }
    }

    void RefreshServerForce(int force)
    {
        m_accessor.m_serverLabel.text = force.ToString();
    }

    /// <summary>
    /// Joystick input is switched off and its MenuPlatform hook removed before the event
    /// unsubscriptions, so no input callback reaches a menu being torn down.
    /// </summary>
    protected override void DestroyMenuProc()
    {
        ComponentSingleton<NPCBillboardUI>.Ins.Hide(true);

        ActiveEasyJoystick(false);
        UnregistJoyTouchEvent();

        GUIGlobalEvent.Instance().OnShowNGUIJoystick -= ShowNGUIJoystick;

        GUIGlobalEvent.Instance().OnGetMoveDir -= GetMoveDir;
        GUIGlobalEvent.Instance().OnUpdateMoveAndSkill -= UpdateMovedirAndIssueSkill;
        GUIGlobalEvent.Instance().OnSetHandleInput -= SetHandleInput;

        GUIGlobalEvent.Instance().OnRefreshHeroInfo -= RefreshHeroInfo;
        GUIGlobalEvent.Instance().OnRefreshExp -= RefreshExp;
        GUIGlobalEvent.Instance().OnShowExp -= ShowExp;
        GUIGlobalEvent.Instance().OnRefreshActionPoint -= RefreshActionPoint;
        GlobalEvent.Instance().OnVipLevelChangeDelegate -= RefreshVIPLevel;

        GUIGlobalEvent.Instance().OnVipTipVisibleDelegate -= RefreshVipTip;
        GUIGlobalEvent.Instance().OnRefreshCoin -= RefreshCoin;
        GUIGlobalEvent.Instance().OnRefreshRedCrystal -= RefreshRedCrystal;
        GUIGlobalEvent.Instance().OnRefreshBlueCrystal -= RefreshBlueCrystal;
        GUIGlobalEvent.Instance().OnRefreshFightForce -= RefreshFightForce;
        GUIGlobalEvent.Instance().OnRefreshServerForce -= RefreshServerForce;
        GUIGlobalEvent.Instance().OnRefreshMailState -= RefreshMailState;

        GUIGlobalEvent.Instance().OnActiveNPCDialogBtn -= ShowDialogBtn;
        GUIGlobalEvent.Instance().OnShowMissionHUD -= RefreshMissionInfo;
        GUIGlobalEvent.Instance().OnShowNPCButtonBtn -= ShowNPCButtonBtn;
        GUIGlobalEvent.Instance().OnGetDialogBtnIsShow -= GetDialogBtnIsShow;

        GUIGlobalEvent.Instance().OnNoticeActionPoint -= HandleOnNoticeActionPoint;

        GUIGlobalEvent.Instance().OnActivityRedTipDelegate -= MainUI_OnActivityRedTipDelegate;
        GUIGlobalEvent.Instance().OnRankTip -= MainUI_OnRankTipOther;
        GUIGlobalEvent.Instance().OnTowerRewardTip -= MainUI_OnRankTip;
        GUIGlobalEvent.Instance().OnDailyMissionTip -= MainUI_OnDailyMissionTip;
        GUIGlobalEvent.Instance().OnSignSysTipDelegate -= MainUI_OnSignSysTip;
        GUIGlobalEvent.Instance().OnTotalTipDelegate -= MainUI_OnTotalTip;
        GUIGlobalEvent.Instance().OnDailyTaksTip -= OnDailyTasksTip;
        GUIGlobalEvent.Instance().OnDailyTasksDiceCountTip -= OnDailyTaskDiceCountTip;
        GUIGlobalEvent.Instance().OnAchievementTipDelegate -= OnAchievementTip;
        GUIGlobalEvent.Instance().OnRoutineMissionTip -= MainUI_OnRoutineMissionTip;
        GUIGlobalEvent.Instance().OnGoldenCastleTip -= OnGoldenCastleTip;
        GUIGlobalEvent.Instance().OnEquipCastByPropVsbDelegate -= OnGoldenCastleTipByProp;

        GUIGlobalEvent.Instance().OnRefreshMineRedTip -= updateMineTip;

        GUIGlobalEvent.Instance().OnReconnnectedCallback -= requestOnlineRewards;

        GUIGlobalEvent.Instance().OnRefreshOnlineTime -= RefreshOnlineTime;
        GUIGlobalEvent.Instance().OnGetOnlineRewardsRst -= GetOnliineRewardsRst;

        GUIGlobalEvent.Instance().OnLevelUpCallBack -= OnLevelUp;
        GUIGlobalEvent.Instance().OnTotalLoginButtonVsbDelegate -= OnTotalLoginButtonVsb;

        // Pairs with the AddListener call in NowInMainCity.
        RapidEquipManager.Instance().ReomveListener();

        GUIGlobalEvent.Instance().OnBroadcastWorldBossStatus -= MainUI_OnBroadcastWorldBossStatus;
        GUIGlobalEvent.Instance().OnSacredRuinsOpenStatus -= HandleOnSacredRuinsOpenStatus;

        GUIGlobalEvent.Instance().OnCurrentPowerPercentRes -= CurrentPowerPercentRes;

        GUIGlobalEvent.Instance().OnWingOpenTimeChangeDelegate -= OnWingOpenTimeChange;
        GUIGlobalEvent.Instance().OnPopupRedTip -= PopupRedTip;

        GUIGlobalEvent.Instance().OnRefreshUnionBossQuickEnter -= HandleRefreshUnionBossQuickEnterTip;
        GUIGlobalEvent.Instance().OnRefreshUnionFightQuickEnter -= HandleRefreshUnionFightQuickEnterTip;

        GUIGlobalEvent.Instance().OnTotalLoginDeliverDataToUIDelegate -= OnTotalLoginInfo;

        GUIGlobalEvent.Instance().OnGoldTreeIsOpenDelegate -= OnGoldTreeBtVisible;

        GUIGlobalEvent.Instance().OnInviteFriendTipDelegate -= OnInviteFriendTip;

        GUIGlobalEvent.Instance().OnGlobalCastleDateUpdate -= RefreshCastleDate;

        GUIGlobalEvent.Instance().OnUnionManorFightCanPickAward -= MainUI_OnUnionManorFightCanPickAward;
        GUIGlobalEvent.Instance().OnUnionManorFightCountDownTimer -= UnionManorFightCountDownTimer;

        GUIGlobalEvent.Instance().OnOpenActivityRedPoint -= OpenActivityRedPoint;
        GUIGlobalEvent.Instance().OnCarnivalRedPoint -= OnCarnivalRedPoint;

        GUIGlobalEvent.Instance().OnShowCarnivalBtnInMainUI -= OnShowCarnivalBtnInMainUI;
        GUIGlobalEvent.Instance().OnShowBuyLimitBtnInMainUI -= OnShowBuyLimitBtnInMainUI;
        GUIGlobalEvent.Instance().OnBuyLimitBtnOnClick -= OnBuyLimitBtnOnClick;

        GlobalEvent.Instance().OnReceiveSystemBroadcast -= SystemBroadcast;
        // This targeted cancel runs before the base teardown. The argument-less CancelInvoke at
        // the end then clears every remaining named Invoke on this component, such as
        // updatePVPDoubleTime, updateCrystalLandTime and HandleActiveEasyTouchEvent. Coroutines
        // started with StartCoroutine are not stopped by CancelInvoke.
        if (IsInvoking("RefreshCastleInfo"))
        {
            CancelInvoke("RefreshCastleInfo");
        }
        ComponentSingleton<ChatUI>.Ins.Hide(false);
        ComponentSingleton<RapidEquipUI>.Ins.Hide();
        base.DestroyMenuProc();
        CancelInvoke();
    }

    /// <summary>
    /// Hiding keeps every event subscription but zeroes the move direction and blocks stick
    /// control, so the hero stops rather than keeping the last input.
    /// </summary>
    protected override void OnHideActive()
    {
        base.OnHideActive();
        
        m_moveDir = Vector3.zero;
        canCtrlJoystick = false;

        ActiveEasyJoystick(false);

        ComponentSingleton<ChatUI>.Ins.Hide(false);
    }
    #endregion framework

    #region
    /// <summary>
    /// Order matters here. The grid layout is fixed before buttons are shown, mail and
    /// fight-evaluation state come next, and the carnival buttons start hidden until
    /// OnShowCarnivalBtnInMainUI shows them. HandleInitMainCityData then sets up the city panels.
    /// </summary>
    void InitData()
    {
        InitTimeLimitSetting();
        m_moveDir = Vector3.zero;

        RefreshMailState(MailManager.Instance().HasNew);

        CheckFightEvluationBtn();

        m_accessor.m_missionNPCRoot.gameObject.SetActive(false);

        GUIHelper.ShowActive(m_accessor.CarnivalBtn, false);
        GUIHelper.ShowActive(m_accessor.CarnivalBtn2, false);
        HandleInitMainCityData();

    }

    #region city main
    /// <summary>
    /// Shows the city panels and billboards and clears BeforeBattlePage. It resumes the
    /// online-reward countdown and re-applies the level-gated buttons.
    /// </summary>
    private void HandleInitMainCityData()
    { 
        GUIHelper.OpenChatUI(E_Chat_Region.City);
        NowInMainCity();

        GUIHelper.ShowActive(m_accessor.m_CityRoot, true);
        GUIHelper.ShowActive(m_accessor.m_rightCityRoot, true);
        GUIHelper.ShowActive(m_accessor.m_resourcesRoot, true);

        GUIHelper.ShowActive(m_accessor.m_worldBossVisitor.mTrans, false);
        ComponentSingleton<NPCBillboardUI>.Ins.Show();

        CityRemoteActorManager.Instance().updateCityRemotePlayerBillboard();

        GameInfo.Instance().BeforeBattlePage = GUIMenuConfig.E_UINameType.Unknow;

        m_accessor.m_onlineRewardsTips.SetActive(false);
        updateMineTip();
        // lastTime holds the realtime moment the previous reward countdown should end. For
        // example, lastTime 1000 and realtime 940 resume at 60 seconds; a past or unset lastTime
        // gives 0, which makes a non-zero stage ready at once.
        RefreshOnlineTime(m_OnlineStage, lastTime - Time.realtimeSinceStartup > 0f ? lastTime - Time.realtimeSinceStartup : 0);

        // Replaces any earlier click handler, so re-running init does not stack handlers.
        UIEventListener.Get(m_accessor.GoldenCastleBtn).onClick = intoGoldenCastleUI;

        updatePVPDoubleTime();
        UpdateLocalPvpTime();
        CheckShieldingButtons();
    }

    /// <summary>
    /// Restores the fold panels from PlayerPrefs and starts the quick-equip checks. It then
    /// re-shows the popup red dot if the last stored popup state is 0 (unclicked); PopupBtnOnClick
    /// stores 1.
    /// </summary>
    private void NowInMainCity()
    {
        OpenFoldBtn();
        FightEvaluationManager.Instance().CalculateTotalMaxPower();
        RapidEquipManager.Instance().InitCheckEquip();
        RapidEquipManager.Instance().AddListener();
        if (PlayerPrefs.HasKey(Helper.PopupClickStr) && PlayerPrefs.GetInt(Helper.PopupClickStr) == 0)
        {
            PopupRedTip(true);
        }
    }

    private void updateWorldbossEntry()
    {
        GlobalEvent.Instance().EventupdateWorldbossEntry();
    }
    #endregion
    #region interface
    void SetHandleInput(bool bHandle)
    {
        m_bHandleInput = bHandle;
    }

    #region Sceen Input

    /// <summary>
    /// Resets the direction before polling so that a poll with no input yields zero instead of the
    /// previous value.
    /// </summary>
    void UpdateMovedirAndIssueSkill()
    {
        m_moveDir.Set(0, 0, 0);
        HandleWindowsKey();
    }

    /// <summary>
    /// Returns false with a zero vector while input is disabled or the menu is not shown. Otherwise
    /// it copies m_moveDir and returns true when its squared length exceeds 0.01 (length above
    /// 0.1). The unnormalized WASD diagonal (1,0,1) has a squared length of 2 and passes.
    /// </summary>
    bool GetMoveDir(ref Vector3 outMoveDir)
    {
        if (!m_bHandleInput || !IsShowAndActive())
        {
            outMoveDir.Set(0, 0, 0);
            return false;
        }

        outMoveDir = m_moveDir;

        return m_moveDir.sqrMagnitude > 0.01;
    }

    /// <summary>
    /// Stick or axis input takes priority; the WASD check runs only when VirtualThumbCheck reports
    /// no input.
    /// </summary>
    private void HandleWindowsKey()
    {
        //虚拟摇杆
        if (VirtualThumbCheck())
        {
            return;
        }
        //键盘操作
        HandleMoveKey();

    }

    /// <summary>
    /// Maps WASD to a world-axis direction that is not rotated by the camera. Diagonals stay
    /// unnormalized with length √2, unlike stick input. The branch order decides conflicts: W+S
    /// matches no diagonal and moves forward (0,0,1), W+S+A gives (-1,0,1), and A+D moves left.
    /// </summary>
    void HandleMoveKey()
    {
        bool isHit = false;
        bool isUp = false;
        bool isLeft = false;
        bool isRight = false;
        bool isDown = false;
        if (Input.GetKey(KeyCode.W))
        {
            isUp = true;
            isHit = true;
        }
        if (Input.GetKey(KeyCode.S))
        {
            isDown = true;
            isHit = true;
        }
        if (Input.GetKey(KeyCode.A))
        {
            isLeft = true;
            isHit = true;
        }
        if (Input.GetKey(KeyCode.D))
        {
            isRight = true;
            isHit = true;
        }
        if (!isHit)
        {
            return;
        }
        if (isUp && isLeft)
        {
            m_moveDir.Set(-1f, 0, 1f);
        }
        else if (isUp && isRight)
        {
            m_moveDir.Set(1f, 0, 1f);
        }
        else if (isLeft && isDown)
        {
            m_moveDir.Set(-1f, 0, -1f);
        }
        else if (isDown && isRight)
        {
            m_moveDir.Set(1f, 0, -1f);
        }
        else if (isUp)
        {
            m_moveDir.Set(0f, 0, 1f);
        }
        else if (isDown)
        {
            m_moveDir.Set(0, 0, -1f);
        }
        else if (isLeft)
        {
            m_moveDir.Set(-1f, 0, 0);
        }
        else if (isRight)
        {
            m_moveDir.Set(1f, 0, 0);
        }
    }

    /// <summary>
    /// Requires the UI camera, stick control, a game joystick and no loading screen. Input axes are
    /// read first, and the on-screen joystick is used only when both axes are exactly zero and it
    /// is active. Values within ±0.01 on both axes count as no input. Otherwise the direction is
    /// rotated to the camera and normalized.
    /// </summary>
    bool VirtualThumbCheck()
    {

        if (m_uiCamera && canCtrlJoystick && MenuPlatform.Ins.GameJoystick && !ComponentSingleton<LoadingUI>.Ins.IsShow)
        {
            float horizontal = Input.GetAxis("Horizontal");
            float vertical = Input.GetAxis("Vertical");

            if (horizontal == 0 && vertical == 0 && MenuPlatform.Ins.GameJoystickActive)
            {
                horizontal = MenuPlatform.Ins.GameJoystick.JoystickAxis.x;
                vertical = MenuPlatform.Ins.GameJoystick.JoystickAxis.y;
            }

            if (horizontal < 0.01 && horizontal > -0.01 && vertical < 0.01 && vertical > -0.01)
            {
                return false;
            }

            Handle(m_uiCamera.transform, ref m_moveDir, horizontal, vertical);

            m_moveDir.Normalize();

            return true;
        }

        return false;
    }

    /// <summary>
    /// Turns stick input by the camera's yaw only: the camera's forward is flattened to the XZ
    /// plane, and the input is rotated from world forward onto it. For example, a camera facing +X
    /// turns an "up" input (0,0,1) into (1,0,0).
    /// </summary>
    void Handle(Transform camera, ref Vector3 dirVec3, float horizontal, float vertical)
    {
        Vector3 vect3 = new Vector3(horizontal, 0, vertical);
        Vector3 vectamp = camera.forward;
        vectamp.y = 0;
        Quaternion q = Quaternion.FromToRotation(Vector3.forward, vectamp);
        Vector3 dstvect3 = q * vect3;
        dirVec3.Set(dstvect3.x, dstvect3.y, dstvect3.z);
    }

    #endregion

    #endregion

    #region Sceen Camera
    /// <summary>
    /// The hook added to MenuPlatform here is removed by UnregistJoyTouchEvent in DestroyMenuProc.
    /// </summary>
    void InitJoyTouch()
    {
        if (null == m_uiCamera)
        {
            m_uiCamera = MenuPlatform.Ins.m_MenuCamera;
        }

        if (ComponentSingleton<LoadingUI>.Ins.IsShow)
        {
            ActiveEasyJoystick(false);
        }

        MenuPlatform.Ins.OnActiveEasyTouchGameObject += AcitveEasyTouchEvent;
    }

    /// <summary>
    /// Delays the re-enable by 0.1s through a name-based Invoke, so renaming
    /// HandleActiveEasyTouchEvent would break it without a compile error. The argument-less
    /// CancelInvoke in DestroyMenuProc cancels it.
    /// </summary>
    void AcitveEasyTouchEvent()
    {
        Invoke("HandleActiveEasyTouchEvent", 0.1f);
    }

    /// <summary>
    /// Checks visibility again when the delayed call runs, so a menu hidden during the 0.1s wait
    /// does not re-enable input.
    /// </summary>
    void HandleActiveEasyTouchEvent()
    {
        if (IsShow && IsActive)
        {
            ActiveEasyTouch(true);
            ActiveEasyJoystick(true);
        }
    }

    /// <summary>
    /// After enabling, the joystick's position is recomputed and the joystick is reset.
    /// </summary>
    void ActiveEasyJoystick(bool active)
    {
        MenuPlatform.Ins.ActiveEasyJoystick(active);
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


    void UnregistJoyTouchEvent()
    {
        MenuPlatform.Ins.OnActiveEasyTouchGameObject -= AcitveEasyTouchEvent;
    }

    void ShowNGUIJoystick(bool show)
    {
        GUIHelper.ShowAndHideTransform(m_accessor.m_NGUIJoystickPic, show);
    }
    #endregion
    #endregion

    #region refresh ui

    /// <summary>
    /// The head icon is updated only when a sprite name exists for the job; otherwise the previous
    /// icon stays. Level and name are always written.
    /// </summary>
    void RefreshHeroInfo(E_JOB_TYPE job, string heroName, int heroLevel)
    {
        string headIconName = GUIHelper.GetJobHeadIconName(job);
        if (!String.IsNullOrEmpty(headIconName))
        {
            m_accessor.m_heroIconSprite.spriteName = headIconName;
            m_accessor.m_heroIconSprite.MakePixelPerfect();
        }

        m_accessor.m_heroLevelLabel.text = heroLevel.ToString();
        m_accessor.m_heroNameLabel.text = heroName;
    }

    /// <summary>
    /// Switches on the max-level hint only when the level equals PLAYER_MAXIMUM_LEVEL_ALLOWED and
    /// curExp is exactly maxExp-1. For example, at max level 80 with maxExp 1000, the hint shows at
    /// 999 and not at 998. A missing parameter leaves the hint unchanged.
    /// </summary>
    void RefreshExp(int curExp, int maxExp, bool showAddExpEffect)
    {
        m_accessor.m_refreshExpCtrl.RefreshExp(curExp, maxExp, showAddExpEffect);
        var gcount = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.PLAYER_MAXIMUM_LEVEL_ALLOWED);
        if (gcount == null)
        {
            Debug.Log(this.GetType() + "WorldParConfig wpc is null");
            return;
        }
        int level = MyPlayerInfo.Instance().Level;
        Debug.Log("玩家当前等级" + level);
        uint maxLevel = gcount.parValue;
        if (level == maxLevel && curExp == maxExp-1)   //即将达到最大等级，经验条状态改变
        {
            m_accessor.m_refreshExpCtrl.SetMaxLevelTipAnim(true);
        }
        else
        {
            m_accessor.m_refreshExpCtrl.SetMaxLevelTipAnim(false);
        }
    }

    void ShowExp(bool visible)
    {
        GUIHelper.ShowActive(m_accessor.m_refreshExpCtrl.m_ExpLabel.transform, false);
        GUIHelper.ShowActive(m_accessor.m_refreshExpCtrl.transform, false);
    }

    /// <summary>
    /// Writes "current/max" (for example "45/120"). The refill countdown shows only while the
    /// full-refill time from the asset property is positive. The same localized text is used as a
    /// prefix for Vietnamese and as a postfix for every other language.
    /// </summary>
    void RefreshActionPoint(int curActionPoint, int maxAcionPoint,int count)
    {
        m_accessor.m_AcitonPointLabel.text = curActionPoint.ToString() + "/" + maxAcionPoint.ToString();

        if (m_accessor.m_ActionPointCountLabel == null || m_accessor.ActionPointCountGo == null)
            return;

        int time = MyPlayerInfo.Instance().MyAssetProperty.getAPFullTime();
        if (time <= 0)
        {
            m_accessor.ActionPointCountGo.SetActive(false);
            
        }
        else
        {
            m_accessor.ActionPointCountGo.SetActive(true);

            E_LocalizationType type = LocalizationRectiflerBase.CurLocaliztionType;
            switch (type)
            {
                case E_LocalizationType.Vietnamese:
                    {
                        TimeCoolDown cd1 = TimeCoolDown.Begin(m_accessor.m_ActionPointCountLabel, (uint)time);
                        cd1.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMS;
                        cd1.coolTimePrefix = GUIHelper.ParseStringTable(1050549);
                        break;
                    }
                default:
                    {
                         TimeCoolDown cd1 = TimeCoolDown.Begin(m_accessor.m_ActionPointCountLabel, (uint)time);
                        cd1.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMS;
                         cd1.postfix = GUIHelper.ParseStringTable(1050549);
                        break;
                    }
            }
        }
    }


    /// <summary>
    /// Builds the sprite name from VipManager's level, e.g. level 3 gives "vip3"; the event
    /// argument is not used.
    /// </summary>
    void RefreshVIPLevel(uint vipLevel)
    {
        uint curVipLevel = VipManager.Instance().VipLevel;
        m_accessor.vipRoot.spriteName = "vip" + curVipLevel.ToString();
    }

    void RefreshVipTip(bool visible)
    {
        m_accessor.vipTipSprite.enabled = visible;
    }

    void RefreshCoin(string coin)
    {
        m_accessor.m_cionLabel.text = coin;
    }

    void RefreshRedCrystal(string redCrystal)
    {
        m_accessor.m_redCrystalLabel.text = redCrystal;
    }

    void RefreshBlueCrystal(string blueCrystal)
    {
        m_accessor.m_blueCrystalLabel.text = blueCrystal;
    }

    void RefreshFightForce(int fightForce)
    {
        m_accessor.m_fightForceLabel.text = fightForce.ToString();
    }

    /// <summary>
    /// New mail turns on the pulsing TweenScale. Clearing it also resets the scale to one so the
    /// button is not left mid-pulse. Both paths feed MainUI_OnNewMailTip, which drives the left
    /// fold tip.
    /// </summary>
    void RefreshMailState(bool hasNew)
    {
        TweenScale mailScale = m_accessor.m_mailBtn.GetComponent<TweenScale>();
        if (hasNew)
        {
            mailScale.enabled = true;
            MainUI_OnNewMailTip(true);
        }
        else
        {
            mailScale.enabled = false;
            MainUI_OnNewMailTip(false);
            m_accessor.m_mailBtn.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// A visible dialog button means the slot must switch away from the evaluation button, hence
    /// the inverted flag. The callback is stored for DialogButtonOnClick even when hiding.
    /// </summary>
    void ShowDialogBtn(bool show, System.Action onDialogCallBack)
    {
        RequestCurrentPowerPercent(!show);
        OnDialogCallBack = onDialogCallBack;
    }

    /// <summary>
    /// The joystick and the chat window follow the NPC-button state. The slot swap plays no tween,
    /// unlike ShowDialogBtn.
    /// </summary>
    void ShowNPCButtonBtn(bool show)
    {
        m_accessor.m_joystickTransform.gameObject.SetActive(show);

        if (ComponentSingleton<ChatUI>.Ins.IsShow)
        {
            ComponentSingleton<ChatUI>.Ins.m_accessor.gameObject.SetActive(show);
        }
        
        RequestCurrentPowerPercent(!show, false);
    }

    bool GetDialogBtnIsShow()
    {
        // True only when the dialog root sits exactly at dialogRootSHOW; any other position,
        // including the x=2000 park, counts as hidden.
        bool bResult = m_accessor.m_dialogRoot.localPosition == dialogRootSHOW;
        return bResult;
    }

    /// <summary>
    /// A null mission hides the NPC panel and returns before the stored callback changes. The NPC
    /// panel, its text and the reward tip are shown only for mission type 0, but the callback is
    /// stored for every non-null mission.
    /// </summary>
    void RefreshMissionInfo(UIMissionData data, System.Action onNPCMissionCallBack)
    {
        if (data == null)
        {
            m_accessor.m_missionNPCRoot.gameObject.SetActive(false);
            return;
        }
        if ((data.status == UIMissionData.EMissionStatus.Begin || data.status == UIMissionData.EMissionStatus.Complete) )
        {
            if(completeVFX == null)
                completeVFX = GUIHelper.PlayVFXByName("ui_quest_tips", m_accessor.m_npc.transform.parent, new Vector3(200f, 140f, 100f), new Vector3(36f, -3f, 0), 0);
        }
        else
        {
            if (completeVFX != null)
            {
                GameObject.Destroy(completeVFX);
                completeVFX = null;
            }
        }

        if ((int)data.mType == 0)
        {
            m_accessor.m_missionNPCRoot.gameObject.SetActive(true);
            m_accessor.m_npc.gameObject.SetActive(true);
            // The coroutine sets the NPC text and then yields once.
            StartCoroutine(NPCPICAnimation(data));
            SetMissionReward();
        }

        onNpcMissionCallBack = onNPCMissionCallBack;
    }

    IEnumerator NPCPICAnimation(UIMissionData data)
    {
        m_accessor.m_npcLabel.text = data.msg;

        yield return null;

    }

    /// <summary>
    /// While the arena is on cooldown, a message box shows the remaining time formatted into a
    /// localized string and matching is not started.
    /// </summary>
    private void BtnEnterPVPMedalOnClick(GameObject go)
    {
        if (ComponentSingleton<ArenaUI>.Ins.IsInCD)
        {
            string errStr = GUIHelper.ParseStringTable(1029501);
            ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK,
                string.Format(errStr, ComponentSingleton<ArenaUI>.Ins.RemainCDTime));

            return;
        }

        GUIGlobalEventHandler.Instance().AutoPVPRivalMatch();
    }

    private void MapButtonOnClick()
    {
        GUIGlobalEventHandler.Instance().OpenMapLevelMenu();

    }


    private void MissionButtonOnClick()
    {
        GUIGlobalEventHandler.Instance().OpenMissionMenu();
    }

    private void VIPOnClick()
    {
        GUIGlobalEventHandler.Instance().OpenVIP();
        VipManager.Instance().OnEnter();
    }

    private void HeroIconBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().OpenCommonSystemMenu();
    }

    private void AddActionPointBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().AddActionPoint();
    }

    private void MailBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().OpenMailMenu();
    }

    private void CafeBtnOnClick()
    {
    }

    /// <summary>
    /// Storing 1 keeps NowInMainCity from restoring the popup red dot on the next entry.
    /// </summary>
    private void PopupBtnOnClick()
    {
        PopupRedTip(false);
        PlayerPrefs.SetInt(Helper.PopupClickStr, 1);
        GUIGlobalEventHandler.Instance().OpenPopupMenu();
    }

    private void DailyTaskBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().OpenDailyTaskMenu();
    }

 
    private void DialogButtonOnClick()
    {
        if (OnDialogCallBack != null)
            OnDialogCallBack();
    }

    private void FightEvaluationBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().PlayGuideOpen();
    }

    /// <summary>
    /// The arrow hint is hidden only when a callback was actually invoked.
    /// </summary>
    public void ActiveMissionOnClick()
    {
        if (onNpcMissionCallBack != null)
        {
            onNpcMissionCallBack();
            ActiveMissionArrowHint(false);
        }
    }

    private void ItemMallBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().OpenStoreMenu();
    }

    private void ActivityBtnOnClick()
    {
        ComponentSingleton<ActivityUI>.Ins.Show();
    }

    private void DailyMissionBtnOnClick()
    {
        DailyMissionManager.Instance().OnEnter();
    }

    private void ForceRankBtnOnClick()
    {
        ForceRankManager.Instance().OnEnter();
    }

    private void SignSysBtnOnClick()
    {
        SignSysManager.Instance().OnEnter();
    }

    private void ScoopMineBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().OpenMineMenu();
    }

    /// <summary>
    /// Counts down in minutes:seconds. On finish the label is set to "00:00".
    /// </summary>
    void HandleOnNoticeActionPoint(uint leftTime)
    {
        TimeCoolDown cool = TimeCoolDown.Begin(m_accessor.m_apTime, leftTime);
        cool.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;

        cool.OnFinish = () =>
        {
            m_accessor.m_apTime.text = "00:00";
        };
    }

    #region

    private void SkipBattleButtonOnClick()
    {
        GUIGlobalEventHandler.Instance().SkipBattle();
    }

    /// <summary>
    /// Uses the ID remembered from the last qualifying world boss broadcast; it is 0 if no such
    /// broadcast has arrived.
    /// </summary>
    private void BtnEnterWorldBossOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().EnterWorldBossLevelReq((int)m_worldBossID);
        if (Logger.ms_bEnabled)
        {
            Logger.Log(m_worldBossID);
        }
    }

    #endregion
    #endregion


    #region guide

    /// <summary>
    /// Fills the map for enum values 0 to Size-1, keyed by the value's ToString. Values 3 and 4
    /// have no names, so they are stored under the keys "3" and "4" with a null transform, because
    /// GetGuideTransform returns null for them.
    /// </summary>
    protected override void InitGuideButtons()
    {
        if (null == m_guideButtons)
        {
            m_guideButtons = new Dictionary<string, Transform>();
        }

        for (int i = 0; i < (int)E_GuideButtons.Size; ++i)
        {
            m_guideButtons[((E_GuideButtons)i).ToString()] = GetGuideTransform((E_GuideButtons)i);
        }
    }


    /// <summary>
    /// The Activity button is refreshed on every call, even with a null names array. It is locked,
    /// with a label built from the required level, while the player is below world parameter 94; if
    /// that parameter is missing, it counts as open. For the named buttons, Activity and
    /// AwardOnline are skipped, while Wing and SeverDay store the request and then defer to their
    /// Judge methods. All other buttons follow active directly.
    /// </summary>
    public override void ActiveGuideButtons(string[] names, bool active)
    {
        if (null == m_guideButtons)
        {
            return;
        }
        var uivs = GetGuideTransform(E_GuideButtons.Activity).GetComponent<UIVisitor>();
        if (uivs != null)
        {
            bool opened = true;
            var parCfg = WorldParConfigManager.Instance().getParConfig(94);

            if (parCfg != null)
            {
                opened = parCfg.parValue <= MyPlayerInfo.Instance().Level;
            }

            if (!opened)
            {
                uivs.labels[0].text = (parCfg.parValue + GUIHelper.ParseStringTable(1050550));
            }
            else
            {
                uivs.labels[0].text = string.Empty;
            }

            GUIHelper.SetButtonActive(opened, uivs.buttons[0]);
        }

        if (names == null)
        {
            return;
        }

        Transform tr;
        for (int i = 0, count = names.Length; i < count; ++i)
        {
            if (names[i] == E_GuideButtons.Activity.ToString())
            {
                continue;
            }
            if (m_guideButtons.TryGetValue(names[i], out tr) && tr != null)
            {
                if (names[i] == E_GuideButtons.Wing.ToString())
                {
                    GUIHelper.ShowActive(tr, active);
                    // Recording the request lets OnWingOpenTimeChange re-evaluate later without
                    // another guide call.
                    _WingActiveBtVsb = active;
                    if (active)
                    {
                        bool wingshow=JudgeWingBtVsb();
                        GUIHelper.ShowActive(tr, wingshow);
                    }
                    else
                    {
                        GUIHelper.ShowActive(tr, active);
                    }
                    continue;
                }
                if (names[i] == E_GuideButtons.SeverDay.ToString())
                {
                    // Recording the request lets OnTotalLoginInfo re-evaluate later without
                    // another guide call.
                    _SevenDayBtVisible = active;
                    if (active)
                    {
                        bool bb = JudgeSevenDayBtVsb();
                        GUIHelper.ShowActive(tr, bb);
                    }
                    else
                    {
                        GUIHelper.ShowActive(tr, active);
                    }
                        continue;
                }
                // The online-reward button is driven by RefreshOnlineTime and
                // CheckOnlineRewardsBtn, not by guide requests.
                if(names[i]==E_GuideButtons.AwardOnline.ToString())
                {
                    continue;
                }
                GUIHelper.ShowActive(tr, active);
            }
        }

        // Buttons may have been shown or hidden above, so both grids are told to lay out again.
        CityRightTopBtnsReposition();
    }

    /// <summary>
    /// Sets repositionNow on whichever of the two button grids exists; neither is required.
    /// </summary>
    void CityRightTopBtnsReposition()
    {
        if (m_accessor.m_limitedTimeBtnGrid)
        {
            m_accessor.m_limitedTimeBtnGrid.repositionNow = true;
        }
        if (m_accessor.m_fixedBtnGrid)
        {
            m_accessor.m_fixedBtnGrid.repositionNow = true;
        }
    }

    void OnWingOpenTimeChange()
    {
        bool wingsActive = JudgeWingBtVsb();

        GUIHelper.ShowActive(m_accessor.WingActiveBt.transform, wingsActive);
    }

    /// <summary>
    /// True only when the guide has enabled the button, OPEN_WING_LEVER exists, the player's level
    /// reaches it and the wing is not yet activated. A missing config hides the button.
    /// </summary>
    bool JudgeWingBtVsb()
    {
        if (!_WingActiveBtVsb)
        {
            return false;
        }
        var mpinfo = MyPlayerInfo.Instance();
        WorldParConfig parCfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.OPEN_WING_LEVER);
        if (parCfg != null)
        {
            if (mpinfo.Level >= parCfg.parValue)
            {
                if (!mpinfo.WingDataForActive.isActivate)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Shows the button while any of the login-gift days 1 to 14 has a status other than 2. Index 0
    /// is not read, so revStatus needs at least 15 entries. For example, if every day from 1 to 14
    /// has status 2, the button is hidden.
    /// </summary>
    bool JudgeSevenDayBtVsb()
    {
        if (!_SevenDayBtVisible)
        {
            return false;
        }

        var info = TotalLoginManager.Instance().Info;

        if (info == null)
        {
            return false;
        }
        bool b = false;

        for (int i = 1; i <= 14; i++)
        {
            if (info.revStatus[i] != 2)
            {
                b = true;
                break;
            }
        }

        return b;
    }

    /// <summary>
    /// Recomputes visibility from TotalLoginManager's stored info rather than from the struct
    /// passed in.
    /// </summary>
    void OnTotalLoginInfo(LoginSevenDaysGiftStruct info)
    {
        bool b = JudgeSevenDayBtVsb();
        Transform tr = GetGuideTransform(E_GuideButtons.SeverDay);
        if (tr != null)
        {
            GUIHelper.ShowActive(tr, b);
        }
    }

    /// <summary>
    /// Wraps the caller's action so the top-right grids re-layout after it runs. The Activity
    /// button is handled here by unlocking it and playing the newbie sound effect; every other name
    /// goes to the base class with the wrapped action.
    /// </summary>
    public override void ShowGuideButton(string name, bool show, EShowButtonType showbuttonType, System.Action ac)
    {
        CheckOpenRightFold(name, show);
        System.Action action = delegate()
        {
            if (ac != null)
            {
                ac();
            }
            CityRightTopBtnsReposition();
        };

        if (name == E_GuideButtons.Activity.ToString())
        {
            Transform tr;

            if (m_guideButtons.TryGetValue(name, out tr) && tr != null)
            {
                UIVisitor uiv = tr.GetComponent<UIVisitor>();
                if (uiv != null)
                {
                    if (show)
                    {
                        uiv.labels[0].text = string.Empty;
                    }

                    GUIHelper.SetButtonActive(show, uiv.buttons[0]);
                }

                action();

                GUISFXHelper.PlaySFXNewbie();
            }
        }
        else
        {
            base.ShowGuideButton(name, show, showbuttonType, action);
        }
    }

    /// <summary>
    /// Only a show request can open the fold. A name counts as right-side when it matches an enum
    /// value from SignIn up to the value before Size. For example, "Union" (9) expands the right
    /// fold if fold buttons are unlocked, while "Wing" (5) does not.
    /// </summary>
    void CheckOpenRightFold(string name, bool show)
    {
        if (!show)
        {
            return;
        }
        bool isRightBtn = false;
        for (int i = (int)E_GuideButtons.SignIn, count = (int)E_GuideButtons.Size; i < count; i++)
        {
            if (name == ((E_GuideButtons)i).ToString())
            {
                isRightBtn = true;
                break;
            }
        }
        if (isRightBtn && IsFoldBtnOpen())
        {
            RightFoldBtnExpand(1);
        }
    }

    /// <summary>
    /// Several entries return the button's parent rather than the button itself, so guide show and
    /// hide calls act on the whole container. Unnamed or unlisted values return null.
    /// </summary>
    public Transform GetGuideTransform(E_GuideButtons type)
    {
        switch (type)
        {
            case E_GuideButtons.Activity:
                return m_accessor.m_activityBtn;
            case E_GuideButtons.DailyTask:
                return m_accessor.m_dailyTaskBtn.parent;
            case E_GuideButtons.SignIn:
                return m_accessor.m_SignInBtn.parent;
            case E_GuideButtons.AwardOnline:
                return m_accessor.m_onlineRewardsBtn.transform;
            case E_GuideButtons.SeverDay:
                return m_accessor.TotalLoginBt.transform;
            case E_GuideButtons.Wing:
                return m_accessor.WingActiveBt.transform;
            case E_GuideButtons.OfflineMining:
                return m_accessor.m_scoopMineBtn.parent;
            case E_GuideButtons.Union:
                return m_accessor.UnionBtn;
            case E_GuideButtons.Activement:
                return m_accessor.ActivementBtn;
            case E_GuideButtons.Sale:
                return m_accessor.SaleBtn;
            case E_GuideButtons.UnionManorFight:
                return m_accessor.UnionManorFightBtn;
            case E_GuideButtons.RoutineTasks:
                return m_accessor.RoutineTasksBtn.transform;
            case E_GuideButtons.GoldTree:
                return m_accessor.GoldTreeBtn.transform;
            case E_GuideButtons.Exchange:
                return m_accessor.ExchangeBtn.transform;
            default:
                return null;
        }
    }
    #endregion

    #region red tip

    /// <summary>
    /// Mail feeds the left fold panel (panel 0).
    /// </summary>
    void MainUI_OnNewMailTip(bool visible)
    {
        if (m_accessor.m_mailTip != null)
        {
            m_accessor.m_mailTip.enabled = visible;
            JudeFoldBtnRedTip(E_FOLD_BTN_RED_TIP_TYPE.Mail, visible, 0);
        }
    }

    /// <summary>
    /// Latest visibility per notification type. The rank tip is lit while any type's stored value
    /// is true.
    /// </summary>
    Dictionary<NotificationManager.EType, bool> _rankTipDic;

    void MainUI_OnRankTip(NotificationManager.EType type, bool visible)
    {
        if (_rankTipDic == null)
        {
            _rankTipDic = new Dictionary<NotificationManager.EType, bool>();
        }
        // The new value is stored first, and then the other types are ORed in. For example, if
        // type A is true and type B reports false, the tip stays on because of A.
        _rankTipDic[type] = visible;

        foreach (var j in _rankTipDic)
        {
            if (j.Key != type)
            {
                visible |= j.Value;
            }
        }
        try
        {
            if (m_accessor.m_rankTip != null)
            {
                m_accessor.m_rankTip.enabled = visible;
            }
        }
        catch (Exception exp)
        {
            Logger.LogError(" MainUI_OnRankTip Error：" + exp.Message);
        }
    }

    void MainUI_OnRankTipOther(NotificationManager.EType type, bool rankVisible, bool rewardVisible)
    {
        bool visible = rankVisible || rewardVisible;
        MainUI_OnRankTip(type, visible);
    }

    void MainUI_OnActivityRedTipDelegate(NotificationManager.EType type, bool rewardVisible)
    {
        MainUI_OnRankTip(type, rewardVisible);
    }

    /// <summary>
    /// Free digging hours for the current VIP level, read from the VIP-plus config.
    /// </summary>
    int getVipScoopFreeTime()
    {
        uint vipLevel = VipManager.Instance().VipLevel;
        return VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.TreasureFreeTime, (int)vipLevel);
    }

    /// <summary>
    /// Lights the mine tip when the whole hours elapsed since m_MineStartTime exceed the VIP free
    /// hours. For example, a start 10 hours ago against 8 free hours lights it. A start time of 0
    /// or less, or a failed time conversion (which leaves realHour at 0), normally leaves it off.
    /// </summary>
    void updateMineTip()
    {
        if (GameInfo.Instance().m_MineStartTime > 0)
        {
            int realHour = 0;
            try
            {
                DateTime serverTimeS = GUIHelper.ConvertClientTime_GMT((ulong)GameInfo.Instance().m_MineStartTime);
                realHour = (int)(GameInfo.Instance().CurrentTime - serverTimeS).TotalHours;
            }
            catch (Exception)
            {

            }
 
            if (realHour > getVipScoopFreeTime())
            {
                MainUI_OnScoopMineTip(true);
                return;
            }
        }
        MainUI_OnScoopMineTip(false);
    }

    GameObject m_MinefvxObj;
    /// <summary>
    /// Mining feeds the right fold panel (panel 1). The star-ring effect is created once while
    /// visible and destroyed when hidden.
    /// </summary>
    void MainUI_OnScoopMineTip(bool visible)
    {
        UIVisitor uiv = m_accessor.m_scoopMineBtn.GetComponent<UIVisitor>();
        if (uiv != null)
        {
            JudeFoldBtnRedTip(E_FOLD_BTN_RED_TIP_TYPE.Mining, visible, 1);
            uiv.sprites[0].enabled = visible;
        }

        if (visible)
        {
            if (m_MinefvxObj == null)
            {
                m_MinefvxObj = GUIHelper.PlayVFXByName("ui_star_ring", uiv.mTrans, new Vector3(70f, 70f, 70f), new Vector3(-3f, 4f, 0f), float.MaxValue);
            }
        }
        else
        {
            if (m_MinefvxObj != null)
            {
                Destroy(m_MinefvxObj);
                m_MinefvxObj = null;
            }
        }
    }

    void MainUI_OnDailyMissionTip(bool visible)
    {
        if (m_accessor.m_dailyMissionTip != null)
        {
            m_accessor.m_dailyMissionTip.enabled = visible;
            JudeFoldBtnRedTip(E_FOLD_BTN_RED_TIP_TYPE.DailyAward, visible, 1);
        }
    }

    void MainUI_OnSignSysTip(bool visible)
    {
        if (m_accessor.m_signSysTip != null)
        {
            m_accessor.m_signSysTip.enabled = visible;
            JudeFoldBtnRedTip(E_FOLD_BTN_RED_TIP_TYPE.Sign, visible, 1);
        }
    }
    GameObject achievementTipVFX;
    /// <summary>
    /// Achievement feeds the right fold panel. The effect is created the first time the tip becomes
    /// visible; after that it is toggled rather than recreated.
    /// </summary>
    void OnAchievementTip(bool visible)
    { 
        if (m_accessor.m_AchievementTip != null)
        {
            m_accessor.m_AchievementTip.enabled = visible;
            JudeFoldBtnRedTip(E_FOLD_BTN_RED_TIP_TYPE.Achievement, visible, 1);
            if (achievementTipVFX == null)
            {
                if (visible)
                {
                    achievementTipVFX = GUIHelper.PlayVFXByName("ui_star_ring", m_accessor.m_AchievementTip.transform.parent, new Vector3(70f, 70f, 70f), Vector3.zero, 0);
                }
            }
            else
            {
                GUIHelper.ShowActive(achievementTipVFX.transform, visible);
            }
        }
    }

    /// <summary>
    /// The golden-castle tip is the OR of the event flag and the item-based flag, so either source
    /// alone keeps it lit.
    /// </summary>
    bool _OnGoldenCastleTipVisible = false;
    bool _OnGoldenCastleTipByPropVisible = false;
    GameObject GoldenCastleTipVFX;
    void OnGoldenCastleTip(bool visible)
    {
        _OnGoldenCastleTipVisible = visible;
        if (m_accessor.m_GoldenCastleTip != null)
        {
            m_accessor.m_GoldenCastleTip.enabled = (_OnGoldenCastleTipVisible||_OnGoldenCastleTipByPropVisible);
        }
        if (GoldenCastleTipVFX == null)
        {
            if (visible)
            {
                GoldenCastleTipVFX = GUIHelper.PlayVFXByName("ui_gt_glow", m_accessor.GoldenCastleBtn.transform, new Vector3(70f, 70f, 70f), Vector3.zero, float.MaxValue);
            }
        }
        else
        {
            GUIHelper.ShowActive(GoldenCastleTipVFX.transform, visible);
        }
    }
    float _equipcastByPropTime = 0;
    /// <summary>
    /// Each call restarts the expiry timer. StopCoroutine with a string stops a coroutine that was
    /// started with the same string, which is why both calls use the name.
    /// </summary>
    void OnGoldenCastleTipByProp(bool visible, float leftTime)
    {
        _OnGoldenCastleTipByPropVisible = visible;
        if (m_accessor.m_GoldenCastleTip != null)
        {
            m_accessor.m_GoldenCastleTip.enabled = (_OnGoldenCastleTipVisible || _OnGoldenCastleTipByPropVisible);
        }
        _equipcastByPropTime = leftTime;
        StopCoroutine("EquipcastByPropCount");
        StartCoroutine("EquipcastByPropCount");
    }

    /// <summary>
    /// After leftTime seconds, clears only the item-based flag and recomputes the tip. A leftTime
    /// of 0 or less ends at once and leaves the flag as it was set.
    /// </summary>
    IEnumerator EquipcastByPropCount()
    {
        if (_equipcastByPropTime > 0)
        {
            yield return new WaitForSeconds(_equipcastByPropTime);
            _OnGoldenCastleTipByPropVisible = false;
            if (m_accessor.m_GoldenCastleTip != null)
            {
                m_accessor.m_GoldenCastleTip.enabled = (_OnGoldenCastleTipVisible || _OnGoldenCastleTipByPropVisible);
            }
        }
    }

    void MainUI_OnTotalTip(bool visible)
    {
        if (m_accessor.totalTipSprite != null)
        {
            m_accessor.totalTipSprite.enabled = visible;
        }
    }

    GameObject dailyTaksTipVFX;
    /// <summary>
    /// Daily tasks feed the right fold panel. The effect is created once and then only toggled.
    /// </summary>
    void OnDailyTasksTip(bool visible)
    {
        if (m_accessor.m_dailytaskTip)
        {
            m_accessor.m_dailytaskTip.enabled = visible;
            JudeFoldBtnRedTip(E_FOLD_BTN_RED_TIP_TYPE.DailyTask, visible, 1);
            if (visible)
            {
                if (dailyTaksTipVFX == null)
                {
                    dailyTaksTipVFX = GUIHelper.PlayVFXByName("ui_star_ring", m_accessor.m_dailyTaskBtn, new Vector3(70f, 70f, 70f), Vector3.zero, 0);
                }
                else
                {
                    GUIHelper.ShowActive(dailyTaksTipVFX.transform, true);
                }
            }
            else
            {
                if (dailyTaksTipVFX != null)
                {
                    GUIHelper.ShowActive(dailyTaksTipVFX.transform, false);
                }
            }
        }
    }

    /// <summary>
    /// 0/0 is treated as "no dice data" and clears the label; any other pair is shown as left/max.
    /// </summary>
    void OnDailyTaskDiceCountTip(int leftDice, int maxDice)
    {
        if (leftDice == 0 && maxDice == 0)
        {
            m_accessor.m_dailytaskDiceCount.text = string.Empty;
        }
        else
        {
            m_accessor.m_dailytaskDiceCount.text = leftDice.ToString() + "/" + maxDice.ToString();
        }
    }

    /// <summary>
    /// Showing stores 0 so NowInMainCity restores the dot next session. Hiding does not touch the
    /// stored value; PopupBtnOnClick is what stores 1.
    /// </summary>
    void PopupRedTip(bool bShow)
    {
        if (bShow)
        {
            PlayerPrefs.SetInt(Helper.PopupClickStr, 0);
        }
        m_accessor.m_popup_btn.GetComponent<TweenScale>().enabled = bShow;
        m_accessor.m_popup_tip.enabled = bShow;
        JudeFoldBtnRedTip(E_FOLD_BTN_RED_TIP_TYPE.Popup, bShow, 0);
    }
    #endregion

    #region btn onClick

    private void AddCoinOnClick()
    {
        GoldenHandManager.Instance.OnEnter();
    }

    private void ChatButtonOnClick()
    {
        if (ComponentSingleton<ChatUI>.Ins.IsShowAndActive())
        {
            ComponentSingleton<ChatUI>.Ins.SetChatUIVisible(true);
        }
    }

    /// <summary>
    /// Re-applies every level-gated element after a level-up. The evaluation slot is reset only
    /// while in the city level, and the fold arrows appear once FOLD_BUTTION_LEVEL is reached.
    /// </summary>
    void OnLevelUp()
    {
        AstrologyManager.Instance().checkEquipLimit();

        GUIHelper.OpenChatUI(E_Chat_Region.City);
        CheckShieldingButtons();

        if (GameInfo.Instance().LevelType == ELevelType.City)
        {
            CheckFightEvluationBtn();
        }

        bool bOpen = IsFoldBtnOpen();
        GUIHelper.ShowActive(m_accessor.m_TransLeftFoldBtn, bOpen);
        GUIHelper.ShowActive(m_accessor.m_TransRightFoldBtn, bOpen);

        GridCenterRepostion();
    }

    private void AddBlueCrystalOnClick()
    {
        if (!ComponentSingleton<GamePayUI>.Ins.IsShow)
        {
            GamePayManager.Instance().ShowPayUI();
        }
    }

    private void AddRedCrystalOnClick()
    {
        if (!ComponentSingleton<CrystalConvertUI>.Ins.IsShow)
        {
            CrystalConvertManager.Instance().OnEnter();
        }
    }
    #region OnlineRewards
    /// <summary>
    /// Seconds left on the current online-reward countdown, taken from the last RefreshOnlineTime
    /// call.
    /// </summary>
    private float m_RemainingTime;
    /// <summary>
    /// Current reward stage. Stage 0 means no reward, and clicks and presses are ignored.
    /// </summary>
    private int m_OnlineStage;
    /// <summary>
    /// True once the countdown has finished. It switches the button from showing a tooltip on press
    /// to claiming on click.
    /// </summary>
    private bool m_Unclaimed;
    /// <summary>
    /// Realtime moment the running countdown ends, read by HandleInitMainCityData to resume it.
    /// </summary>
    private float lastTime;

    private void _AddAwardItem(List<UIItem> items, UIItem item)
    {
        if (item != null)
        {
            items.Add(item);
        }
    }
    /// <summary>
    /// The item ID is cast to ushort, so IDs must fit in 0–65535. BagManager builds the display
    /// item from this temporary message.
    /// </summary>
    private UIItem _GenUIItem(int iItemID, int iNum)
    {
        ItemInMsg_CSharp item = new ItemInMsg_CSharp();
        item.itemType = (ushort)iItemID;
        item.itemDurableOrNum = (uint)iNum;
        return BagManager.Instance().genUIItem(item);
    }

    /// <summary>
    /// Only a ready reward reacts to a click. It needs at least 2 free bag slots, otherwise it
    /// shows a hint. Up to three items with positive IDs from the stage's config are collected and
    /// shown in the reward UI with the ONLINE reward type.
    /// </summary>
    private void OnlineRewardsBntOnClick(GameObject go)
    {
        if (m_OnlineStage == 0)
            return;

        if (m_Unclaimed)
        {
            if (BagManager.Instance().getAllEmptySlot() < 2)
            {
                Helper.ShowOpHint(1001003);
                return;
            }

            onlinerewardsConfig tConfig = onlinerewardsConfigManager.Instance().GetRewardConfig(m_OnlineStage);
            if (tConfig != null)
            {
                List<UIItem> items = new List<UIItem>();

                if (tConfig.itemId1 > 0)
                {
                    _AddAwardItem(items, _GenUIItem(tConfig.itemId1, tConfig.itemNums1));
                }

                if (tConfig.itemId2 > 0)
                {
                    _AddAwardItem(items, _GenUIItem(tConfig.itemId2, tConfig.itemNums2));
                }

                if (tConfig.itemId3 > 0)
                {
                    _AddAwardItem(items, _GenUIItem(tConfig.itemId3, tConfig.itemNums3));

                }

                if (!ComponentSingleton<RewarUI>.Ins.IsShowAndActive())
                {
                    ComponentSingleton<RewarUI>.Ins.Show();
                }

                GUIGlobalEvent.Instance().RefreshPVPPrizes(GUIHelper.ParseStringTable(1050551), GUIHelper.ParseStringTable(1050552), items.ToArray(), RewarType.ONLINE);

            }
        }
    }

    private void requestOnlineRewards()
    {
        GUIGlobalEventHandler.Instance().RequestupDateOnlieneState();

    }

    /// <summary>
    /// The tooltip appears only while a countdown is running (a stage is set and not yet
    /// claimable). It is placed to the right of the button when the button sits on the left half of
    /// the screen, and to the left otherwise.
    /// </summary>
    private void OnlineRewardsBntPress(GameObject go, bool press)
    {
        if (m_OnlineStage == 0 || m_Unclaimed)
            return;

        if (press)
        {
            m_accessor.m_onlineRewardsTips.SetActive(true);
            if (MenuPlatform.Ins.IsInXScreenLeftSide(m_accessor.m_onlineRewardsBtn.transform))
                m_accessor.m_onlineRewardsTips.transform.localPosition = new Vector3(238f, -135f, 0);
            else
                m_accessor.m_onlineRewardsTips.transform.localPosition = new Vector3(-238f, -135f, 0);
            m_accessor.m_onlineRewardsTips.GetComponent<OnlineRewardTips>().showRewardInfo(m_OnlineStage);
        }
        else
        {
            m_accessor.m_onlineRewardsTips.SetActive(false);
        }
    }

    public void GetOnliineRewardsRst(int nErrorCode, int step, int lefttime)
    {           
            RefreshOnlineTime(step, lefttime);          
    }

    GameObject m_OnlinevfxObj;
    /// <summary>
    /// Below ONLINE_REWORD_LEVEL the button is hidden and nothing changes. Otherwise the old effect
    /// is destroyed, the handlers are rebound, and the state resets to not ready. The icon comes
    /// from the stage's config. Stage 0 hides the button; a positive time starts a countdown that
    /// ends in OnlineRewardsReady; no time makes it ready at once. For example, stage 2 with 300
    /// seconds counts down five minutes.
    /// </summary>
    public void RefreshOnlineTime(int stage, float lefttime)
    {
        if (CheckOnlineRewardsBtn())
        {
            return;
        }

        lastTime = Time.time;
        if (stage > 0 && !m_accessor.m_onlineRewardsBtn.activeSelf)
        {
            m_accessor.m_onlineRewardsBtn.SetActive(true);
        }
        if (m_OnlinevfxObj != null)
        {
            GameObject.Destroy(m_OnlinevfxObj);
            m_OnlinevfxObj = null;
        }
        UIEventListener.Get(m_accessor.m_onlineRewardsBtn).onClick = OnlineRewardsBntOnClick;
        UIEventListener.Get(m_accessor.m_onlineRewardsBtn).onPress = OnlineRewardsBntPress;
        m_OnlineStage = stage;
        m_Unclaimed = false;
        m_RemainingTime = lefttime;

        UIVisitor uv = m_accessor.m_onlineRewardsBtn.GetComponent<UIVisitor>();
        onlinerewardsConfig tconfig = onlinerewardsConfigManager.Instance().GetRewardConfig(m_OnlineStage);
        if (tconfig != null)
        {
            uv.sprites[0].atlas = UIAtlasManager.Ins.GetAtlas(tconfig.iocn_atlas);
            uv.sprites[0].spriteName = tconfig.icon;
        }
        uv.sprites[1].enabled = false;
        if (stage == 0)
        {
            uv.labels[0].text = string.Empty;
            m_accessor.m_onlineRewardsBtn.SetActive(false);
        }
        else
        {
            if (m_OnlineStage > 0 && m_RemainingTime > 0)
            {
                // Stored as a realtime deadline so that a later init can resume the countdown with
                // the correct remaining time.
                lastTime = Time.realtimeSinceStartup + m_RemainingTime;

                TimeCoolDown cd = TimeCoolDown.Begin(uv.labels[0], (uint)lefttime);
                cd.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMS;

                cd.OnFinish = () => { OnlineRewardsReady(); };
            }
            else if (m_OnlineStage > 0)
            {
                OnlineRewardsReady();                
            }
            else
            {
                uv.labels[0].text = string.Empty;
            }
        }
    }


    /// <summary>
    /// Marks the reward claimable, shows the red dot and a long-lived star effect, and clears the
    /// countdown label. RefreshOnlineTime destroys the effect on the next refresh.
    /// </summary>
    private void OnlineRewardsReady()
    {
        m_Unclaimed = true;
        UIVisitor uv = m_accessor.m_onlineRewardsBtn.GetComponent<UIVisitor>();
        uv.sprites[1].enabled = true;
        m_OnlinevfxObj = GUIHelper.PlayVFXByName("ui_star_ring", uv.mTrans, new Vector3(70f, 70f, 70f), new Vector3(-3f, 4f, 0f), float.MaxValue);

        uv.labels[0].text = string.Empty;
    }
    #endregion
    #endregion

    /// <summary>
    /// MIN_MAX_RANK_OPEN_TIME is read as HHMM for a one-hour window. For example, 2030 gives a
    /// start of 73800s (20:30) and an end of 77400s. At 20:45:10 (74710s) the entrance shows with a
    /// 2690s countdown; before the start it is hidden and re-checked at the start time; after the
    /// end it is hidden. m_HyPerlinkEntrance is shared with the crystal-land entrance, which runs
    /// after this in InitMenuProc and so sets the final label, click handler and visibility.
    /// </summary>
    private void updatePVPDoubleTime()
    {
        int openLev = (int)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.PVP_OPEN_LEVEL).parValue;
        if (MyPlayerInfo.Instance().Level < openLev)
        {
            hidePvpArenaEntrance();
            return;
        }

        WorldParConfig cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.MIN_MAX_RANK_OPEN_TIME);
        int during = (int)cfg.parValue;
        int startTime = (during % 100) * 60 + during / 100 * 3600;
        int endTime = startTime + 3600;
        DateTime now = GameInfo.Instance().CurrentTime;
        int stampTime = (now.Second) + (now.Minute * 60) + (now.Hour * 3600);
        if (stampTime >= startTime && stampTime < endTime)
        {
            showPvpArenaEntrance();
            var uiv = m_accessor.m_HyPerlinkEntrance.GetComponent<UIVisitor>();
            uiv.labels[0].text = GUIHelper.ParseStringTable(1050553);
            UIEventListener.Get(uiv.buttons[0].gameObject).onClick = BtnEnterPVPMedalOnClick;
            TimeCoolDown cd = TimeCoolDown.Begin(m_accessor.m_HyPerlinkEntrance.GetComponent<UIVisitor>().labels[1], (uint)(endTime - stampTime));
            cd.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;
            cd.OnFinish = () => { hidePvpArenaEntrance(); };
        }
        else if (stampTime < startTime)
        {
            hidePvpArenaEntrance();
            if (IsInvoking("updatePVPDoubleTime"))
            {
                CancelInvoke("updatePVPDoubleTime");
            }
            // Name-based Invoke; the int delay converts to float seconds. Any pending call is
            // cancelled first so only one stays scheduled.
            Invoke("updatePVPDoubleTime", startTime - stampTime);
        }
        else
        {
            hidePvpArenaEntrance();
        }
    }

    private void showPvpArenaEntrance()
    {
        if (!m_accessor.m_HyPerlinkEntrance.activeSelf)
        {
            m_accessor.m_HyPerlinkEntrance.SetActive(true);
        }
    }

    private void hidePvpArenaEntrance()
    {
        if (m_accessor.m_HyPerlinkEntrance.activeSelf)
        {
            m_accessor.m_HyPerlinkEntrance.SetActive(false);
        }
    }
    #region//功能屏蔽按钮
    /// <summary>
    /// Each feature button is shown when the player's level reaches its parameter. A missing
    /// parameter leaves that button as it was. Routine tasks are hidden outright when
    /// ROUTINE_TASKS_OFF is 0. The guardian button needs its parameter plus 2 (parameter 30 needs
    /// level 32). Several quick buttons also require a helper check to pass.
    /// </summary>
    private void CheckShieldingButtons()
    {
        int nLev = MyPlayerInfo.Instance().Level;
        WorldParConfig curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.OPEN_FORCERANK);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.m_ForceRankBtn.transform.parent, (nLev >= curConfig.parValue));
        }
        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.OPEN_ONLINE_REWORD);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.m_PrizeBtn.transform.parent, (nLev >= curConfig.parValue));
        }
        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.OPEN_STORE);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.m_MallBtn.transform.parent, (nLev >= curConfig.parValue));
        }
        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.SALE_OPEN);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.SaleBtn.transform.parent, (nLev >= curConfig.parValue));
        }
        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.UNION_OPEN);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.UnionBtn.transform.parent, (nLev >= curConfig.parValue));
        }
        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.HEIGHTCENTER_OPEN);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.ActivementBtn.transform.parent, (nLev >= curConfig.parValue));
        }
        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLDCASTLE_OPEN);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.GoldenCastleBtn.transform, (nLev >= curConfig.parValue));
        }

        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ROUTINE_TASKS_OFF);
        if (curConfig != null && curConfig.parValue == 0)
        {
            GUIHelper.ShowActive(m_accessor.RoutineTasksBtn.transform, false);
        }
        else
        {
            curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ROUTINE_TASKS_LEVEL);
            if (curConfig != null)
            {
                GUIHelper.ShowActive(m_accessor.RoutineTasksBtn.transform, (nLev >= curConfig.parValue));
            }
        }

        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.CARNIVAL_BTN_OPEN);
        if (curConfig != null && curConfig.parValue == 0)
        {
            OnHideAllCarnivalBtnInMainUI();
        }

        //主界面幸运抽奖按钮
        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.LOTTERYBOXOPENLEVEL);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.LotteryBoxBtn.transform, (nLev >= curConfig.parValue));          
        }
        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLDTREE_LEVEL);
        if (curConfig != null)
        {
            // The gold tree button also needs the last visibility sent through
            // OnGoldTreeBtVisible.
            GUIHelper.ShowActive(m_accessor.GoldTreeBtn.transform, (nLev >= curConfig.parValue)&&_goldTreeVsb);          
        }

        //兑换系统
        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.EXCHANGE_SYS_OPEN_LEVEL);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.ExchangeBtn.transform, (nLev >= curConfig.parValue));
        }

       
        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.RED_CRYSTAL_OPEN_LEVEL);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.m_addRedCrystalBtn, (nLev >= curConfig.parValue));
        }

        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.MANOR_FIGHT_OPEN_LEVEL);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.UnionManorFightBtn, (nLev >= curConfig.parValue));
        }

        // 新主界面快速提升按钮
        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.SKILL_QUICK_OPEN);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.SkillPointTipBtn, nLev >= curConfig.parValue && Helper.IsSkillPointRemain());
        }
        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.EQUIPLEVEL_QUICK_OPEN);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.EquipLevelTipBtn, nLev >= curConfig.parValue && Helper.IsExitEquipLessThan7());
        }
        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.INLAY_OPEN);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.InlayTipBtn, nLev >= curConfig.parValue && Helper.IsExitGemCanInlay());
        }
        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.TEMPLE_OPEN);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.EquipTempleTipBtn, nLev >= curConfig.parValue && Helper.IsExitEquipCanPutInTemple());
        }
        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ASTROLOGY_OPEN);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.AstrologyTipBtn, nLev >= curConfig.parValue && AstrologyManager.Instance().IsShowAstrologyQuickIcon);
        }
        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.MAYA_OPEN);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.MayaTipBtn, nLev >= curConfig.parValue && Helper.IsMayaCanUpdate());
        }

        curConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GUARDIAN);
        if (curConfig != null)
        {
            GUIHelper.ShowActive(m_accessor.GuardenTipBtn, (nLev >= (curConfig.parValue + 2)) && Helper.IsGuardenNotOpen());
        }

        //首充按钮
        GUIHelper.ShowActive(m_accessor.FirstRechargeBtn, (!OpenActivityManager.Instance().FirstRechareFinished()));

        //活动礼包入口 
        var cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.HOTACTIVITY_SWITCH);
        // When HOTACTIVITY_SWITCH is 0, the open-activity button is hidden once and cached. A
        // non-null m_openActivityBtn then makes OpenActivityRedPoint skip updates while its red
        // point is inactive.
        if (cfg != null && cfg.parValue == 0 && m_openActivityBtn == null)
        {
            m_openActivityBtn = m_accessor.m_openActivityRedPoint.transform.parent;
            if (m_openActivityBtn != null)
            {
                GUIHelper.ShowActive(m_openActivityBtn, false);
            }
        }

        //彩虹屋限购btn
        GUIHelper.ShowActive(m_accessor.BuyLimitBtn, Helper.IsBuyLimitOpen);

        GridCenterRepostion();
    }

    /// <summary>
    /// Returns true, after hiding the button, when the player is below ONLINE_REWORD_LEVEL;
    /// RefreshOnlineTime then stops. A missing parameter means no gate.
    /// </summary>
    private bool CheckOnlineRewardsBtn()
    {
        WorldParConfig cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ONLINE_REWORD_LEVEL);
        if (cfg != null)
        {
            if (MyPlayerInfo.Instance().Level >= cfg.parValue)
            {
                return false;
            }
            else
            {
                GUIHelper.ShowActive(m_accessor.m_onlineRewardsBtn.transform, false);
                return true;
            }           
        }     

        return false;
    }

    /// <summary>
    /// A missing FIGHT_FORCE_EVALUATION parameter keeps the evaluation button hidden.
    /// </summary>
    private bool CheckFightForceEvaluation()
    {
        WorldParConfig cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.FIGHT_FORCE_EVALUATION);
        if (cfg != null)
        {
            if (MyPlayerInfo.Instance().Level >= cfg.parValue)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        return false;
    }
    #endregion

    /// <summary>
    /// The checks are separate ifs, not else-ifs, so each matching reason type takes its action.
    /// Both union-boss reasons and the world-boss activity reason only mark the boss status dirty.
    /// </summary>
    void SystemBroadcast(GC_Mobile_SystemBroadcast systemBroadcast)
    {
        if (systemBroadcast.reasonType == ((uint)MobileLogReasonType.MobileLogReason_ManorFight_NeedFireBuild))
        {
            RefreshCastleInfo();
        }
        if (systemBroadcast.reasonType == ((uint)MobileLogReasonType.MobileLogReason_ManorFight_DestroyBuild))
        {
            GUIGlobalEvent.Instance().ShowGoldenCastleTip(false);
            HandleGoldGuardQuickEnterTip(0);
        }
        if (systemBroadcast.reasonType == ((uint)MobileLogReasonType.MobileLogReason_UnionBoss_Starting) ||
            systemBroadcast.reasonType == ((uint)MobileLogReasonType.MobileLogReason_UnionBoss_End))
        {
            RequestWorldBossStatus();
        }
        if (systemBroadcast.reasonType == ((uint)MobileLogReasonType.MobileLogReason_World_BossActivityStatus))
        {
            RequestWorldBossStatus();
        }
    }

    void intoGoldenCastleUI(GameObject go)
    {
        GUIGlobalEventHandler.Instance().intoCastleUI();
    }

    /// <summary>
    /// curState is compared as a string "0" to "3"; any other value only reschedules. In
    /// preparation (state 0), the castle countdown is cleared on Tuesday or Saturday from 20:00, on
    /// Wednesday or Sunday before 20:00, or when there is no guard union; otherwise it counts down
    /// to the state end. States 1–3 clear the countdown, light the castle tip and show the guard
    /// quick entry with the time left.
    /// </summary>
    void RefreshCastleDate()
    {
        int invokeInterval = 60;

        uint timeSpan = Helper.EndTimeToTimeSpanSeconds(GameInfo.Instance().GoldenHallInfo.goldenHallInfo.stateEndTime);

        switch (GameInfo.Instance().GoldenHallInfo.goldenHallInfo.curState.ToString())
        {
            case "0":
                //准备阶段
                bool bContinue = false;
                DayOfWeek day = GameInfo.Instance().CurrentWeek;
                if (day == DayOfWeek.Tuesday || day == DayOfWeek.Saturday)
                {
                    int hour = GameInfo.Instance().CurrentTime.Hour;

                    if (hour >= 20)
                    {
                        bContinue = true;
                    }
                }
                else if (day == DayOfWeek.Wednesday || day == DayOfWeek.Sunday)
                {
                    int hour = GameInfo.Instance().CurrentTime.Hour;

                    if (hour < 20)
                    {
                        bContinue = true;
                    }
                }

                if (bContinue || GameInfo.Instance().GoldenHallInfo.goldenHallInfo.guardUnionID <= 0)
                {
                    RightTopEnterCountDownTimer(0, E_QUICK_ENTER_TYPE.GOLD_CASTLE);
                }
                else
                {
                    RightTopEnterCountDownTimer(timeSpan, E_QUICK_ENTER_TYPE.GOLD_CASTLE);
                }
                GUIGlobalEvent.Instance().ShowGoldenCastleTip(false);
                HandleGoldGuardQuickEnterTip(0);

                invokeInterval = 60;

                break;
            case "1":
                //攻城阶段1
                RightTopEnterCountDownTimer(0, E_QUICK_ENTER_TYPE.GOLD_CASTLE);
                GUIGlobalEvent.Instance().ShowGoldenCastleTip(true);
                HandleGoldGuardQuickEnterTip((int)timeSpan);
                invokeInterval = 60;
                break;
            case "2":
                //攻城阶段2
                RightTopEnterCountDownTimer(0, E_QUICK_ENTER_TYPE.GOLD_CASTLE);
                GUIGlobalEvent.Instance().ShowGoldenCastleTip(true);
                HandleGoldGuardQuickEnterTip((int)timeSpan);
                invokeInterval = 60;
                break;
            case "3":
                //攻城阶段3
                RightTopEnterCountDownTimer(0, E_QUICK_ENTER_TYPE.GOLD_CASTLE);
                GUIGlobalEvent.Instance().ShowGoldenCastleTip(true);
                HandleGoldGuardQuickEnterTip((int)timeSpan);
                invokeInterval = 60;
                break;
        }
        // Re-checks at whichever comes first, 60 seconds or the state end. For example, 25s left
        // schedules 25s and 3600s left schedules 60s. Any pending check is cancelled first so only
        // one stays scheduled.
        if (IsInvoking("RefreshCastleInfo"))
        {
            CancelInvoke("RefreshCastleInfo");
        }
        if (timeSpan > invokeInterval)
        {
            Invoke("RefreshCastleInfo", invokeInterval);
        }
        else
        {
            Invoke("RefreshCastleInfo", timeSpan);
        }

    }

    /// <summary>
    /// Picks the button for the type: golden castle, or the manor-fight button for both manor
    /// types. A manor fight adds a fire effect once, and bidding removes it. Zero time clears the
    /// label; otherwise an hours:minutes:seconds countdown starts, with a type-specific prefix for
    /// the two manor types.
    /// </summary>
    void RightTopEnterCountDownTimer(uint leftTime, E_QUICK_ENTER_TYPE type)
    {
        UIVisitor uiv = null;
        if (type == E_QUICK_ENTER_TYPE.GOLD_CASTLE)
        {
            uiv = m_accessor.GoldenCastleBtn.GetComponent<UIVisitor>();
        }

        if (type == E_QUICK_ENTER_TYPE.MANOR_FIGHT || type == E_QUICK_ENTER_TYPE.MANOR_BIDING)
        {
            uiv = m_accessor.UnionManorFightBtn.GetComponent<UIVisitor>();
            if (type == E_QUICK_ENTER_TYPE.MANOR_FIGHT)
            {
                if (manorFightFireGo == null)
                {
                    manorFightFireGo = GUIHelper.LoadGUIVFX("ui_fire_01");
                    if (manorFightFireGo != null)
                    {
                        manorFightFireGo.transform.parent = uiv.mTrans;
                        manorFightFireGo.transform.localPosition = new Vector3(0f, 22f, 0);
                        manorFightFireGo.transform.localScale = new Vector3(35f, 52f, 1f);
                    }
                }
            }
            else
            {
                if (manorFightFireGo != null)
                {
                    // Unity's == reports a destroyed object as null, so a later manor fight
                    // recreates the fire effect even though the field is not cleared here.
                    Destroy(manorFightFireGo);
                }
            }
        }

        if (uiv == null)
        {
            return;
        }
        if (leftTime <= 0)
        {
            uiv.labels[0].text = string.Empty;
        }
        else
        {
            TimeCoolDown cold = TimeCoolDown.Begin(uiv.labels[0], leftTime);
            cold.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMS;
            if (type == E_QUICK_ENTER_TYPE.MANOR_FIGHT)
            {
                cold.coolTimePrefix = GUIHelper.ParseStringTable(1050554);
            }
            else if (type == E_QUICK_ENTER_TYPE.MANOR_BIDING)
            {
                cold.coolTimePrefix = GUIHelper.ParseStringTable(1050555);
            }
        }
    }

    GameObject manorFightFireGo;
    /// <summary>
    /// Removes the fire effect and stops the manor countdown by disabling its TimeCoolDown before
    /// clearing the label.
    /// </summary>
    public void DestroyManorFightFireGo()
    {
        if (manorFightFireGo != null)
        {
            Destroy(manorFightFireGo);
        }
        UIVisitor uiv = m_accessor.UnionManorFightBtn.GetComponent<UIVisitor>();
        if (uiv != null)
        {
            TimeCoolDown cold = uiv.labels[0].transform.GetComponent<TimeCoolDown>();
            if (cold != null)
            {
                cold.enabled = false;
            }
            uiv.labels[0].text = string.Empty;
        }
    }

    /// <summary>
    /// Target of the name-based Invoke in RefreshCastleDate; it only marks golden-hall data dirty.
    /// </summary>
    void RefreshCastleInfo()
    {
        GameDataCacheUpdateManager.Instance().SetDirty(GameDataCacheUpdateManager.E_CacheDataType.GoldenHallInfo, true);
    }

 
    private void TotalLoginBtnOnClick()
    {
        TotalLoginManager.Instance().OnEnter();
    }

    /// <summary>
    /// Ignored below SEVEN_AWARD_OPEN_LEVEL. A positive tip count activates the button, but a zero
    /// count only hides the tip and leaves the button's active state alone.
    /// </summary>
    void OnTotalLoginButtonVsb(bool vsb, int tipNum)
    {
        WorldParConfig cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.SEVEN_AWARD_OPEN_LEVEL);
        if (cfg != null && cfg.parValue > MyPlayerInfo.Instance().Level)
        {
            return;
        }

        bool isTip = tipNum > 0;
        if (isTip && !m_accessor.TotalLoginBt.activeSelf)
        {
            m_accessor.TotalLoginBt.SetActive(true);
        }
        m_accessor.TotalLoginTip.enabled = isTip;
    }

    GameObject m_wingVFX;
    /// <summary>
    /// Sets the wing label and closes the wing preview if it is open. It ends the running guide
    /// when its ID is 6, then lets the guide handler start the next main-UI guide, and lights the
    /// red dot and effect.
    /// </summary>
    void SetWingCanbeActive()
    {
        m_accessor.WingActiveCooldownLabel.text = GUIHelper.ParseStringTable(1050556);
        if (ComponentSingleton<WingPreviewUI>.Ins.IsShow)
        {
            WingPreviewManager.Instance().OnExit();
        }
        if (TSingleton<GuideHandler>.Instance().GuideCfg != null && TSingleton<GuideHandler>.Instance().GuideCfg.ID == 6)
        {
            TSingleton<GuideHandler>.Instance().EndGuide();
        }
        TSingleton<GuideHandler>.Instance().TryBeginNewGuide(GUIMenuConfig.E_UINameType.MenuMainUI);

        UIVisitor uv = m_accessor.WingActiveBt.GetComponent<UIVisitor>();
        uv.sprites[1].enabled = true;
        if (m_wingVFX == null)
        {
            m_wingVFX = GUIHelper.PlayVFXByName("ui_star_ring", m_accessor.WingActiveBt.transform, new Vector3(70f, 70f, 70f), Vector3.zero, 0);
        }


    }

    /// <summary>
    /// Sends the activation only when OPEN_WING_LEVER exists, the level reaches it and the wing is
    /// not yet active. The countdown request goes first, then the activate message.
    /// </summary>
    private void WingActiveBtOnClick()
    {
        MyPlayerInfo minfo = MyPlayerInfo.Instance();
        WorldParConfig cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.OPEN_WING_LEVER);
        if (cfg != null)
        {
            if (minfo.Level >= cfg.parValue)
            {
                if (!(minfo.WingDataForActive.isActivate))
                {
                    ComponentSingleton<LevelUpHintUI>.Ins.PlayLevelUp(LevelUpHintUI.E_LevelUpType.WingActive);
                    NetworkProxy.SendCGStartWingCountDownReq();

                    CGMobileWingActivateReq wingactive = new CGMobileWingActivateReq();
                    NetworkProxy.SendMsg(wingactive);
                }
            }
        }
    }
    

    Transform m_missionArrowCom;
    /// <summary>
    /// Loaded on first access under the mission NPC root and cached. If loading fails, null is
    /// returned and the next access tries again.
    /// </summary>
    Transform MissionArrowCom
    {
        get
        {
            if (m_missionArrowCom == null)
            {
                GameObject go = GUIHelper.LoadMenuComponent("MissionHint", m_accessor.m_missionNPCRoot,  gameObject);
                if (go != null)
                {
                    m_missionArrowCom = go.transform;
                    m_missionArrowCom.localPosition = Vector3.zero ;
                }
            }
            return m_missionArrowCom;
        }
    }

    public void ActiveMissionArrowHint(bool active)
    {
        if (active)
        {
            GUIHelper.ShowActive(MissionArrowCom, true);
        }
        else
        {
            if (MissionArrowCom != null)
            {
                GUIHelper.ShowActive(MissionArrowCom, false);
            }
        }
    }

    MissionRewardTip missionRewardCom;
    /// <summary>
    /// Loaded on first access and cached. Loading wires the mission collider's press event to the
    /// tip and calls it once as released so it starts in that state.
    /// </summary>
    public MissionRewardTip MissionRewardCom
    {
        get
        {
            if (missionRewardCom == null)
            {
                GameObject go = GUIHelper.LoadMenuComponent("MissionRewardTipRoot", m_accessor.transform, gameObject);
                if (go != null)
                {
                    missionRewardCom = go.GetComponent<MissionRewardTip>();
                    missionRewardCom.transform.localPosition = new Vector3(-85f, -126f, 0f);
                    UIEventListener Lis = UIEventListener.Get(m_accessor.m_activeMissionCollider.gameObject);
                    Lis.onPress = missionRewardCom.AwardBtnPress;
                    missionRewardCom.AwardBtnPress(null, false);

                }
            }
            return missionRewardCom;
        }
    }

    /// <summary>
    /// Nothing happens without a current task config; otherwise the reward tip is filled from the
    /// task handler's rewards.
    /// </summary>
    void SetMissionReward()
    {
        var cfgTask = TaskInfo.Instance().CurrentTaskCfg;
        if (cfgTask == null)
        {
            return;
        }

        MissionRewardCom.SetRewardData(TSingleton<TaskHandler>.Instance().GetTaskRewards());
    }

    /// <summary>
    /// Four lazily loaded copies of the same "ManorQuickEnterTip" prefab. The union-boss copy sits
    /// at x=280; the union-fight, local-PvP and golden-guard copies share x=103, so at most one of
    /// those three can be seen at once without overlap.
    /// </summary>
    private UIVisitor m_unionBossQuickEnterTip;
    private UIVisitor m_unionFightQuickEnterTip;
    private UIVisitor m_localPvpQuickEnter;
    private UIVisitor m_goldenGuardQuickEnterTip;

    /// <summary>
    /// Only the world boss, union and golden castle types have a level gate; any other type, such
    /// as DUNGEON_BOSS, returns false.
    /// </summary>
    private bool IsQuickEnterOpen(E_QUICK_ENTER_TYPE type)
    {
        WorldParConfig cfg = null;
        switch (type)
        {
            case E_QUICK_ENTER_TYPE.WORLD_BOSS:
                cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.WORLDBOSS_QA_OPEN);
                break;
            case E_QUICK_ENTER_TYPE.UNION:
                cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.UNION_OPEN);
                break;
            case E_QUICK_ENTER_TYPE.GOLD_CASTLE:
                cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLDCASTLE_OPEN);
                break;
        }
        if (cfg != null)
        {
            return MyPlayerInfo.Instance().Level >= cfg.parValue;
        }
        return false;
    }

    private UIVisitor mUnionBossQuickEnterTip
    {
        get
        {
            if (m_unionBossQuickEnterTip == null)
            {
                GameObject go = GUIHelper.LoadMenuComponent("ManorQuickEnterTip", m_accessor.m_missionRoot.parent, gameObject);
                if (go != null)
                {
                    m_unionBossQuickEnterTip = go.GetComponent<UIVisitor>();
                    m_unionBossQuickEnterTip.mTrans.localPosition = new Vector3(280, -260.4f, 0);
                }
            }
            return m_unionBossQuickEnterTip;
        }
    }

    /// <summary>
    /// Gated by the union level for both boss kinds. Zero or negative time removes the tip.
    /// Otherwise the property on the timer line loads the tip first, which is why the field can be
    /// used directly below, and the label and click target follow the type.
    /// </summary>
    private void HandleRefreshUnionBossQuickEnterTip(int leftTime, E_QUICK_ENTER_TYPE type)
    {
        if (!IsQuickEnterOpen(E_QUICK_ENTER_TYPE.UNION))
        {
            return;
        }

        if (leftTime <= 0)
        {
            DestroyUnionBossQuickEnter();
            return;
        }
        TimeCoolDown timer = TimeCoolDown.Begin(mUnionBossQuickEnterTip.labels[1], (uint)leftTime);
        timer.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;
        timer.OnFinish = DestroyUnionBossQuickEnter;

        if (type == E_QUICK_ENTER_TYPE.UNION)
        {
            m_unionBossQuickEnterTip.labels[0].text = GUIHelper.ParseStringTable(1050557);
            UIEventListener.Get(m_unionBossQuickEnterTip.buttons[0].gameObject).onClick = BtnUnionBossQuickOnClick;
        }
        else
        {
            m_unionBossQuickEnterTip.labels[0].text = GUIHelper.ParseStringTable(1050558);
            UIEventListener.Get(m_unionBossQuickEnterTip.buttons[0].gameObject).onClick = BtnDungeonBossQuickOnClick;
        }
    }

    /// <summary>
    /// Unity's == treats the destroyed object as null afterward, so the property reloads a fresh
    /// tip next time.
    /// </summary>
    private void DestroyUnionBossQuickEnter()
    {
        if (m_unionBossQuickEnterTip != null)
        {
            GameObject.Destroy(m_unionBossQuickEnterTip.mTrans.gameObject);
        }
    }

    private void BtnUnionBossQuickOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().QuickEnterUnionBoss(E_QUICK_ENTER_TYPE.UNION);
    }

    private void BtnDungeonBossQuickOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().QuickEnterUnionBoss(E_QUICK_ENTER_TYPE.DUNGEON_BOSS);
    }

    /// <summary>
    /// Unlike the union-boss tip, its label and click handler are set once when loaded.
    /// </summary>
    private UIVisitor mUnionFightQuickEnterTip
    {
        get
        {
            if (m_unionFightQuickEnterTip == null)
            {
                GameObject go = GUIHelper.LoadMenuComponent("ManorQuickEnterTip", m_accessor.m_missionRoot.parent, gameObject);
                if (go != null)
                {
                    m_unionFightQuickEnterTip = go.GetComponent<UIVisitor>();
                    m_unionFightQuickEnterTip.mTrans.localPosition = new Vector3(103, -260.4f, 0);
                    m_unionFightQuickEnterTip.labels[0].text = GUIHelper.ParseStringTable(1050559);
                    UIEventListener.Get(m_unionFightQuickEnterTip.buttons[0].gameObject).onClick = BtnUnionFightQuickOnClick;
                }
            }
            return m_unionFightQuickEnterTip;
        }
    }

    private UIVisitor mLocalPvpQuickEnter
    {
        get
        {
            if (m_localPvpQuickEnter == null)
            {
                GameObject go = GUIHelper.LoadMenuComponent("ManorQuickEnterTip", m_accessor.m_missionRoot.parent, gameObject);
                if (go != null)
                {
                    m_localPvpQuickEnter = go.GetComponent<UIVisitor>();
                    m_localPvpQuickEnter.mTrans.localPosition = new Vector3(103, -260.4f, 0);
                    m_localPvpQuickEnter.labels[0].text = GUIHelper.ParseStringTable(1050560);
                    UIEventListener.Get(m_localPvpQuickEnter.buttons[0].gameObject).onClick = BtnLocalPvpQuickEnterOnClick;
                }
            }
            return m_localPvpQuickEnter;
        }
    }

    private void BtnUnionFightQuickOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().QuickEnterUnionFight();
    }

    /// <summary>
    /// Does nothing below LOCAL_PVP_OPEN_LEVEL or after the window ends. Inside the window, a
    /// countdown to the end removes the tip when it finishes. Before the window, a coroutine waits
    /// until the start and then calls this method again. For example, a 20:00 start at 19:50 waits
    /// 600 seconds.
    /// </summary>
    private void UpdateLocalPvpTime()
    {
        WorldParConfig cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.LOCAL_PVP_OPEN_LEVEL);
        if (cfg == null || MyPlayerInfo.Instance().Level < cfg.parValue)
        {
            return;
        }

        DateTime now = GameInfo.Instance().CurrentTime;
        DateTime startTime = Helper.LocalPvpStartTime;
        DateTime endTime = Helper.LocalPvpEndTime;

        //开始
        if (now >= startTime && now <= endTime)
        {  
            TimeCoolDown cool = TimeCoolDown.Begin(mLocalPvpQuickEnter.labels[1], (uint)(endTime - now).TotalSeconds);
            cool.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;
            cool.OnFinish = DestroyLocalPvpQuickEnter;
            if (IsInvoking("UpdateLocalPvpTime"))
            {
                CancelInvoke("UpdateLocalPvpTime");
            }
        }
        //还未开始
        else if (startTime > now)
        {
            TimeSpan inter = startTime - now;
            StartCoroutine(InvokeUpdateLocalPvpTime((float)inter.TotalSeconds));
        }
    }

    private IEnumerator InvokeUpdateLocalPvpTime(float time)
    {
        yield return new WaitForSeconds(time);
        UpdateLocalPvpTime();
    }

    private void DestroyLocalPvpQuickEnter()
    {
        if (mLocalPvpQuickEnter != null)
        {
            GameObject.Destroy(mLocalPvpQuickEnter.gameObject);
        }
    }

    private void BtnLocalPvpQuickEnterOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().OpenLocalPvp();
    }

    /// <summary>
    /// Same pattern as the union-boss tip: zero time removes the tip, and a positive time starts a
    /// countdown that removes it when finished.
    /// </summary>
    private void HandleRefreshUnionFightQuickEnterTip(int leftTime)
    {
        if (!IsQuickEnterOpen(E_QUICK_ENTER_TYPE.UNION))
        {
            return;
        }

        if (leftTime <= 0)
        {
            DestroyUnionFightQuickEnter();
            return;
        }
        TimeCoolDown timer = TimeCoolDown.Begin(mUnionFightQuickEnterTip.labels[1], (uint)leftTime);
        timer.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;
        timer.OnFinish = DestroyUnionFightQuickEnter;
    }

    private void DestroyUnionFightQuickEnter()
    {
        if (m_unionFightQuickEnterTip != null)
        {
            GameObject.Destroy(m_unionFightQuickEnterTip.mTrans.gameObject);
        }
    }


    private UIVisitor mGoldenGuardQuickEnterTip
    {
        get
        {
            if (m_goldenGuardQuickEnterTip == null)
            {
                GameObject go = GUIHelper.LoadMenuComponent("ManorQuickEnterTip", m_accessor.m_missionRoot.parent, gameObject);
                if (go != null)
                {
                    m_goldenGuardQuickEnterTip = go.GetComponent<UIVisitor>();
                    m_goldenGuardQuickEnterTip.mTrans.localPosition = new Vector3(103, -260.4f, 0);
                    m_goldenGuardQuickEnterTip.labels[0].text = GUIHelper.ParseStringTable(1050561);
                    UIEventListener.Get(m_goldenGuardQuickEnterTip.buttons[0].gameObject).onClick = BtnGoldenGuardQuickOnClick;
                }
            }
            return m_goldenGuardQuickEnterTip;
        }
    }

    /// <summary>
    /// While the castle is on cooldown, only a message box appears. Guards go to the castle UI once
    /// 50 or more guards are fighting, and attackers once 250 or more attackers are fighting; below
    /// those counts the war starts directly.
    /// </summary>
    private void BtnGoldenGuardQuickOnClick(GameObject go)
    {
        if (ComponentSingleton<GoldenCastleUI>.Ins.IsInCD)
        {
            string errStr = GUIHelper.ParseStringTable(1029500);
            ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK,
                string.Format(errStr, ComponentSingleton<GoldenCastleUI>.Ins.RemainCDTime));

            return;
        }

        if (GameInfo.Instance().IsGoldenGuarder)
        {
            if (GameInfo.Instance().GoldenHallInfo.goldenHallInfo.inFightingGuardNum >= 50)
            {
                GUIGlobalEventHandler.Instance().intoCastleUI();
            }
            else
            {
                GUIGlobalEventHandler.Instance().StartGoldenCastleWar();
            }
        }
        else
        {
            if (GameInfo.Instance().GoldenHallInfo.goldenHallInfo.inFightingAtkerNum >= 250)
            {
                GUIGlobalEventHandler.Instance().intoCastleUI();
            }
            else
            {
                GUIGlobalEventHandler.Instance().StartGoldenCastleWar();
            }
        }
    }

    private void DestroyGoldenGuardQuickEnter()
    {
        if (m_goldenGuardQuickEnterTip != null)
        {
            GameObject.Destroy(m_goldenGuardQuickEnterTip.mTrans.gameObject);
        }
    }

    /// <summary>
    /// The tip is also removed when the player is not in the city level.
    /// </summary>
    private void HandleGoldGuardQuickEnterTip(int leftTime)
    {
        if (!IsQuickEnterOpen(E_QUICK_ENTER_TYPE.GOLD_CASTLE))
        {
            return;
        }

        if (leftTime <= 0 || GameInfo.Instance().LevelType != ELevelType.City)
        {
            DestroyGoldenGuardQuickEnter();
            return;
        }

        TimeCoolDown timer = TimeCoolDown.Begin(mGoldenGuardQuickEnterTip.labels[1], (uint)leftTime);
        timer.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;
        timer.OnFinish = DestroyGoldenGuardQuickEnter;
    }

    /// <summary>
    /// Friend invites feed the left fold panel. The pulsing TweenScale on the tip's parent follows
    /// the same flag.
    /// </summary>
    void OnInviteFriendTip(bool vsb)
    {
        var btr = m_accessor.InviteFriendsTip.transform.parent.GetComponent<TweenScale>();
        if (m_accessor.InviteFriendsTip != null)
        {
            m_accessor.InviteFriendsTip.enabled = vsb;
            JudeFoldBtnRedTip(E_FOLD_BTN_RED_TIP_TYPE.Friend, vsb, 0);
        }
        if (btr != null)
        {
            btr.enabled = vsb;
        }
    }

    #region 折叠相关
    /// <summary>
    /// Keys for the fold-panel red-dot dictionaries. Mail, Popup and Friend are reported for the
    /// left panel (0); the others are reported for the right panel (1).
    /// </summary>
    private enum E_FOLD_BTN_RED_TIP_TYPE
    {
        DailyAward = 0,
        Sign,
        DailyTask,
        Mining,
        Mail,
        Popup,
        Friend,
        Achievement
    }

    //is open fold btns
    private bool IsFoldBtnOpen()
    {
        WorldParConfig cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.FOLD_BUTTION_LEVEL);
        if (cfg!=null)
        {
            return MyPlayerInfo.Instance().Level >= cfg.parValue;
        }

        return false;
    }

    /// <summary>
    /// Per-role PlayerPrefs key, e.g. role 12345 gives "12345 RightFoldBtnKey". A stored 0 means
    /// expanded and 1 means collapsed.
    /// </summary>
    private string m_RightFoldBtnKey
    {
        get
        {
            return MyPlayerInfo.Instance().RoleID.ToString() + " RightFoldBtnKey";
        }
    }

    private string m_LeftFoldBtnKey
    {
        get
        {
            return MyPlayerInfo.Instance().RoleID.ToString() + " LeftFoldBtnKey";
        }
    }

    /// <summary>
    /// Sprite names for the expanded (grey) and collapsed arrow states.
    /// </summary>
    private string m_GreyFoldBtnStr = "huisejiantou";
    private string m_HightFoldBtnStr = "TIPJIANTOU";

    /// <summary>
    /// Below FOLD_BUTTION_LEVEL, both fold arrows are hidden. Otherwise each panel restores its
    /// stored state through 1 minus the stored value: stored 0 (expanded) passes 1 and expands
    /// again. A missing key expands.
    /// </summary>
    private void OpenFoldBtn()
    {
        if (IsFoldBtnOpen())
        {
            if (PlayerPrefs.HasKey(m_RightFoldBtnKey))
                RightFoldBtnExpand(1 - PlayerPrefs.GetInt(m_RightFoldBtnKey));
            else
                RightFoldBtnExpand(1);

            if (PlayerPrefs.HasKey(m_LeftFoldBtnKey))
                LeftFoldBtnExpand(1 - PlayerPrefs.GetInt(m_LeftFoldBtnKey));
            else
                LeftFoldBtnExpand(1);
        }
        else
        {
            GUIHelper.ShowActive(m_accessor.m_TransLeftFoldBtn, false);
            GUIHelper.ShowActive(m_accessor.m_TransRightFoldBtn, false);
        }
    }

    /// <summary>
    /// Passing the stored value toggles the panel: stored 0 (expanded) collapses and stored 1
    /// expands. PlayerPrefs.GetInt returns 0 for a missing key, so the first click collapses.
    /// </summary>
    private void RightFoldBtnOnClick(GameObject go)
    {
        RightFoldBtnExpand(PlayerPrefs.GetInt(m_RightFoldBtnKey));
    }

    /// <summary>
    /// Duration 0 moves the panel instantly. Expanding puts it at x=0 and hides the red dot and
    /// effect. Collapsing slides it to x=265 with a mirrored arrow, then RefreshFoldBtn shows the
    /// combined red dot. The stored state is written before that refresh, which reads it.
    /// </summary>
    private void RightFoldBtnExpand(int bExpand)
    {
        if (bExpand == 1)
        {
            TweenPosition.Begin(m_accessor.m_TransRightFold.gameObject, 0, new Vector3(0f, 0f, 0f));
            m_accessor.m_SpRightFoldArrow.transform.localPosition = new Vector3(2f, 0, 0);
            m_accessor.m_SpRightFoldArrow.transform.localScale = new Vector3(1f, 1f, 1f);
            m_accessor.m_SpRightFoldArrow.spriteName = m_GreyFoldBtnStr;
            m_accessor.m_SpRightFoldArrow.width = 27;
            m_accessor.m_SpRightFoldArrow.height = 45;
            PlayerPrefs.SetInt(m_RightFoldBtnKey, 0);
            m_accessor.m_SpRightFoldRedTip.enabled = false;

            ShowRightFoldBtnVFX(false);
        }
        else
        {
            TweenPosition.Begin(m_accessor.m_TransRightFold.gameObject, 0, new Vector3(265f, 0, 0));
            m_accessor.m_SpRightFoldArrow.transform.localPosition = new Vector3(-3f, 0, 0);
            m_accessor.m_SpRightFoldArrow.transform.localScale = new Vector3(-1f, 1f, 1f);
            m_accessor.m_SpRightFoldArrow.spriteName = m_HightFoldBtnStr;
            m_accessor.m_SpRightFoldArrow.width = 18;
            m_accessor.m_SpRightFoldArrow.height = 44;
            PlayerPrefs.SetInt(m_RightFoldBtnKey, 1);

            RefreshFoldBtn(1);
        }
    }

    private void LeftFoldBtnOnClick(GameObject go)
    {
        LeftFoldBtnExpand(PlayerPrefs.GetInt(m_LeftFoldBtnKey));
    }

    /// <summary>
    /// Same toggle as the right panel, but collapsing moves the panel to x=-226, and the left panel
    /// has no effect.
    /// </summary>
    private void LeftFoldBtnExpand(int bExpand)
    {
        if (bExpand == 1)
        {
            Vector3 form = new Vector3(-226f, 0f, 0f);
            Vector3 to = new Vector3(0f, 0f, 0f);
            TweenPosition twp = TweenPosition.Begin(m_accessor.m_TransLeftFold.gameObject, 0, to);
            twp.from = form;
            m_accessor.m_SpLeftFoldArrow.transform.localPosition = new Vector3(2f, 0, 0);
            m_accessor.m_SpLeftFoldArrow.transform.localScale = new Vector3(1f, 1f, 1f);
            m_accessor.m_SpLeftFoldArrow.spriteName = m_GreyFoldBtnStr;
            m_accessor.m_SpLeftFoldArrow.width = 23;
            m_accessor.m_SpLeftFoldArrow.height = 39;
            PlayerPrefs.SetInt(m_LeftFoldBtnKey, 0);
            m_accessor.m_SpLeftFoldRedTip.enabled = false;
        }
        else
        {
            Vector3 from = new Vector3(0f, 0f, 0f);
            Vector3 to = new Vector3(-226f, 0f, 0f);
            TweenPosition twp = TweenPosition.Begin(m_accessor.m_TransLeftFold.gameObject, 0, to);
            twp.from = from;
            m_accessor.m_SpLeftFoldArrow.transform.localPosition = new Vector3(-2f, 0, 0);
            m_accessor.m_SpLeftFoldArrow.transform.localScale = new Vector3(-1f, 1f, 1f);
            m_accessor.m_SpLeftFoldArrow.spriteName = m_HightFoldBtnStr;
            m_accessor.m_SpLeftFoldArrow.width = 16;
            m_accessor.m_SpLeftFoldArrow.height = 39;
            PlayerPrefs.SetInt(m_LeftFoldBtnKey, 1);
            RefreshFoldBtn(0);
        }
    }
    /// <summary>
    /// Panel 0 is left and 1 is right; any other value records nothing and the refresh does
    /// nothing.
    /// </summary>
    private void JudeFoldBtnRedTip(E_FOLD_BTN_RED_TIP_TYPE type, bool visible, int btnType)
    {
        if (btnType == 0)
        {
            if (!m_leftFoldRedTipDic.ContainsKey(type))
                m_leftFoldRedTipDic.Add(type, visible);
            else
                m_leftFoldRedTipDic[type] = visible;
        }
        else if (btnType == 1)
        {
            if (!m_rightFoldRedTipDic.ContainsKey(type))
                m_rightFoldRedTipDic.Add(type, visible);
            else
                m_rightFoldRedTipDic[type] = visible;
        }

        RefreshFoldBtn(btnType);
    }
    /// <summary>
    /// The combined red dot is updated only while the panel is collapsed (stored 1); expanding
    /// hides it directly. The right panel's effect is hidden whenever the panel is expanded.
    /// </summary>
    private void RefreshFoldBtn(int btnType)
    {
        if (btnType == 0)
        {
            if (PlayerPrefs.GetInt(m_LeftFoldBtnKey) == 1)
                m_accessor.m_SpLeftFoldRedTip.enabled = LoopDicIsExitTrue(m_leftFoldRedTipDic);
        }
        else if (btnType == 1)
        {
            if (PlayerPrefs.GetInt(m_RightFoldBtnKey) == 1)
            {
                m_accessor.m_SpRightFoldRedTip.enabled = LoopDicIsExitTrue(m_rightFoldRedTipDic);
                ShowRightFoldBtnVFX(true);
            }
            else
                ShowRightFoldBtnVFX(false);
        }
    }

    /// <summary>
    /// OR of all stored tips; an empty dictionary gives false.
    /// </summary>
    bool LoopDicIsExitTrue(Dictionary<E_FOLD_BTN_RED_TIP_TYPE, bool> dic)
    {
        bool result = false;
        foreach (E_FOLD_BTN_RED_TIP_TYPE key in dic.Keys)
        {
            result = result || dic[key];
        }

        return result;
    }

    Dictionary<E_FOLD_BTN_RED_TIP_TYPE, bool> m_rightFoldRedTipDic = new Dictionary<E_FOLD_BTN_RED_TIP_TYPE, bool>();
    Dictionary<E_FOLD_BTN_RED_TIP_TYPE, bool> m_leftFoldRedTipDic = new Dictionary<E_FOLD_BTN_RED_TIP_TYPE, bool>();
    GameObject m_rightFoldBtnVfx;
    /// <summary>
    /// When the flag is true, the effect follows only the DailyTask and Mining entries. Other
    /// right-panel tips, such as Sign, light the red dot without the effect. When the flag is
    /// false, the effect is just hidden.
    /// </summary>
    void ShowRightFoldBtnVFX(bool bClose)
    {
        if (bClose)
        {
            bool bShow = false;

            if (m_rightFoldRedTipDic.ContainsKey(E_FOLD_BTN_RED_TIP_TYPE.DailyTask))
            {
                bShow = m_rightFoldRedTipDic[E_FOLD_BTN_RED_TIP_TYPE.DailyTask] || bShow;
            }

            if (m_rightFoldRedTipDic.ContainsKey(E_FOLD_BTN_RED_TIP_TYPE.Mining))
            {
                bShow = m_rightFoldRedTipDic[E_FOLD_BTN_RED_TIP_TYPE.Mining] || bShow;
            }

            if (bShow)
            {
                if (m_rightFoldBtnVfx == null)
                {
                    m_rightFoldBtnVfx = GUIHelper.PlayVFXByName("ui_star_ring", m_accessor.m_TransRightFoldBtn, new Vector3(70f, 70f, 70f), Vector3.zero, 0);
                }
                else
                {
                    GUIHelper.ShowTransform(m_rightFoldBtnVfx.transform);
                }
            }
            else
            {
                if (m_rightFoldBtnVfx != null)
                {
                    GUIHelper.HideTransform(m_rightFoldBtnVfx.transform);
                }
            }
        }
        else
        {
            if (m_rightFoldBtnVfx != null)
                GUIHelper.HideTransform(m_rightFoldBtnVfx.transform);
        }
    }
    /// <summary>
    /// Only the stored state is cleared; the red-dot sprites keep their current state until the
    /// next refresh.
    /// </summary>
    void ClearFoldBtnRedTip()
    {
        m_leftFoldRedTipDic.Clear();
        m_rightFoldRedTipDic.Clear();
    }


    #endregion
    #region 腾讯好友 设置 社交转移到主界面
    //腾讯好友
    private void TencentFriendsBtOnClick()
    {
        TencentFriendManager.Instance().OnEnter();
    }

    //设置
    private void SettingBtOnClick()
    {
        // Opening settings hides the settings tip; UpdateEvaluation turns it on again on the next
        // menu init if the conditions still hold.
        SettingManager.Instance().OnEnter();
        if (m_accessor != null && m_accessor.m_SettingTips != null)
        {
            m_accessor.m_SettingTips.enabled = false;
        }
    }

    private void SaleBtnOnClick(GameObject go)
    {
        SaleManager.Instance().OnEnter();
    }

    //成就
    private void AchievementBtnOnClick(GameObject go)
    {
        AchievementManager.Instance().OnEnter();
    }

    //公会
    private void UnionBtnOnClick()
    {
        UnionManager.Instance().OnEnter();
    }

    /// <summary>
    /// A pending manor award takes priority: the claim goes out with the stored manor ID, the red
    /// dot and effect are cleared, and the flag is reset without opening any menu. Otherwise the
    /// union menu opens, and a player with no union gets a message instead of the sub-page.
    /// </summary>
    private void UnionManorFightBtnOnClick()
    {
        if (NotificationManager.Instance().UnionManorFightCanPickAward)
        {
            NetworkProxy.SendRequestGetManorAward((int)m_pickAwardManorID);
            DestroyUnionManorFightVfxAndRedTip();
            NotificationManager.Instance().UnionManorFightCanPickAward = false;
            return;
        }
        Helper.QuickOpenMenu(E_COMMON_UI.UNION);
        if (UnionManager.Instance().GetUnionID() == 0)
        {
            Helper.showOpMsg(1002039);
            return;
        }
        GUIGlobalEvent.Instance().ClickUnionMenu(3);
    }

    //活动
    private void OpenActivityBtOnClick()
    {
        OpenActivityManager.Instance().OnEnter();
        // The loading UI's end time is set to 5 seconds.
        ComponentSingleton<UILoadingUI>.Ins.SetEndTime(5f);
    }

    //限购商包
    private void BuyLimitBtnOnClick()
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("BuyLimitBtnOnClick");
        }

        BuyLimitManager.Instance().OnEnter();
    }

    #endregion

    private void NewDailyTaskBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().openRoutineTasksUI();
    }

    /// <summary>
    /// Same effect handling as the daily-task tip: created once and then only toggled.
    /// </summary>
    void MainUI_OnRoutineMissionTip(bool visible)
    {
        if (m_accessor.m_RoutineTasksTip != null)
        {
            m_accessor.m_RoutineTasksTip.enabled = visible;

            if (visible)
            {
                if (routinemissionTipVFX == null)
                {
                    routinemissionTipVFX = GUIHelper.PlayVFXByName("ui_star_ring", m_accessor.RoutineTasksBtn.transform, new Vector3(70f, 70f, 70f), Vector3.zero, 0);
                }
                else
                {
                    GUIHelper.ShowActive(routinemissionTipVFX.transform, true);
                }
            }
            else
            {
                if (routinemissionTipVFX != null)
                {
                    GUIHelper.ShowActive(routinemissionTipVFX.transform, false);
                }
            }
        }
    }

    GameObject routinemissionTipVFX;

    #region //活动按钮----事件响应
    private void CarnivalBtOnClick()
    {
        CarnivalManager.Instance().SetType(CarnivalSetType.CarnivalSetType_1);
        CarnivalManager.Instance().OnEnter();
    }

    private void CarnivalBt2OnClick()
    {
        CarnivalManager.Instance().SetType(CarnivalSetType.CarnivalSetType_2);
        CarnivalManager.Instance().OnEnter();
    }

    private void FirstRechargeBtnOnClick()
    {
        OpenActivityManager.Instance().OnEnter();
        GUIGlobalEventHandler.Instance().ScrollToActionTaskByType(OperateActionTaskType.OperateActionTask_FristRecharge);
    }
    #endregion

    GameObject m_openActivityVfx;
    GameObject m_firstRechareVfx;
    Transform m_openActivityBtn;
    /// <summary>
    /// The whole update is skipped when the button was cached by the hot-activity switch and its
    /// red point is inactive. The two blocks below handle the open-activity and first-recharge
    /// dots; afterward the first-recharge button and the centre grid are refreshed.
    /// </summary>
    private void OpenActivityRedPoint(bool bShow, bool bShow2)
    {
        if (m_openActivityBtn != null && !m_accessor.m_openActivityRedPoint.gameObject.activeSelf)
        {
            return;
        }

        {
            m_accessor.m_openActivityRedPoint.enabled = bShow;
            if (bShow)
            {
                if (m_openActivityVfx == null)
                {
                    m_openActivityVfx = GUIHelper.PlayVFXByName("ui_star_ring", m_accessor.m_openActivityRedPoint.transform.parent, new Vector3(70f, 70f, 70f), Vector3.zero, 0);
                }
            }
            else
            {
                if (m_openActivityVfx != null)
                {
                    // The field is not cleared here, but Unity's == treats the destroyed effect as
                    // null, so it is recreated the next time the dot turns on.
                    Destroy(m_openActivityVfx);
                }
            }
        }

        {
            m_accessor.m_firstRechareRedPoint.enabled = bShow2;
            if (bShow2)
            {
                if (m_firstRechareVfx == null)
                {
                    m_firstRechareVfx = GUIHelper.PlayVFXByName("ui_star_ring", m_accessor.m_firstRechareRedPoint.transform.parent, new Vector3(70f, 70f, 70f), Vector3.zero, 0);
                }
            }
            else
            {
                if (m_firstRechareVfx != null)
                {
                    Destroy(m_firstRechareVfx);
                }
            }
        }


        GUIHelper.ShowActive(m_accessor.FirstRechargeBtn, (!OpenActivityManager.Instance().FirstRechareFinished()));
        GridCenterRepostion();
    }

    GameObject m_carnivalFx;
    GameObject m_carnivalFx2;
    /// <summary>
    /// Picks the button, dot and effect slot for the carnival type, and skips the update while that
    /// button is inactive. A newly created effect is written back to the matching field because fx
    /// is only a local copy.
    /// </summary>
    private void OnCarnivalRedPoint(bool bShow, CarnivalSetType type)
    {
        Transform carnivalBtn = type == CarnivalSetType.CarnivalSetType_1 ? m_accessor.CarnivalBtn : m_accessor.CarnivalBtn2;
        UISprite carnivalRedPoint = type == CarnivalSetType.CarnivalSetType_1 ? m_accessor.m_carnivalRedPoint : m_accessor.m_carnival2RedPoint;
        GameObject fx = type == CarnivalSetType.CarnivalSetType_1 ? m_carnivalFx : m_carnivalFx2;

        if (!carnivalBtn.gameObject.activeSelf)
        {
            return;
        }

        carnivalRedPoint.enabled = bShow;
        if (bShow)
        {
            if (fx == null)
            {
                fx = GUIHelper.PlayVFXByName("ui_star_ring", carnivalRedPoint.transform.parent, new Vector3(70f, 70f, 70f), Vector3.zero, 0);
                if (type == CarnivalSetType.CarnivalSetType_1)
                {
                    m_carnivalFx = fx;
                }
                else
                {
                    m_carnivalFx2 = fx;
                }
            }
        }
        else
        {
            if (fx != null)
            {
                Destroy(fx);
            }
        }
    }

    private void OnHideAllCarnivalBtnInMainUI()
    {
        GUIHelper.ShowActive(m_accessor.CarnivalBtn, false);
        GUIHelper.ShowActive(m_accessor.CarnivalBtn2, false);
        CityRightTopBtnsReposition();
    }

    /// <summary>
    /// Showing requires CARNIVAL_BTN_SWITCH to exist and be non-zero; hiding is applied regardless
    /// of the switch.
    /// </summary>
    private void OnShowCarnivalBtnInMainUI(bool bShow, CarnivalSetType type)
    {
        if (bShow)
        {
            WorldParConfig cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.CARNIVAL_BTN_SWITCH);
            if (cfg == null || cfg.parValue == 0)
            {
                return;
            }
        }

        if (type == CarnivalSetType.CarnivalSetType_1)
        {
            GUIHelper.ShowActive(m_accessor.CarnivalBtn, bShow);
        }
        else if (type == CarnivalSetType.CarnivalSetType_2)
        {
            GUIHelper.ShowActive(m_accessor.CarnivalBtn2, bShow);
        }

        CityRightTopBtnsReposition();
    }

    /// <summary>
    /// Nothing happens unless buy-limit is open, including no reposition. Showing starts an
    /// hours:minutes:seconds countdown using Helper.GetRemainSecondsToZero, and when it ends the
    /// button hides only if this menu is still shown.
    /// </summary>
    private void OnShowBuyLimitBtnInMainUI(bool bShow)
    {
        if (!Helper.IsBuyLimitOpen)
        {
            return;
        }

        if (Helper.IsBuyLimitOpen)
        {
            if (bShow)
            {
                if (!m_accessor.BuyLimitBtn.gameObject.activeSelf)
                {
                    GUIHelper.ShowActive(m_accessor.BuyLimitBtn, true);
                }

                TimeCoolDown timer = TimeCoolDown.Begin(m_accessor.m_lblBuyLimitTimer, Helper.GetRemainSecondsToZero());
                timer.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMS;
                timer.OnFinish = () =>
                {
                    if (IsShowAndActive())
                    {
                        GUIHelper.ShowActive(m_accessor.BuyLimitBtn, false);
                    }
                };
            }
            else
            {
                if (m_accessor.BuyLimitBtn.gameObject.activeSelf)
                {
                    GUIHelper.ShowActive(m_accessor.BuyLimitBtn, false);
                }
            }
        }

        CityRightTopBtnsReposition();
    }

    /// <summary>
    /// For the event-driven click; it acts only when the button is currently active.
    /// </summary>
    private void OnBuyLimitBtnOnClick()
    {
        if (m_accessor.BuyLimitBtn.gameObject.activeSelf)
        {
            BuyLimitBtnOnClick();
        }
    }

    /// <summary>
    /// Manor ID from the last can-pick broadcast, sent by UnionManorFightBtnOnClick when claiming.
    /// </summary>
    private uint m_pickAwardManorID = 0;
    /// <summary>
    /// A pickable award stores the manor ID, lights the red dot and creates a long-lived effect.
    /// Anything else clears both.
    /// </summary>
    private void MainUI_OnUnionManorFightCanPickAward(bool canPick, uint manorID)
    {
        UIVisitor uv = m_accessor.UnionManorFightBtn.GetComponent<UIVisitor>();
        if (canPick)
        {
            m_pickAwardManorID = manorID;
            uv.sprites[1].enabled = true;
            m_unionManorFightVfxObj = GUIHelper.PlayVFXByName("ui_star_ring", uv.mTrans, new Vector3(70f, 70f, 70f), new Vector3(-3f, 4f, 0f), float.MaxValue);
        }
        else
        {
            DestroyUnionManorFightVfxAndRedTip();
        }
    }

    private void DestroyUnionManorFightVfxAndRedTip()
    {
        UIVisitor uv = m_accessor.UnionManorFightBtn.GetComponent<UIVisitor>();
        if (uv != null)
        {
            uv.sprites[1].enabled = false;
        }

        DestroyUnionManorFightVfxObj();
    }

    GameObject m_unionManorFightVfxObj;
    private void DestroyUnionManorFightVfxObj()
    {
        if (m_unionManorFightVfxObj != null)
        {
            Destroy(m_unionManorFightVfxObj);
            m_unionManorFightVfxObj = null;
        }
    }

    GameObject m_unionManorFireVFX;
    private void DestroyUnionManorFireVFX()
    {
        if (m_unionManorFireVFX != null)
        {
            Destroy(m_unionManorFireVFX);
            m_unionManorFireVFX = null;
        }
    }

    /// <summary>
    /// Forwards straight to the shared countdown logic with the broadcast type.
    /// </summary>
    private void UnionManorFightCountDownTimer(uint leftTime, E_QUICK_ENTER_TYPE type)
    {
        RightTopEnterCountDownTimer(leftTime, type);
    }

    #region//hotbarUI 相关
    private void EquipLevelTipBtnOnClick(GameObject go)
    {
        Helper.QuickOpenMenu(E_COMMON_UI.STRENGTH);
    }
    private void SkillPointTipBtnOnClick(GameObject go)
    {
        Helper.QuickOpenMenu(E_COMMON_UI.SKILL);
    }
    private void InlayTipBtnOnClick(GameObject go)
    {
        Helper.QuickOpenMenu(E_COMMON_UI.STRENGTH);
        ComponentSingleton<StrengthenUI>.Ins.QuickInlay(Helper.EquipItemCanInlay);
    }
    private void EquipTempleTipBtnOnClick(GameObject go)
    {
        Helper.QuickOpenMenu(E_COMMON_UI.TEMPLE);
        ComponentSingleton<EquipTempleUI>.Ins.SetCurRoomIndex(NotificationManager.Instance().RoomIndexCanEquip);
    }
    private void AstroloryTipBtnOnClick(GameObject go)
    {
        Helper.QuickOpenMenu(E_COMMON_UI.ASTROLOGY);
        if (AstrologyManager.Instance().MBagList != null)
            ComponentSingleton<AstrologyUI>.Ins.DelayOpenAstrologyBag();
    }
    private void MayaTipBtnOnClick(GameObject go)
    {
        Helper.QuickOpenMenu(E_COMMON_UI.MAYA);
        ComponentSingleton<MayaUI>.Ins.SetLastLeavePartIndex(MayaManager.Instance().MayaUpdatePartIndex);
    } 
    /// <summary>
    /// Stores 0 under the guardian PlayerPrefs key and hides the button after opening the bag and
    /// guardian system.
    /// </summary>
    private void GuardenTipBtnOnClick(GameObject go)
    {
        Helper.QuickOpenMenu(E_COMMON_UI.BAG);

        GUIGlobalEvent.Instance().FightEvaluationOpenSystem(E_FIGHTEVALUATION_TYPE.GUARDIAN);
        PlayerPrefs.SetInt(Helper.GetGuardenID, 0);
        GUIHelper.ShowActive(m_accessor.GuardenTipBtn, false);
    }

    private void GridCenterRepostion()
    {
        if (m_accessor.m_gridCenter != null)
        {
            m_accessor.m_gridCenter.Reposition();
        }
    }


    /// <summary>
    /// Only activation is handled. Each of the three quick buttons is re-evaluated only when its
    /// level parameter is met; buttons below their level keep their current state, unlike in
    /// CheckShieldingButtons.
    /// </summary>
    public void MainUI_OnRapidEquipSetButtonActive(bool active)
    {
        if (!active)
        {
            return;
        }
        var cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.EQUIPLEVEL_QUICK_OPEN);
        var mpinfo = MyPlayerInfo.Instance();
        if (cfg != null && mpinfo.Level >= cfg.parValue && active)
        {
            GUIHelper.ShowActive(m_accessor.EquipLevelTipBtn, Helper.IsExitEquipLessThan7());
        }

        cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.INLAY_OPEN);
        if (cfg != null && mpinfo.Level >= cfg.parValue)
        {
            GUIHelper.ShowActive(m_accessor.InlayTipBtn, Helper.IsExitGemCanInlay());
        }

        cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.TEMPLE_OPEN);
        if (cfg != null && mpinfo.Level >= cfg.parValue)
        {
            GUIHelper.ShowActive(m_accessor.EquipTempleTipBtn, Helper.IsExitEquipCanPutInTemple());
        }

        GridCenterRepostion();
    }
    #endregion

    private void ValueableBoxBtnOnClick()
    {
        GlobalEvent.Instance().OpenLotteryBoxUI();
    }

    /// <summary>
    /// Aspect ratios up to 1.67 get a 7-per-line grid with empty slots 8 and 9. For example, 16:10
    /// (1.6) qualifies and 16:9 (about 1.78) does not.
    /// </summary>
    private void InitTimeLimitSetting()
    {
        float screenRate = (float)Screen.width / (float)Screen.height;
        if (screenRate <= 1.67)
        {
            m_accessor.m_timeilimitGridEx.emptyIndex = new int[] { 8, 9 };
            m_accessor.m_timeilimitGridEx.maxPerLine = 7;
        }
    }

    private void GoldTreeBtnOnClick()
    {
        GoldTreeManager.Instance().OnEnter();
    }
    private void EvaluationOnClick()
    {
        ComponentSingleton<ShareInfoUI>.Ins.Evaluation();
    }

    bool _goldTreeVsb = true;
    private void ExchangeBtnOnClick()
    {
        ExchangeInMainUIManager.Instance().OnEnter();
    }

    /// <summary>
    /// The stored flag is also applied by CheckShieldingButtons, so a later level check keeps the
    /// gold tree hidden when the last event said so.
    /// </summary>
    void OnGoldTreeBtVisible(bool visible, bool tipEnable)
    {
        _goldTreeVsb = visible;
        m_accessor.GoldTreeTipSprite.enabled = tipEnable;
        Transform tr = GetGuideTransform(E_GuideButtons.GoldTree);
        if (tr != null)
        {
            GUIHelper.ShowActive(tr, visible);
        }
    }

    /// <summary>
    /// Lights the exchange tip once per local calendar day per role, using DateTime.Now on the
    /// device rather than the game clock. For example, a stored yesterday's date lights it and
    /// stores today, and a second entry the same day leaves it off.
    /// </summary>
    void JudgeExchangeInMainUITip()
    {
        string str = MyPlayerInfo.Instance().RoleID.ToString()+"ExchangeInMainUI";
        string today = System.DateTime.Now.ToString("yyyy-MM-dd");
        string date = PlayerPrefs.GetString(str, string.Empty);

        if (date == string.Empty || date != today)
        {
            m_accessor.ExchangeTipSprite.enabled = true;
            PlayerPrefs.SetString(str, today);
        }
        else
        {
            m_accessor.ExchangeTipSprite.enabled = false;
        }
    }

    #region
    /// <summary>
    /// Config hours define a daily window. An end of 0 means 24, and an end at or before the start
    /// crosses midnight. For example, start 22 and end 2 become 22 and 26. At 01:00, today's 22:00
    /// start is later, but today's 02:00 end is still ahead, so the start moves to yesterday 22:00,
    /// the end becomes today 02:00, and a 3600s countdown shows. A missing level parameter is not
    /// null-checked here.
    /// </summary>
    private void updateCrystalLandTime()
    {
        //玩家等级
        int openLev = (int)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.CRYSTAL_LAND_OPEN_LEVEL).parValue;
        if (MyPlayerInfo.Instance().Level < openLev)
        {
            hideCrystalLandEntrance();
            return;
        }
        var cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.CRYSTAL_LAND_FIRST_STARTTIME);
        if (cfg == null)
        {
            return;
        }

        int startTime = (int)cfg.parValue;

        var cfg2 = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.CRYSTAL_LAND_FIRST_ENDTIME);
        if (cfg2 == null)
        {
            return;
        }

        int endTime = (int)cfg2.parValue;
        if (endTime == 0)
        {
            endTime = 24;
        }

        if (endTime <= startTime)
        {
            endTime += 24;
        }

        //时间判定、转换
        DateTime now = GameInfo.Instance().CurrentTime;
        DateTime st = new DateTime(now.Year, now.Month, now.Day, startTime, 0, 0);
        // A window that started yesterday and crosses midnight may still be open now.
        if (now < st && st.AddHours(endTime - startTime - 24) > now)
        {
            st = st.AddDays(-1);
        }
        DateTime et = st.AddHours(endTime - startTime);
        // Open window: the shared entrance gets the crystal-land label and click handler and
        // counts down to the end. hidePvpArenaEntrance, called on finish, deactivates the same
        // m_HyPerlinkEntrance object as hideCrystalLandEntrance.
        if ((st - now).TotalSeconds <= 0)
        {
            if ((et - now).TotalSeconds > 0)
            {
                //show entrance
                showCrystalLandEntrance();
                var uiv = m_accessor.m_HyPerlinkEntrance.GetComponent<UIVisitor>();
                uiv.labels[0].text = GUIHelper.ParseStringTable(1050562);
                UIEventListener.Get(uiv.buttons[0].gameObject).onClick = openCrystalLandEntrance;
                TimeCoolDown cd = TimeCoolDown.Begin(m_accessor.m_HyPerlinkEntrance.GetComponent<UIVisitor>().labels[1], (uint)((et - now).TotalSeconds));
                cd.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMS;
                cd.OnFinish = () => { hidePvpArenaEntrance(); };
                return;
            }
        }
        // Not yet open: the entrance is hidden and this method is re-run by name at the start
        // time, replacing any pending call.
        if ((st - now).TotalSeconds > 0)
        {
            //not open
            hideCrystalLandEntrance();

            if (IsInvoking("updateCrystalLandTime"))
            {
                CancelInvoke("updateCrystalLandTime");
            }

            Invoke("updateCrystalLandTime", (float)(st - now).TotalSeconds);
        }
        else
        {
            //over
            hideCrystalLandEntrance();
        }
    }

    private void openCrystalLandEntrance(GameObject go)
    {
        if (GlobalEvent.Instance().OpenCrystalLandUI != null)
        {
            GlobalEvent.Instance().OpenCrystalLandUI();
        }
    }
  

    private void showCrystalLandEntrance()
    {
        if (!m_accessor.m_HyPerlinkEntrance.activeSelf)
        {
            m_accessor.m_HyPerlinkEntrance.SetActive(true);
        }
    }

    private void hideCrystalLandEntrance()
    {
        if (m_accessor.m_HyPerlinkEntrance.activeSelf)
        {
            m_accessor.m_HyPerlinkEntrance.SetActive(false);
        }
    }

    //遗迹入口
    void HandleOnSacredRuinsOpenStatus(ECrossBattleStatusType type, uint seconds)
    {
        m_accessor.m_SacerdRuinsEntrance.SetActive(false);

        int openlev = (int)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.SACRED_RUINS_OPEN).parValue;
        if (MyPlayerInfo.Instance().Level < openlev)
        {
            return;
        }
        else
        {
            if (type == ECrossBattleStatusType.ECBST_OPENING && seconds > 0)
            {
                RefreshSacredRuinsTips(seconds);
            }
        }
    }

    /// <summary>
    /// Shows the entrance for the first configured window that is open now, counting down to its
    /// end. The end time is built from midnight plus endmin minutes plus the end hour. For example,
    /// 23:30 to 1:15 gives an end of tomorrow 01:15; at 00:30 both times shift back a day, the
    /// window is open, and a 2700s countdown starts.
    /// </summary>
    void updateSacredRuins()
    {
        m_accessor.m_SacerdRuinsEntrance.SetActive(false);

        int openlev = (int)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.SACRED_RUINS_OPEN).parValue;
        if (MyPlayerInfo.Instance().Level < openlev)
        {
            return;
        }

        List<SacredLevelConfig> lPar = SacredLevelConfigManager.Instance().GetSacredLevelConfigList();
        if (lPar != null)
        {
            for (int i = 0; i < lPar.Count; i++)
            {
                int startTime = lPar[i].starttime;
                int endTime = lPar[i].endtime;

                if (endTime == 0)
                {
                    endTime = 24;
                }

                if (endTime <= startTime)
                {
                    endTime += 24;
                }

                DateTime now = GameInfo.Instance().CurrentTime;
                DateTime st = new DateTime(now.Year, now.Month, now.Day, startTime, lPar[i].startmin, 0);
                DateTime et = new DateTime(now.Year, now.Month, now.Day, 0, lPar[i].endmin, 0).AddHours(endTime);
                // A window that started yesterday and crosses midnight may still be open now.
                if (now < st && et.AddDays(-1) > now)
                {
                    st = st.AddDays(-1);
                    et = et.AddDays(-1);
                }
                if ((st - now).TotalSeconds <= 0)
                {
                    if ((et - now).TotalSeconds > 0)
                    { 
                        RefreshSacredRuinsTips((uint)((et - now).TotalSeconds));
                        break;
                    }
                }
            }
        }

    }


    /// <summary>
    /// Zero seconds leaves the entrance as the caller set it, which is hidden for both callers.
    /// </summary>
    void RefreshSacredRuinsTips(uint seconds)
    {
        if (seconds > 0)
        {
            m_accessor.m_SacerdRuinsEntrance.SetActive(true);
            var uiv = m_accessor.m_SacerdRuinsEntrance.GetComponent<UIVisitor>();
            uiv.labels[0].text = GUIHelper.ParseStringTable(1051000);
            UIEventListener.Get(uiv.buttons[0].gameObject).onClick = OpenSacredEntrance;
            TimeCoolDown cd = TimeCoolDown.Begin(m_accessor.m_SacerdRuinsEntrance.GetComponent<UIVisitor>().labels[1], seconds);
            cd.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMS;
            cd.OnFinish = () => { m_accessor.m_SacerdRuinsEntrance.SetActive(false); };
        }
    }

    private void OpenSacredEntrance(GameObject go)
    {
        ComponentSingleton<SacredRuinsUI>.Ins.ShowWithEnableBtn(true);
    }

    #endregion

    void TestHidePvpArenaEntrance()
    {
        hidePvpArenaEntrance(); 
    }

    /// <summary>
    /// Values 3 and 4 have no names. Size (16) bounds the loop in InitGuideButtons, and values
    /// SignIn (6) through Exchange (15) count as right-panel buttons in CheckOpenRightFold.
    /// </summary>
    public enum E_GuideButtons : int
    {
        Activity = 0,
        AwardOnline = 1,
        SeverDay = 2,
        Wing = 5,
        SignIn,
        OfflineMining,
        DailyTask,
        Union,
        Sale,
        Activement,
        UnionManorFight,
        RoutineTasks,
        GoldTree,
        Exchange,
        Size
    }

    /// <summary>
    /// IsQuickEnterOpen has a level gate only for the first three values; the other values are
    /// passed along to choose labels, click targets and countdown prefixes.
    /// </summary>
    public enum E_QUICK_ENTER_TYPE
    {
        WORLD_BOSS,
        UNION,
        GOLD_CASTLE,
        DUNGEON_BOSS,
        MANOR_FIGHT,
        MANOR_BIDING
    }
}
