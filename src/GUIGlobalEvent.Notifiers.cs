/*
 * Acts as a shared message hub: callers get the single object from Instance() and call a notifier,
 * which hands its arguments to the matching On... delegate that some other code has subscribed.
 * Most notifiers check the delegate for null, invoke it, and return true if a handler was attached
 * or false if not. A notification sent before anyone subscribes is dropped, not queued, so
 * subscription has to happen before the first call. A few notifiers return the handler's own
 * answer, add a condition checked through another manager, or turn a number into text before
 * forwarding. The event declarations near the end let outside code attach and detach handlers with
 * += and -=.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GUIGlobalEvent
{
    /// <summary>
    /// Creates the object on the first call and returns the same object on every later call.
    /// Notifiers and subscriptions reached through Instance() therefore share one set of delegate
    /// fields. m_instance has to be static because this static method reads and writes it.
    /// </summary>
    public static GUIGlobalEvent Instance()
    {
        if (m_instance == null)
        {
            m_instance = new GUIGlobalEvent();
        }
        return m_instance;
    }

    #region 通用注册UI
    /// <summary>
    /// This void notifier passes name and password unchanged to every handler attached to
    /// OnShowRegisterUI. The caller cannot tell whether any handler was attached.
    /// </summary>
    public void ShowRegisterUI(string name, string password)
    {
        // The guard is needed because invoking a delegate with no handlers attached throws
        // NullReferenceException. Every delegate invocation in this class sits behind the same
        // kind of check.
        if (OnShowRegisterUI != null)
        {
            OnShowRegisterUI(name, password);
        }
    }

    public void AlterAccountFailure()
    {
        if (OnAlterAccountFailure != null)
        {
            OnAlterAccountFailure();
        }
    }

    public void SetLoginUIHideKoreaUI()
    {
        if(OnLoginUIHideKoreaDelegate != null)
        {
            OnLoginUIHideKoreaDelegate();
        }
    }
    #endregion

    #region 通用登陆UI
    /// <summary>
    /// The true result only means a handler was attached and invoked; it says nothing about what
    /// the handler did. A call made before any handler subscribes returns false, and that
    /// notification is lost.
    /// </summary>
    public bool SetOnTencentLoginSuccess()
    {
        if (OnTencentLoginSuccessDelegate != null)
        {
            OnTencentLoginSuccessDelegate();
            return true;
        }
        return false;
    }

    public bool SetOnTencentUserInfo(string nickName)
    {
        if (OnTencentUserInfoDelegate != null)
        {
            OnTencentUserInfoDelegate(nickName);
            return true;
        }
        return false;
    }

    public bool SetOnTencentLoginOut()
    {
        if (OnTencentLoginOutDelegate != null)
        {
            OnTencentLoginOutDelegate();
            return true;
        }
        return false;
    }

    /// <summary>
    /// The arrays are reference types, so the handler receives the caller's own array objects.
    /// Lining up the three arrays by index, and checking that selectServerIndex falls inside them,
    /// is left to the handler because nothing is checked before the invocation.
    /// </summary>
    public bool RefreshServerList(string[] serverArray, string[] stateArray, bool[] maintainArray, int selectServerIndex)
    {
        if (OnRefreshServerList != null)
        {
            OnRefreshServerList(serverArray, stateArray, maintainArray, selectServerIndex);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The index is forwarded as given, and no range check happens here. For example, -1 or an
    /// index past the end of the last server list reaches the handler unchanged.
    /// </summary>
    public bool SelectServer(int serverIndex)
    {
        if (OnSelectServer != null)
        {
            OnSelectServer(serverIndex);
            return true;
        }
        return false;
    }
    #endregion


    public bool SetAcquireActiveCode()
    {
        if (OnAcquireActiveCode != null)
        {
            OnAcquireActiveCode();
            return true;
        }
        return false;
    }

    /// <summary>
    /// The error code is forwarded unchanged. This method does not interpret it, so true only
    /// reports that a handler was attached.
    /// </summary>
    public bool SetVerifyActiveCodeRst(int errorCode)
    {
        if (OnVerifyActiveCodeRst != null)
        {
            OnVerifyActiveCodeRst(errorCode);
            return true;
        }
        return false;
    }

    #region 选择角色相关
    public bool SetInputData(string name, string pwd, string url)
    {
        if (OnSetInputData != null)
        {
            OnSetInputData(name, pwd, url);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The four arrays and _lastSelectedID go to the handler in one call as the caller's own array
    /// references. Matching entries across the arrays by position is up to the handler.
    /// </summary>
    public bool RefreshSelectRoles(ulong[] _rolesID, string[] _rolesName, int[] jobs, int[] levels, ulong _lastSelectedID)
    {
        if (OnRefreshSelectRoles != null)
        {
            OnRefreshSelectRoles(_rolesID, _rolesName, jobs, levels, _lastSelectedID);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlike most notifiers, the result comes from the handler itself, so false can mean either
    /// that no handler was attached or that the handler answered false. With several handlers
    /// attached, C# runs them all and returns only the last handler's value.
    /// </summary>
    public bool HandleDelete(ulong _roleID)
    {
        if (OnHandleDeleteRole != null)
        {
            return OnHandleDeleteRole(_roleID);
        }
        return false;
    }

    /// <summary>
    /// The GameObject is passed by reference, so the handler works on the caller's object directly.
    /// The caller learns from true only that a handler ran.
    /// </summary>
    public bool CreateRoleModle(RoleUI.DisplayType type, ulong roleID, GameObject go)
    {
        if (OnCreateRoleModle != null)
        {
            OnCreateRoleModle(type, roleID, go);
            return true;
        }
        return false;
    }

    public bool OpenRoleMenu(RoleUI.MenuType type)
    {
        if (OnOpenRoleMenu != null)
        {
            OnOpenRoleMenu(type);
            return true;
        }
        return false;
    }
    #endregion

    #region 主UI相关
    public bool ShowNPCButtonBtn(bool show)
    {
        if (OnShowNPCButtonBtn != null)
        {
            OnShowNPCButtonBtn(show);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Before invoking, this checks through AchievementConfigManager whether skillID is an extra
    /// skill, yet it returns true whenever a handler is attached. Example: with a handler attached
    /// and a skillID the manager rejects, no handler runs but the result is still true.
    /// </summary>
    public bool ToggleExtraSkillTips(int skillID)
    {
        if (OnToggleExtraSkillTips != null)
        {
            // The manager is only consulted after the null check passes, so with no subscriber the
            // config lookup never happens.
            if (AchievementConfigManager.Instance().CheckIsExtraSkill(skillID))
            {
                OnToggleExtraSkillTips(skillID);
            }
            return true;
        }
        return false;
    }

    public bool SetHandleInput(bool handle)
    {
        if (OnSetHandleInput != null)
        {
            OnSetHandleInput(handle);
            return true;
        }
        return false;
    }

    public bool UpdateMoveAndSkillID()
    {
        if (OnUpdateMoveAndSkill != null)
        {
            OnUpdateMoveAndSkill();
            return true;
        }
        return false;
    }

    /// <summary>
    /// This is a query rather than a notification. outMoveDir is passed by ref, so a handler writes
    /// the direction straight into the caller's variable, and the bool comes from the handler. With
    /// no handler the caller's vector keeps its previous value and false is returned. With several
    /// handlers, each sees what the one before it wrote, and the last handler's bool wins.
    /// </summary>
    public bool GetMoveDir(ref Vector3 outMoveDir)
    {
        if (OnGetMoveDir != null)
        {
            return OnGetMoveDir(ref outMoveDir);
        }
        return false;
    }

    /// <summary>
    /// Returns -1 when no handler is attached. A handler that itself returns -1 therefore looks the
    /// same to the caller as no handler at all.
    /// </summary>
    public int GetIssureSkillSlotID()
    {
        if (OnGetIssureSkillSlotID != null)
        {
            return OnGetIssureSkillSlotID();
        }
        return -1;
    }

    //隐藏操作对玩家的按钮
    public bool HiddenGuadeAllSkillButtons()
    {
        if (OnHiddenGuadeSkillButtons != null)
        {
            OnHiddenGuadeSkillButtons();
            return true;
        }
        return false;
    }
    #endregion

    #region 投保本
    public bool RegistGiftBag(int giftType)
    {
        if (OnRegistGiftBag != null)
        {
            OnRegistGiftBag(giftType);
            return true;
        }
        return false;
    }
    #endregion

    #region battle
    /// <summary>
    /// skillCD defaults to 0 when omitted, and that value reaches the handler like any other. No
    /// cooldown logic runs in this method.
    /// </summary>
    public bool RegistSkill(MainBattleUI.E_SkillSlotID slotID, int skillID, float skillCD = 0)
    {
        if (OnRegistSkill != null)
        {
            OnRegistSkill(slotID, skillID, skillCD);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards to OnSetSkillEnableByMp, whose name differs from this method's name. Searching for
    /// one name will not find the other.
    /// </summary>
    public bool SetSkillEnableByLowMp(MainBattleUI.E_SkillSlotID slotID, bool enable)
    {
        if (OnSetSkillEnableByMp != null)
        {
            OnSetSkillEnableByMp(slotID, enable);
            return true;
        }
        return false;
    }

    public bool SetOtherSkillActive(bool active)
    {
        if (OnSetOtherSkillActive != null)
        {
            OnSetOtherSkillActive(active);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Takes the slot as a plain int, while RegistSkill and SetSkillEnableByLowMp take
    /// MainBattleUI.E_SkillSlotID. Callers that hold the enum must cast it.
    /// </summary>
    public bool ToggleCD(int slotID)
    {
        if (OnToggleCD != null)
        {
            OnToggleCD(slotID);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Passes the player's Transform itself, not a copy of its position. A handler can therefore
    /// keep reading the live transform after this call returns.
    /// </summary>
    public bool SetMiniMap(int levelID, Transform player)
    {
        if (OnSetMiniMap != null)
        {
            OnSetMiniMap(levelID, player);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Adding and removing go through two separate delegates. If the remove handler is detached
    /// when RemoveMiniMapMonster runs, that removal is dropped and returns false even if the
    /// matching add was delivered earlier.
    /// </summary>
    public bool AddMiniMapMonster(Transform monster, MinMapCtrl.E_Actor_Type type)
    {
        if (OnAddMiniMapMonster != null)
        {
            OnAddMiniMapMonster(monster, type);
            return true;
        }
        return false;
    }

    public bool RemoveMiniMapMonster(Transform monster)
    {
        if (OnRemoveMiniMapMonster != null)
        {
            OnRemoveMiniMapMonster(monster);
            return true;
        }
        return false;
    }

    //邮件状态更新
    public bool RefreshMailState(bool hasNew)
    {
        if (OnRefreshMailState != null)
        {
            OnRefreshMailState(hasNew);
            return true;
        }
        return false;
    }

    //队伍玩家设置或删除
    public bool SetTeamPlayer(int UID, string playerName, int level, string atlas, E_JOB_TYPE job, bool delete)
    {
        if (OnSetTeamPlayer != null)
        {
            OnSetTeamPlayer(UID, playerName, level, atlas, job, delete);
            return true;
        }
        return false;
    }

    //队员的血量更新
    public bool RefreshTeamPlayerHPOrMP(bool hp, int UID, int curValue, int allValue)
    {
        if (OnRefreshTeamPlayerHPOrMP != null)
        {
            OnRefreshTeamPlayerHPOrMP(hp, UID, curValue, allValue);
            return true;
        }
        return false;
    }

    //Npc交谈按钮
    public bool ActiveNPCDialogBtn(bool show, System.Action onDialogCallBack)
    {
        if (OnActiveNPCDialogBtn != null)
        {
            // The callback is only forwarded, never invoked here. Whether and when
            // onDialogCallBack runs depends entirely on the handler; with no handler it never runs
            // through this path.
            OnActiveNPCDialogBtn(show, onDialogCallBack);
            return true;
        }
        return false;
    }

    //播放任务信息栏
    public bool ShowMissionHUD(UIMissionData data, System.Action onMissionCallBack)
    {
        if (OnShowMissionHUD != null)
        {
            // As with the dialog button, onMissionCallBack is handed to the handler and not called
            // here. A false return means it will not be called through this route.
            OnShowMissionHUD(data, onMissionCallBack);
            return true;
        }
        return false;
    }

    //EX值更新
    public bool RefreshEXFillAmount(int curEX, int maxEX)
    {
        // The update is sent only while EquipTempleManager.Instance().curSkill is non-zero. With
        // curSkill at 0 the method returns false even though a handler is attached, so false does
        // not by itself mean nobody is listening. The values go through as they are: curEX 40 and
        // maxEX 100 reach the handler as 40 and 100, and no fraction is computed here.
        if (OnRefreshEXFillAmount != null && EquipTempleManager.Instance().curSkill != 0)
        {
            OnRefreshEXFillAmount(curEX, maxEX);
            return true;
        }
        return false;
    }

    //激活EX按钮
    public bool ActiveEXButton(bool active)
    {
        // Uses the same curSkill gate as RefreshEXFillAmount, so both stay silent together while
        // curSkill is 0. Because && evaluates left to right, the manager is only asked after the
        // handler check passes.
        if (OnActiveEXButton != null && EquipTempleManager.Instance().curSkill != 0)
        {
            OnActiveEXButton(active);
            return true;
        }
        return false;
    }

    public bool RefreshServerForce(int force)
    {
        if (OnRefreshServerForce != null)
        {
            OnRefreshServerForce(force);
            return true;
        }
        return false;
    }


    /// <summary>
    /// Returns the handler's answer. With no handler it reports false, which is the same value a
    /// handler would give for a hidden button.
    /// </summary>
    public bool GetDialogBtnIsShow()
    {
        if (OnGetDialogBtnIsShow != null)
        {
            return OnGetDialogBtnIsShow();
        }
        return false;
    }

    /// <summary>
    /// This is void even though the other notifiers in this region return bool, so callers cannot
    /// detect a missing subscriber here.
    /// </summary>
    public void SetSkillCanUsedByDeBuff(MainBattleUI.E_SkillSlotID skillId, bool canUsed)
    {
        if (OnSetSkillCanUsedByDeBuff != null)
        {
            OnSetSkillCanUsedByDeBuff(skillId, canUsed);
        }
    }
    #endregion

    #region 阵营战
    /// <summary>
    /// The notifiers in this region are void, so a caller cannot learn whether the HUD setup or any
    /// later update was delivered. An init sent before subscription is lost even if score or death
    /// updates sent later do arrive.
    /// </summary>
    public void InitManorFightHUD(uint leftTime, PlayerInfo[] myTeams, PlayerInfo[] oppTeams)
    {
        if (OnInitManorFightHUD != null)
        {
            OnInitManorFightHUD(leftTime, myTeams, oppTeams);
        }
    }

    public void RefreshManorFightScore(int myScore, int oppScore)
    {
        if (OnRefreshManorFightScore != null)
        {
            OnRefreshManorFightScore(myScore, oppScore);
        }
    }

    public void SetManorPlayerDead(uint targetId, uint rebornLeftTime)
    {
        if (OnSetManorPlayerDead != null)
        {
            OnSetManorPlayerDead(targetId, rebornLeftTime);
        }
    }

    /// <summary>
    /// The argument order here is maxHp then curHP, the reverse of RefreshBattleHp, which takes
    /// curHp then allHp. Swapping them at a call site still compiles.
    /// </summary>
    public void RefreshManorPlayerBloodSlider(uint targetID, int maxHp, int curHP)
    {
        if (OnRefreshManorPlayerBloodSlider != null)
        {
            OnRefreshManorPlayerBloodSlider(targetID, maxHp, curHP);
        }
    }

    public void SetWingOpenTimeChange()
    {
        if (OnWingOpenTimeChangeDelegate != null)
        {
            OnWingOpenTimeChangeDelegate();
        }
    }

    public void SetShowOrHidePlayers(bool show)
    {
        if (OnSetShowOrHidePlayers != null)
        {
            OnSetShowOrHidePlayers(show);
        }
    }

    /// <summary>
    /// The myteam flag is forwarded with the PlayerInfo, so one handler receives additions for both
    /// sides and has to use the flag to tell them apart.
    /// </summary>
    public void AddManorPlayerHUD(bool myteam, PlayerInfo info)
    {
        if (OnAddManorPlayerHUD != null)
        {
            OnAddManorPlayerHUD(myteam, info);
        }
    }

    public void DeleteManorPlayerHUD(uint playerID)
    {
        if (OnDeleteManorPlayerHUD != null)
        {
            OnDeleteManorPlayerHUD(playerID);
        }
    }
    #endregion

    #region 技能按钮
    public void ShowNGUIJoystick(bool show)
    {
        if (OnShowNGUIJoystick != null)
        {
            OnShowNGUIJoystick(show);
        }
    }
    #endregion

    #region BufDrop
    /// <summary>
    /// pos is a Vector3 struct, so the handler gets its own copy. UIItem is forwarded as the
    /// caller's reference.
    /// </summary>
    public void RefreshBuffDrop(UIItem item, Vector3 pos)
    {
        if (OnRefreshBuffDrop != null)
        {
            OnRefreshBuffDrop(item, pos);
        }
    }
    #endregion

    #region 战场奖章
    public void RefreshPVPMedal(uint value)
    {
        if (OnRefreshPVPMedal != null)
        {
            OnRefreshPVPMedal(value);
        }
    }
    #endregion

    #region  圣印
    public void RefreshSacredSeal(uint value)
    {
        if (OnRefreshSacredSeal != null)
        {
            OnRefreshSacredSeal(value);
        }
    }
    #endregion

    #region 角色状态条
    /// <summary>
    /// The hero's job, name and level are forwarded in a single call, so the handler receives all
    /// three together.
    /// </summary>
    public bool RefreshHeroInfo(E_JOB_TYPE job, string heroName, int heroLevel)
    {
        if (OnRefreshHeroInfo != null)
        {
            OnRefreshHeroInfo(job, heroName, heroLevel);
            return true;
        }
        return false;
    }

    /// <summary>
    /// showExpEffect defaults to false when omitted. No exp arithmetic happens here; curExp and
    /// maxExp reach the handler exactly as passed.
    /// </summary>
    public bool RefreshExp(int curExp, int maxExp, bool showExpEffect = false)
    {
        if (OnRefreshExp != null)
        {
            OnRefreshExp(curExp, maxExp, showExpEffect);
            return true;
        }
        return false;
    }

    public bool ShowExpUI(bool visible)
    {
        if (OnShowExp != null)
        {
            OnShowExp(visible);
            return true;
        }
        return false;
    }

    /// <summary>
    /// count defaults to 0 when omitted and is forwarded with the current and maximum points
    /// without any check against them.
    /// </summary>
    public bool RefreshActionPoint(int curPoint, int maxPoint, int count = 0)
    {
        if (OnRefreshActionPoint != null)
        {
            OnRefreshActionPoint(curPoint, maxPoint, count);
            return true;
        }
        return false;
    }

    public bool RefreshVIPInfo(uint vipLevel)
    {
        if (OnRefreshVIPInfo != null)
        {
            OnRefreshVIPInfo(vipLevel);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Converts the long into display text with GUIHelper.FormatCoinStr before invoking, so the
    /// handler receives a string, not a number. The formatting only runs when a handler is
    /// attached.
    /// </summary>
    public bool RefreshCoin(long coin)
    {
        if (OnRefreshCoin != null)
        {
            OnRefreshCoin(GUIHelper.FormatCoinStr(coin));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Formats with uint.ToString(), which gives plain digits with no grouping; for example 1500
    /// becomes "1500". RefreshCoin, by contrast, formats through GUIHelper.FormatCoinStr.
    /// </summary>
    public bool RefreshRedCrystal(uint redCrystal)
    {
        if (OnRefreshRedCrystal != null)
        {
            OnRefreshRedCrystal(redCrystal.ToString());
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses the same plain ToString() conversion as RefreshRedCrystal, so both crystal values
    /// arrive as digit strings.
    /// </summary>
    public bool RefreshBlueCrystal(uint blueCrystal)
    {
        if (OnRefreshBlueCrystal != null)
        {
            OnRefreshBlueCrystal(blueCrystal.ToString());
            return true;
        }
        return false;
    }

    public bool RefreshFightForce(int force)
    {
        if (OnRefreshFightForce != null)
        {
            OnRefreshFightForce(force);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards current and total HP without computing a ratio. For example 250 of 1000 reaches the
    /// handler as 250 and 1000, so any fill fraction is the handler's job.
    /// </summary>
    public bool RefreshBattleHp(int curHp, int allHp)
    {
        if (OnRefreshBattleHp != null)
        {
            OnRefreshBattleHp(curHp, allHp);
            return true;
        }
        return false;
    }

    public bool RefreshBattleHpAlpha(bool visible)
    {
        if (OnRefreshBattleHpAlpha != null)
        {
            OnRefreshBattleHpAlpha(visible);
            return true;
        }
        return false;
    }

    public bool RefreshBattleMp(int curMp, int allMp)
    {
        if (OnRefreshBattelMp != null)
        {
            OnRefreshBattelMp(curMp, allMp);
            return true;
        }
        return false;
    }

    public bool SetBattleHit(string msg)
    {
        if (OnSetBattleHit != null)
        {
            OnSetBattleHit(msg);
            return true;
        }
        return false;
    }

    /// <summary>
    /// This is void, unlike the neighbouring status-bar notifiers, so a missing subscriber for this
    /// hint cannot be detected.
    /// </summary>
    public void SetSacredRuinsHit(string msg, string bg, string voice) 
    {
        if (OnSetSacredRuinsHit != null)
        {
            OnSetSacredRuinsHit(msg, bg, voice);
        }
    }

    /// <summary>
    /// No comparison between curCoin and needCoin happens here. The handler receives both values
    /// plus costType and decides what to show.
    /// </summary>
    public bool RefreshRebornCoin(E_RebornCost costType, int curCoin, int needCoin)
    {
        if (OnRefreshRebornCoin != null)
        {
            OnRefreshRebornCoin(costType, curCoin, needCoin);
            return true;
        }
        return false;
    }

    public bool RefreshDust(int dust)
    {
        if (OnRefreshDust != null)
        {
            OnRefreshDust(dust);
            return true;
        }
        return false;
    }
    #endregion

    #region Common
    /// <summary>
    /// handleClickEvent defaults to true when omitted and is forwarded with the button type.
    /// </summary>
    public bool ClickCommonBtn(CommonUI.EButtonType btn, bool handleClickEvent = true)
    {
        if (OnClickCommonBtn != null)
        {
            OnClickCommonBtn(btn, handleClickEvent);
            return true;
        }
        return false;
    }
    #endregion

    #region Notices
    public bool NoticeActionPointTime(uint leftTime)
    {
        if (OnNoticeActionPoint != null)
        {
            OnNoticeActionPoint(leftTime);
            return true;
        }
        return false;
    }

    /// <summary>
    /// _lock is forwarded as given. The lock state is not remembered here, so a handler attached
    /// later does not learn of an earlier lock.
    /// </summary>
    public bool LockMainButtonControllers(bool _lock)
    {
        if (OnLockMainButtonControllers != null)
        {
            OnLockMainButtonControllers(_lock);
            return true;
        }
        return false;
    }
    #endregion

    #region 开启快捷按钮列表
    /// <summary>
    /// Because these are declared with the event keyword, code outside this class can only add or
    /// remove handlers with += and -=. Raising or replacing them is possible only from inside
    /// GUIGlobalEvent.
    /// </summary>
    public event GetRedEnvelopeTaskResDelegate OnGetRedEnvelopeTaskRes;
    public event RefreshRedEnvelopeTaskDelegate OnRefreshRedEnvelopeTask;
    public event GetOperationActionTaskAwardResDelegate OnGetOperationActionTaskAwardRes;
    public event DepositFundResDelegate OnDepositFundRes;
    public event DepositedFundTypeDelegate OnDepositedFundType;
    public event PickFristRechargeRewardSuccessDelegate OnPickFristRechargeRewardSuccess;
    public event PickMonthCardRewardSuccessDelegate OnPickMonthCardRewardSuccess;
    public event BuyMonthCardSuccessDelegate OnBuyMonthCardSuccess;
    public event RefreshOpenAcitivityUIDataFromPayUIDelegate OnRefreshOpenAcitivityUIDataFromPayUI;
    #endregion


    #region 嘉年华
    public event GetCarnivalLeftTagsDelegate OnGetCarnivalLeftTags;
    public event GetCarnivalTasksByTagIDDelegate OnGetCarnivalTasksByTagID;
    public event RefreshCarnivalRedPointByTagIDDelegate OnRefreshCarnivalRedPointByTagID;
    public event RefreshCarnivalDataFromPayUIDelegate OnRefreshCarnivalDataFromPayUI;
    #endregion

    #region 能量转换
    /// <summary>
    /// List is a reference type, so every handler of these events sees the same list object that
    /// was raised, and any change one handler makes is visible to the rest.
    /// </summary>
    public event System.Action<ushort, List<OpenActivityManager.ConvertItemDetail>> OnRefreshConvertDataDeleaget;
    public event System.Action OnHideConvertDataUIDeleaget;
    #endregion

    public event System.Action<ExchangeItemConfigBaseInfo> OnExchangeScopeTimeDelegate;

    #region 采购
    public event System.Action<GCMobileGetGoldTreeInfoRst> OnGoldTreeBasicInfoToUIDeleagate;//采购基本信息返回更新UI
    public event System.Action OnGoldTreeSuccessAnimationDelegate;//采购成功动画
    public event System.Action<GCGetBlueBuyRedCrystalInfoRst> OnCrystalConvertInfoToUIDelegate;//水晶转换基本信息返回更新UI
    public event System.Action<List<GCBlueBuyRedCrystalRst>> OnCrystalConvertRstDelegate;//水晶转换成功返回Rst
    public event System.Action<ushort, List<OpenActivityManager.ConvertItemDetail>> OnRefreshExchangeInMainUIInfoDeleaget;
    #endregion

    #region 抽抽乐
    public event System.Action<int> OnCrystalLandLeftTimesDelegate;//幸运抽拉霸抽奖剩余次数
    public event System.Action<List<stLine>, stLine> OnCrystalLandInfoDelegate;//幸运抽拉霸抽奖返回相关信息
    /// <summary>
    /// The show and hide events each carry a Transform, so subscribers can tell which object the
    /// notice refers to.
    /// </summary>
    public event System.Action<Transform> OnShowCollectInCrystalLandDelegate;
    public event System.Action<Transform> OnHideCollectInCrystalLandDelegate;
    public event System.Action<Transform, int> OnCrystalLandInBattleCountDelegate;
    #endregion

    #region 称号
    public event System.Action<List<TitleInMsg>, int> OnRoleTitleInfoDelegate;
    public event System.Action OnRoleTitleIdChangeDelegate;
    #endregion

    #region 圣域
    /// <summary>
    /// Each Sacred Ruins event uses its own named delegate type, so the parameters a handler must
    /// accept come from those delegate declarations.
    /// </summary>
    public event SacredRuinsMatchPlayerEndDelegate OnSacredRuinsMatchPlayerEnd;
    public event SacredRuinsMatchResultDelegate OnSacredRuinsMatchResult;
    public event SacredRuinsBattleStatisticDelegate OnSacredRuinsBattleStatistic;
    public event SacredRuinsEndPlayerInfoNotiDelegate OnSacredRuinsEndPlayerInfoNoti;
    public event SacredRuinsShowScoreDelegate OnSacredRuinsShowScore;
    public event SacredRuinsOpenStatusDelegate OnSacredRuinsOpenStatus;
    public event SacredRuinsLeftTipsDelegate OnSacredRuinsLeftTips;
    public event SacredRuinsKillCountDelegate OnSacredRuinsKillCount;
    public event SacredRuinsMinMapUpdateDelegate OnSacredRuinsMinMapUpdate;
    public event SacredRuinsMinMapAddPointDelegate OnAddSacredRuinsMinMapPoint;
    public event SacredRuinsMinMapDeletePointDelegate OnDeleteSacredRuinsMinMapPoint;
    #endregion

    #region 宠物喂养
    /// <summary>
    /// Forwards to OnActiveBattleBtn with openVipLv passed alongside the active flag. Nothing here
    /// compares that level with anything.
    /// </summary>
    public void ActiveAutoBattleBtn(bool active, int openVipLv)
    {
        if (OnActiveBattleBtn != null)
        {
            OnActiveBattleBtn(active, openVipLv);
        }
    }
    #endregion

    #region  背包相关
    /// <summary>
    /// Sends the active flag together with the current E_AutoBattle_Type in one call.
    /// </summary>
    public bool SetAutoBtnState(bool active, E_AutoBattle_Type curIsAuto)
    {
        if (OnSetAutoBtnState != null)
        {
            OnSetAutoBtnState(active, curIsAuto);
            return true;
        }
        return false;
    }

    public void RefreshHornCount(int count)
    {
        if (OnRefreshHornCount != null)
        {
            OnRefreshHornCount(count);
        }
    }

    public void BetterGemToEmbed(int equipIdx, int gemIndex)
    {
        if (OnBetterGemToEmbed != null)
        {
            OnBetterGemToEmbed(equipIdx, gemIndex);
        }
    }

    public void ClearHpCountDownLabel()
    {
        if (OnClearHpCountDownLabel != null)
        {
            OnClearHpCountDownLabel();
        }
    }

    /// <summary>
    /// The three star-counter notifiers keep no state in this class. A Stop or Active call is
    /// forwarded the same way whether or not a Refresh reached a handler earlier.
    /// </summary>
    public void RefreshLevelStarCounter(float dur)
    {
        if (OnRefreshLevelStarCounter != null)
        {
            OnRefreshLevelStarCounter(dur);
        }
    }

    public void StopLevelStarCounter()
    {
        if (OnStopLevelStarCounter != null)
        {
            OnStopLevelStarCounter();
        }
    }

    public void ActiveLevelStarCounter(bool active)
    {
        if (OnActiveLevelStarCounter != null)
        {
            OnActiveLevelStarCounter(active);
        }
    }

    public void RefreshBattlePetHeadInfo()
    {
        if (OnRefreshBattlePetHeadInfo != null)
        {
            OnRefreshBattlePetHeadInfo();
        }
    }
    public void SetBattlePetHeadInfoState(bool bEnable)
    {
        if (OnSetBattlePetHeadInfoState != null)
        {
            OnSetBattlePetHeadInfoState(bEnable);
        }
    }
    public void HandleCloseUIWhenGotoCleanBag()
    {
        if (OnHandleCloseUIWhenGotoCleanBag != null)
        {
            OnHandleCloseUIWhenGotoCleanBag();
        }
    }

    public bool RefreshHeroLightInfo(string heroName, int heroLevel)
    {
        if (OnRefreshHeroLightInfo != null)
        {
            OnRefreshHeroLightInfo(heroName, heroLevel);
            return true;
        }
        return false;
    }

    public bool SetBagUIType(BagUI.E_type type)
    {
        if (OnSetBagUIType != null)
        {
            OnSetBagUIType(type);
            return true;
        }
        return false;
    }

    public bool SetBagSize(BagUI.E_Tag bagType, int _column, int _maxCount)
    {
        if (OnSetBagSize != null)
        {
            OnSetBagSize(bagType, _column, _maxCount);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each Init...Items notifier passes the caller's array reference, not a copy, so later changes
    /// to that array are visible to a handler that kept it.
    /// </summary>
    public bool InitNormalBagItems(UIItem[] items)
    {
        if (OnInitNormalBagItems != null)
        {
            OnInitNormalBagItems(items);
            return true;
        }
        return false;
    }

    public bool InitGemBagItems(UIItem[] items)
    {
        if (OnInitGemBagItems != null)
        {
            OnInitGemBagItems(items);
            return true;
        }
        return false;
    }
    
    public bool InitMissionItems(UIItem[] items)
    {
        if (OnInitMissionBagItems != null)
        {
            OnInitMissionBagItems(items);
            return true;
        }
        return false;
    }

    public bool InitEquipmentsToSlot(UIItem[] items)
    {
        if (OnInitEquipmentsToSlot != null)
        {
            OnInitEquipmentsToSlot(items);
            return true;
        }
        return false;
    }

    public bool AddNormalBagCell(int addCount)
    {
        if (OnAddNormalBagCell != null)
        {
            OnAddNormalBagCell(addCount);
            return true;
        }
        return false;
    }

    /// <summary>
    /// index, type and _item are forwarded as given. Any range checking of index against the bag
    /// size is left to the handler.
    /// </summary>
    public bool AddItemToBag(int index, BagType type, UIItem _item)
    {
        if (OnAddItemToBag != null)
        {
            OnAddItemToBag(index, type, _item);
            return true;
        }
        return false;
    }

    public bool RefreshEquipmentToSlot(UIItem _item)
    {
        if (OnRefreshEquipmentToSlot != null)
        {
            OnRefreshEquipmentToSlot(_item);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Thanks to params, callers may pass separate strings or an array. A call with no arguments
    /// delivers an empty array, while an explicit null argument delivers null.
    /// </summary>
    public bool RefreshRoleAttributeInfo(params string[] _info)
    {
        if (OnRefreshRoleAttributeInfo != null)
        {
            OnRefreshRoleAttributeInfo(_info);
            return true;
        }
        return false;
    }

    public bool SetPlayerJobIDAndLevel(int jobID, int level)
    {
        if (OnSetPlayerJobIDAndLevel != null)
        {
            OnSetPlayerJobIDAndLevel(jobID, level);
            return true;
        }
        return false;
    }
    public bool RefreshAddBagCellCost(int crystal)
    {
        if (OnRefreshAddBagCellCost != null)
        {
            OnRefreshAddBagCellCost(crystal);
            return true;
        }
        return false;
    }
    public bool RefreshDecomposeCount(int count)
    {
        if (OnRefreshDecomposeCount != null)
        {
            OnRefreshDecomposeCount(count);
            return true;
        }
        return false;
    }
    public bool RefreshGemCompositeSuccess(UIItem item, bool playFX)
    {
        if (OnRefreshGemCompositeSuccess != null)
        {
            OnRefreshGemCompositeSuccess(item, playFX);
            return true;
        }
        return false;
    }
    /// <summary>
    /// This is void, so a removal notice sent while no handler is attached disappears without any
    /// signal to the caller.
    /// </summary>
    public void NotifyBagItemRemoved(UIItem uitem)
    {
        if (OnNotifyBagItemRemoved != null)
        {
            OnNotifyBagItemRemoved(uitem);
        }
    }
    public void ShowTidyPackTip(bool show)
    {
        if (OnShowTidyPackTip != null)
        {
            OnShowTidyPackTip(show);
        }
    }
    public void InitPetChipBagItems(UIItem[] items)
    {
        if (OnInitPetChipBagItems != null)
        {
            OnInitPetChipBagItems(items);
        }
    }
    public void DecomposedCallback()
    {
        if (OnDecomposedCallback != null)
        {
            OnDecomposedCallback();
        }
    }

    #endregion

    #region  副本相关
    /// <summary>
    /// Forwards the sweep result object as received. This method reads none of its fields.
    /// </summary>
    public bool RefreshBloodWipeOutDatas(GCMobileCopySweepRst rst)
    {
        if (OnRefreshBloodWipeOutDatas != null)
        {
            OnRefreshBloodWipeOutDatas(rst);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 创建大地图
    /// </summary>
    /// <param name="bigMaps"></param>
    /// <returns></returns>
    public bool CreateBigWorld(ShowBigMap[] bigMaps)
    {
        if (OnCreateBigWorld != null)
        {
            OnCreateBigWorld(bigMaps);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 初始化关卡地图
    /// </summary>
    /// <param name="levelMaps"></param>
    /// <returns></returns>
    public bool InitLevelMap(LevelMap[] levelMaps)
    {
        if (OnInitLevelMap != null)
        {
            OnInitLevelMap(levelMaps);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 打开关卡地图
    /// </summary>
    /// <param name="levelMap"></param>
    /// <returns></returns>
    public bool OpenLevelMap(LevelMap levelMap)
    {
        if (OnOpenLevelMap != null)
        {
            OnOpenLevelMap(levelMap);
            return true;
        }
        return false;
    }


    /// <summary>
    /// 刷新关卡地图星星数
    /// </summary>
    /// <param name="bigID"></param>
    /// <param name="levelID"></param>
    /// <param name="starCount"></param>
    /// <returns></returns>
    public bool RefreshLevelMapStar(int bigID, int levelID, int starCount)
    {
        if (OnRefreshLevelMapStar != null)
        {
            OnRefreshLevelMapStar(bigID, levelID, starCount);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 更新扫荡信息
    /// </summary>
    /// <param name="rst"></param>
    /// <param name="info"></param>
    /// <returns></returns>
    public bool RefreshWipeOutDatas(List<GCMobileCopySweepRst> rst, LevelMap info)
    {
        // The list of sweep results and the LevelMap are handed over as references in one call.
        if (OnRefreshWipeOutDatas != null)
        {
            OnRefreshWipeOutDatas(rst, info);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 设置关卡地图的前往标记
    /// </summary>
    /// <param name="bigId"></param>
    /// <param name="levelId"></param>
    /// <param name="mark"></param>
    /// <returns></returns>
    public bool MarkMissionLevelMap(int bigId, int levelId, bool mark, bool isMission)
    {
        // The isMission flag is forwarded together with mark, so one handler receives both the
        // marking state and the kind of mark.
        if (OnMarkMissionLevelmap != null)
        {
            OnMarkMissionLevelmap(bigId, levelId, mark, isMission);
            return true;
        }
        return false;
    }

    public bool RefreshBigWorldStarAwards(ShowBigMap bigMap, uint awardLevel)
    {
        if (OnRefreshBigWorldStarAwards != null)
        {
            OnRefreshBigWorldStarAwards(bigMap, awardLevel);
            return true;
        }
        return false;
    }

    public bool OpenLastBigWorldMap(int id)
    {
        if (OnOpenLastBigWorld != null)
        {
            OnOpenLastBigWorld(id);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 关卡信息
    /// </summary>
    /// <param name="nandu"></param>
    /// <param name="config"></param>
    /// <param name="force"></param>
    /// <param name="awards"></param>
    /// <param name="info"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public bool RefreshLevelDialog(WorldMapManager.ELevelNandu nandu, WorldMapConfig config, int force, SimpleUIItem[] awards, LevelMap info, LevelConfig level)
    {
        // All six arguments, including the awards array, go to the handler in one call with no
        // validation here.
        if (OnRefreshLevelDialog != null)
        {
            OnRefreshLevelDialog(nandu, config, force, awards, info, level);
            return true;
        }
        return false;
    }

    public bool RefreshBigWorldUnderInfo(ShowBigMap bigMap)
    {
        if (OnRefreshBigWorldUnderInfo != null)
        {
            OnRefreshBigWorldUnderInfo(bigMap);
            return true;
        }
        return false;
    }

    public bool PlayBigWorldMapOpenAnim(System.Action action)
    {
        // The action is handed to the handler, not run here. When this returns false, action will
        // not be invoked through this path.
        if (OnPlayBigWorldmapOpenAnim != null)
        {
            OnPlayBigWorldmapOpenAnim(action);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Carries no arguments, so any positions it resets are decided by the handler.
    /// </summary>
    public bool InitBigWorldMapOpenAnimPos()
    {
        if (OnInitBigWorldMapOpenAnimPos != null)
        {
            OnInitBigWorldMapOpenAnimPos();
            return true;
        }
        return false;
    }

    /// <summary>
    /// 刷新世界地图界面的扫荡信息
    /// </summary>
    /// <param name="info"></param>
    public void RefreshWorldMapDialogRaidData(LevelMap info)
    {
        if (OnRefreshWorldMapDialogRaidData != null)
        {
            OnRefreshWorldMapDialogRaidData(info);
        }
    }

    //Pvp Fight....
    public void SetLocalPvpFightEnd(UIItem[] items, bool win)
    {
        if (OnSetLocalPvpFightEnd != null)
        {
            OnSetLocalPvpFightEnd(items, win);
        }
    }

    #endregion

    #region 胜利面板相关
    /// <summary>
    /// 设置BOSS胜利奖励数据
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="dpsReward"></param>
    /// <param name="dpsExpReward"></param>
    /// <param name="rankReward"></param>
    /// <param name="comtributionReward"></param>
    /// <returns></returns>
    public bool SetBossWinDatas(int rank, int dpsReward, int dpsExpReward, int rankReward, int comtributionReward, UIItem award, int lastHitReward = 0, UIItem answerReward = null)
    {
        // lastHitReward defaults to 0 and answerReward to null when omitted. The handler then
        // receives null for answerReward and has to accept it.
        if (OnSetBossWinDatas != null)
        {
            OnSetBossWinDatas(rank, dpsReward, dpsExpReward, rankReward, comtributionReward, award, lastHitReward, answerReward);
            return true;
        }
        return false;
    }

    public bool SetQualifyWinDatas(int coin, int honor)
    {
        if (OnSetQualifyWinDatas != null)
        {
            OnSetQualifyWinDatas(coin, honor);
            return true;
        }
        return false;
    }

    

    public bool SetLevelClearingDatas(LevelPVEClearingData pveClearingData)
    {
        if (OnSetLevelClearingDatas != null)
        {
            OnSetLevelClearingDatas(pveClearingData);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 设置宠物本奖励
    /// </summary>  
    public bool SetPetWinDatas(E_DragonSoulType chipType, int chipCount, string indexSprite = "")
    {
        // indexSprite defaults to an empty string and is forwarded unchanged with the chip type
        // and count.
        if (OnSetPetWinDatas != null)
        {
            OnSetPetWinDatas(chipType, chipCount, indexSprite);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 设置pvp胜利界面
    /// </summary>
    /// <returns></returns>
    public bool SetPVPWinNoAward()
    {
        if (OnSetPVPWinNoAward != null)
        {
            OnSetPVPWinNoAward();
            return true;
        }
        return false;
    }

    /// <summary>
    /// 设置pvpb胜利结算界面
    /// </summary>
    /// <param name="medal"></param>
    /// <param name="intergral"></param>
    /// <param name="win"></param>
    /// <returns></returns>
    public bool Set1v1Win(int medal, int intergral, bool win)
    {
        // The win flag is forwarded, so despite the method's name the same handler receives both
        // outcomes.
        if (OnSet1v1Win != null)
        {
            OnSet1v1Win(medal, intergral, win);
            return true;
        }
        return false;
    }

    /// <summary>
    ///  设置结算面板
    /// </summary>
    public void SetDevilSquareWinAward(int WN, LevelClearingAward[] awards)
    {
        // This is void, so whether the awards array reached a handler cannot be checked by the
        // caller.
        if (OnSetDevilSquareWinAward != null)
        {
            OnSetDevilSquareWinAward(WN, awards);
        }
    }
    #endregion

    #region 公会相关

    /// <summary>
    /// dur defaults to 1 when omitted and is forwarded with the buff type.
    /// </summary>
    public void SetUnionBuffEffect(EBuffTypeInUnion type, float dur = 1)
    {
        if (OnSetUnionBuffEffect != null)
        {
            OnSetUnionBuffEffect(type, dur);
        }
    }

    #endregion

    #region 装备强化
    /// <summary>
    /// Passes the caller's equipment array reference to the handler and reports only whether a
    /// handler was attached.
    /// </summary>
    public bool InitStrengthenSystemEquipments(UIItem[] equipments)
    {
        if (OnInitStrengthenSystemEquipments != null)
        {
            OnInitStrengthenSystemEquipments(equipments);
            return true;
        }
        return false;
    }
    #endregion
}
