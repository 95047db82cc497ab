/*
 * Forwards game and server updates to whichever interface code has subscribed, so senders never
 * reference UI objects directly. Each method tests one delegate member of GUIGlobalEvent for null
 * and, if one is set, invokes it with its arguments unchanged; nothing is stored, converted or
 * checked here. The bool-returning methods report whether a subscriber was attached, so a caller
 * can tell that an update went nowhere, while the void methods drop it silently. Updates are not
 * queued, so a subscriber only sees what is sent after it attaches.
 */
using UnityEngine; 
using System.Collections.Generic; 


public partial class GUIGlobalEvent
{
    /// <summary>
    /// Returns true once the subscribers have run, and false when none are attached. The list
    /// reference is passed on as is, so subscribers see any later changes the caller makes to the
    /// same list.
    /// </summary>
    public bool SetReachLevelInfo(List<ReachLevelConfig> configData)
    {
        if(OnSetReachLevelInfoDelegate != null)
        {
            // A delegate with several subscribers runs each of them in the order they were added.
            // An exception from one skips the rest and propagates out of this method before true
            // is returned.
            OnSetReachLevelInfoDelegate(configData);
            return true;
        }
        // Without this null check, invoking an empty delegate would throw NullReferenceException,
        // so a missing subscriber yields false instead.
        return false;
    }

    public bool SetDailyMissionActionPoint(List<DailyMissionActionPoint> data)
    {
        if (OnSetDailyMissionActionPointDelegate != null)
        {
            OnSetDailyMissionActionPointDelegate(data);
            return true;
        }
        return false;
    }

    /// <summary>
    /// num is not range-checked, so zero or negative counts reach subscribers exactly as given,
    /// alongside the toggle type.
    /// </summary>
    public bool SetDailyMissionInnerTips(EDailyMsToggle type, int num)
    {
        if (OnSetDailyMissionInnerTipsDelegate != null)
        {
            OnSetDailyMissionInnerTipsDelegate(type, num);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Has no result, unlike the setters above, so a caller cannot learn whether the list reached
    /// any subscriber.
    /// </summary>
    public void SetDailyMissionReachFightNum(List<ReachFightNumConfig> data)
    {
        if (OnDailyMissionReachFightNumDelegate != null)
        {
            OnDailyMissionReachFightNumDelegate(data);
        }
    }
  
    /// <summary>
    /// towerNum travels beside the list unchanged and is not compared with the list's length.
    /// </summary>
    public void SetDailyMissionReachTower(List<ReachTowerConfig> data, uint towerNum)
    {
        if (OnDailyMissionReachTowerDelegate != null)
        {
            OnDailyMissionReachTowerDelegate(data, towerNum);
        }
    }

    /// <summary>
    /// The same visibility flag goes to every subscriber, and true is returned whether it shows or
    /// hides the tip.
    /// </summary>
    public bool SetGemMosaicTip(bool visible)
    {
        if (OnGemMosaicTipDelegate != null)
        {
            OnGemMosaicTipDelegate(visible);
            return true;
        }

        return false;
    }

    public bool SetAchievementTip(bool visible)
    {
        if (OnAchievementTipDelegate != null)
        {
            OnAchievementTipDelegate(visible);
            return true;
        }
        return false;
    }

    /// <summary>
    /// time is forwarded without clamping, so zero or negative values reach subscribers as given.
    /// </summary>
    public bool SetQTELeftTime(float time)
    {
        if (OnSetQTELeftTimeDelegate != null)
        {
            OnSetQTELeftTimeDelegate(time);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Omitted optional arguments are forwarded as their defaults. For example,
    /// SetActionPointUIInit(3) delivers (3, null, 0, 0), so subscribers must accept a null content.
    /// </summary>
    public bool SetActionPointUIInit(uint times, string content = null, int cost = 0, int addAp = 0)
    {
        if (OnActionPointUIInitDelegate != null)
        {
            OnActionPointUIInitDelegate(times, content, cost, addAp);
            return true;
        }
        return false;
    }

    /// <summary>
    /// next and all are passed through as given, and their relation is not checked here.
    /// </summary>
    public bool SetActionPointUIRecover(int next, int all)
    {
        if (OnActionPointUIRecoverDelegate != null)
        {
            OnActionPointUIRecoverDelegate(next, all);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The daily record and the config list are forwarded together in one call, so subscribers get
    /// both at once.
    /// </summary>
    public bool SetSignUIInfo(SignDailySys data, List<SignSysConfig> configData)
    {
        if (OnSetSignUIInfoDelegate != null)
        {
            OnSetSignUIInfoDelegate(data, configData);
            return true;
        }
        return false;
    }

    public bool SetSignTip(bool visible)
    {
        if (OnSignSysTipDelegate != null)
        {
            OnSignSysTipDelegate(visible);
            return true;
        }
        return false;
    }

    /// <summary>
    /// contents and values are separate arrays whose lengths are not compared here, so any pairing
    /// of entries is left to subscribers.
    /// </summary>
    public void SetWingPreviewPropertyDes(string title, string[] contents, float[] values)
    {
        if (OnWingPreviewPropertyDelegate != null)
        {
            OnWingPreviewPropertyDelegate(title, contents, values);
        }
    }

    /// <summary>
    /// Delivers the time as a double, with no conversion or bounds applied.
    /// </summary>
    public void SetWingPreviewCoolDown(double time)
    {
        if (OnWingPreviewCooldownDelegate != null)
        {
            OnWingPreviewCooldownDelegate(time);
        }
    }

    public bool SetTotalTip(bool visible)
    {
        if (OnTotalTipDelegate != null)
        {
            // Invoke(visible) behaves the same as the direct call form used elsewhere in this
            // class, running every combined subscriber.
            OnTotalTipDelegate.Invoke(visible);
            return true;
        }

        return false;
    }

    public bool SetPetTotalTip(bool visible)
    {
        if (OnPetTotalTipDelegate != null)
        {
            OnPetTotalTipDelegate.Invoke(visible);
            return true;
        }

        return false;
    }

    public bool SetPetPieceTip(bool visible)
    {
        if (OnPetPieceTipDelegate != null)
        {
            OnPetPieceTipDelegate.Invoke(visible);
            return true;
        }

        return false;
    }

    public bool SetPetSkillTip(bool visible)
    {
        if (OnPetSkillTipDelegate != null)
        {
            OnPetSkillTipDelegate.Invoke(visible);
            return true;
        }

        return false;
    }

    public bool SetPetUpgradeTip(bool visible)
    {
        if (OnPetUpgradeTipDelegate != null)
        {
            OnPetUpgradeTipDelegate.Invoke(visible);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Void, so the caller gets no signal when nobody is subscribed.
    /// </summary>
    public void PetCanActiveTipOrEvolution(bool visible)
    {
        if (OnPetCanActiveTipOrEvolution != null)
        {
            OnPetCanActiveTipOrEvolution(visible);
        }
    }

    #region pvp

    /// <summary>
    /// season and rankdata stay as strings, and items and type go out in the same call. A null
    /// items array is forwarded as is.
    /// </summary>
    public bool RefreshPVPPrizes(string season, string rankdata, UIItem[] items, RewarType type)
    {
        if (OnRefreshPVPPrizes != null)
        {
            OnRefreshPVPPrizes(season, rankdata, items, type);
            return true;
        }

        return false;
    }
    /// <summary>
    /// The ranks array reference is shared with subscribers rather than copied.
    /// </summary>
    public bool SetRefreshPVPRanks(PvpRankInfoEle[] ranks)
    {
        if (OnRefreshPVPRanksDelegate != null)
        {
            OnRefreshPVPRanksDelegate(ranks);
            return true;
        }

        return false;
    }
    /// <summary>
    /// type and clearingtime are both int, so swapping them at a call site would compile and pass
    /// silently.
    /// </summary>
    public bool RefreshPVPClearingTime(int type, int clearingtime)
    {
        if (OnRefreshPVPClearingTime != null)
        {
            OnRefreshPVPClearingTime(type, clearingtime);
            return true;
        }

        return false;
    }
    /// <summary>
    /// Eight values are forwarded positionally, and honor defaults to 0. For example, a call that
    /// stops at maxchalnum delivers honor = 0.
    /// </summary>
    public bool RefreshPVPArenaInfo(int groupid, int score, int medal, int winsession, int losesession, int chalnum, int maxchalnum, int honor = 0)
    {
        if (OnRefreshPVPArenaInfo != null)
        {
            // Seven of these arguments are plain ints, so the compiler cannot catch a misordered
            // call. The argument order here must match the delegate's parameter order.
            OnRefreshPVPArenaInfo(groupid, score, medal, winsession, losesession, chalnum, maxchalnum,honor);
            return true;
        }

        return false;
    }
    /// <summary>
    /// Carries no payload. The result only shows whether any subscriber was attached when the match
    /// started.
    /// </summary>
    public bool RefreshPVPStartMatch()
    {
        if (OnRefreshPVPStartMatch != null)
        {
            OnRefreshPVPStartMatch();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Fires OnRefreshPVPCancelRivalMatch and, unlike the start method, returns nothing.
    /// </summary>
    public void RefreshPVPCancelMatch()
    {
        if (OnRefreshPVPCancelRivalMatch != null)
        {
            OnRefreshPVPCancelRivalMatch();
        }
    }
    /// <summary>
    /// roleOpenID defaults to null, so a call with only success delivers (success, null).
    /// </summary>
    public bool RefreshPVPMatchEnd(bool success, string roleOpenID = null)
    {
        if (OnRefreshPVPMatchEnd != null)
        {
            OnRefreshPVPMatchEnd(success, roleOpenID);
            return true;
        }

        return false;
    }
    /// <summary>
    /// Uses a different delegate from RefreshPVPMatchEnd, so calling one never runs the other's
    /// subscribers.
    /// </summary>
    public void LocalPvpMatchEnd(bool success)
    {
        if (OnLocalPvpMatchEnd != null)
        {
            OnLocalPvpMatchEnd(success);
        }
    }
    /// <summary>
    /// Fires OnRefreshPVPRivalHeroInfo, and score defaults to 0 when omitted.
    /// </summary>
    public bool RefreshPVPRibalHeroInfo(E_JOB_TYPE job, string heroName, int heroLevel, int force, int winsession, int losesession, int score = 0)
    {
        if (OnRefreshPVPRivalHeroInfo != null)
        {
            OnRefreshPVPRivalHeroInfo(job, heroName, heroLevel, force, winsession, losesession, score);
            return true;
        }

        return false;
    }
    /// <summary>
    /// Has the same signature as RefreshPVPRibalHeroInfo but fires OnRefreshLocalPvpRivalHeroInfo
    /// and reports nothing back.
    /// </summary>
    public void RefreshLocalPvpRivalHeroInfo(E_JOB_TYPE job, string heroName, int heroLevel, int force, int winsession, int losesession, int score = 0)
    {
        if (OnRefreshLocalPvpRivalHeroInfo != null)
        {
            OnRefreshLocalPvpRivalHeroInfo(job, heroName, heroLevel, force, winsession, losesession, score);
        }
    }
    /// <summary>
    /// winCount and leftCount are forwarded without any check that they are consistent with each
    /// other.
    /// </summary>
    public void RefreshLocalPvpSelfInfo(int winCount, int leftCount)
    {
        if (OnRefreshLocalPvpSelfInfo != null)
        {
            OnRefreshLocalPvpSelfInfo(winCount, leftCount);
        }
    }
    /// <summary>
    /// The list is shared by reference with subscribers.
    /// </summary>
    public void ShowLocalPvpRankData(List<LocalPvpRankDataST> dataList)
    {
        if (OnShowLocalPvpRankData != null)
        {
            OnShowLocalPvpRankData(dataList);
        }
    }

    /// <summary>
    /// idx is not bounds-checked here, and the equipment array is forwarded as given.
    /// </summary>
    public void SetLocalPvpRankEquipInfo(int idx, UIItem[] equipments, int guardianType, int wingType)
    {
        if (OnSetLocalPvpRankEquipInfo != null)
        {
            OnSetLocalPvpRankEquipInfo(idx, equipments, guardianType, wingType);
        }
    }

    /// <summary>
    /// lifetime defaults to 2.0f. scale and pos are Vector3 structs passed by value, so subscribers
    /// cannot change the caller's vectors.
    /// </summary>
    public bool PlayPvpuiFvx(string fxname, Vector3 scale, Vector3 pos, float lifetime = 2.0f)
    {
        if (OnPlayPvpuiFvx != null)
        {
            OnPlayPvpuiFvx(fxname, scale, pos, lifetime);
            return true;
        }
        return false;
    }

    #endregion

    #region Achievement

    /// <summary>
    /// Returns false when no list view is subscribed, and the items are not kept for later.
    /// </summary>
    public bool RefreshAchievementList(AchievementItem[] items)
    {
        if (OnRefreshAchievementList != null)
        {
            OnRefreshAchievementList(items);
            return true;
        }

        return false;
    }

    /// <summary>
    /// index is forwarded unchecked, so matching it to a position in the list is the subscriber's
    /// job.
    /// </summary>
    public bool RefreshAchievementitem(AchievementItem item, int index)
    {
        if (OnRefreshAchievementitem != null)
        {
            OnRefreshAchievementitem(item, index);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Passes a single achievement item on, with no return value.
    /// </summary>
    public void NoticeACPopup(AchievementItem item)
    {
        if (OnNoticeACPopup != null)
        {
            OnNoticeACPopup(item);
        }
    }

    /// <summary>
    /// Carries no arguments; it only signals subscribers.
    /// </summary>
    public void SetMayaRedPointTipReq()
    {
        if (OnSetMayaRedPointTipReq != null)
        {
            OnSetMayaRedPointTipReq();
        }
    }

    /// <summary>
    /// stage and remtime are forwarded raw, with no countdown kept here.
    /// </summary>
    public void RefreshOnlineTime(int stage, int remtime)
    {
        if (OnRefreshOnlineTime != null)
        {
            OnRefreshOnlineTime(stage, remtime);
        }
    }

    /// <summary>
    /// nErrorCode is not inspected, so success and failure results both reach subscribers with step
    /// and lefttime.
    /// </summary>
    public void GetOnliineRewardsRst(int nErrorCode, int step, int lefttime)
    {
        if (OnGetOnlineRewardsRst != null)
        {
            OnGetOnlineRewardsRst(nErrorCode, step, lefttime);
        }
    }
    #endregion

    /// <summary>
    /// itemNum is a ushort passed beside gainedItems and is not compared with the array's length.
    /// </summary>
    public void GainItemDispNoti(int gainReson, ushort itemNum, ItemNotiInfo[] gainedItems)
    {
        if (OnGainItemDispNoti != null)
        {
            OnGainItemDispNoti(gainReson, itemNum, gainedItems);
        }
    }

    /// <summary>
    /// Fires OnReconnnectedCallback, with no arguments.
    /// </summary>
    public void ReconnectedCallback()
    {
        if (OnReconnnectedCallback != null)
        {
            OnReconnnectedCallback();
        }
    }

    /// <summary>
    /// No progress ratio is computed here, so a count of zero reaches subscribers without any
    /// division taking place in this method.
    /// </summary>
    public void ShowMapLoadingMask(int BigMapID, bool show, int currentNumber, int count)
    {
        if (OnShowMapLoadMask != null)
        {
            OnShowMapLoadMask(BigMapID, show, currentNumber, count);
        }
    }

    /// <summary>
    /// Same shape as ShowMapLoadingMask, but it takes an index instead of a map id and fires a
    /// separate delegate.
    /// </summary>
    public void ShowTeamMatchLoadingMask(int index, bool show, int currentNumber, int count)
    {
        if (OnShowTeamMatchLoadMask != null)
        {
            OnShowTeamMatchLoadMask(index, show, currentNumber, count);
        }
    }
    /// <summary>
    /// Signals OnMapPreloadComplete, and only subscribers attached at the moment of the call hear
    /// it.
    /// </summary>
    public void mapPreloadComplete()
    {
        if (OnMapPreloadComplete != null)
        {
            OnMapPreloadComplete();
        }
    }

    /// <summary>
    /// No data is sent; it only notifies subscribers.
    /// </summary>
    public void LevelUpCallBack()
    {
        if (OnLevelUpCallBack != null)
        {
            OnLevelUpCallBack();
        }
    }

    /// <summary>
    /// des and time go to subscribers together in one call.
    /// </summary>
    public void SetDevilSquareForMainUIData(string des, int time)
    {
        if (OnDevilSquareForMainUIDataDelegate != null)
        {
            OnDevilSquareForMainUIDataDelegate(des, time);
        }
    }

    /// <summary>
    /// time is forwarded with no range check.
    /// </summary>
    public void SetDevilSquareAddChallengeTime(int time)
    {
        if (OnDevilSquareAddChallengeTime != null)
        {
            OnDevilSquareAddChallengeTime(time);
        }
    }

    /// <summary>
    /// The job type is forwarded to OnSkillNewbieUIinit.
    /// </summary>
    public void SkillNewbieUIinit(E_JOB_TYPE type)
    {
        if (OnSkillNewbieUIinit != null)
        {
            OnSkillNewbieUIinit(type);
        }
    }


	/// <summary>
	/// Carries no arguments, only a refresh signal.
	/// </summary>
	public void UpdateSkillNewbieUI()
	{
		if (OnUpdateSkillNewbieUI != null)
		{
			OnUpdateSkillNewbieUI();
		}
	}

    /// <summary>
    /// The two dictionaries are shared by reference, so changes the caller makes later are visible
    /// to subscribers that hold on to them.
    /// </summary>
    public void RefreshMineUIInfo(CurMineStatus status, int mineid, int goldcount, int expcount, int outgoldcount,
        int outexpcount, Dictionary<int, int> inbagrewar, Dictionary<int, int> outbagrewar, ulong startTime,int bufftime)
    {
        if (OnRefreshMineUIInfo != null)
        {
            OnRefreshMineUIInfo(status, mineid, goldcount, expcount, outgoldcount, outexpcount, inbagrewar, outbagrewar, startTime, bufftime);
        }
    }

    /// <summary>
    /// Carries no arguments.
    /// </summary>
    public void GetMineRankCallBack()
    {
        if (OnGetMineRankCallBack != null)
        {
            OnGetMineRankCallBack();
        }
    }

    /// <summary>
    /// Carries no arguments.
    /// </summary>
    public void RefreshMineRedTip()
    {
        if (OnRefreshMineRedTip != null)
        {
            OnRefreshMineRedTip();
        }
    }

    /// <summary>
    /// maxScore is uint while the two counts are int, and all three are forwarded as given.
    /// </summary>
    public void RefreshCastleInfe(int challengnum, int maxchallengnum,uint maxScore)
    {
        if (OnRefreshCastleInfe != null)
        {
            OnRefreshCastleInfe(challengnum, maxchallengnum,maxScore);
        }
    }
    /// <summary>
    /// The action is only passed along and never invoked here. With no subscriber attached it is
    /// silently dropped and never runs.
    /// </summary>
    public void RefreshBloodCastleStartMatch(System.Action action)
    {
        if (OnRefreshBloodCastleStartMatch != null)
        {
            OnRefreshBloodCastleStartMatch(action);
        }
    }
    /// <summary>
    /// count, playerinfo and Counttime are forwarded without checking count against the array's
    /// length.
    /// </summary>
    public void RefreshBloodyCastleMatchResult(int count, BloodyCastleMatchPlayerInfo[] playerinfo, bool isFinal, int Counttime)
    {
        if (OnRefreshBloodyCastleMatchResult != null)
        {
            OnRefreshBloodyCastleMatchResult(count,playerinfo,isFinal,Counttime);
        }
    }
    /// <summary>
    /// Fires OnRefreshBloodCastleCanceMatch, with no arguments.
    /// </summary>
    public void RefreshBloodCastleCanceMatch()
    {
        if (OnRefreshBloodCastleCanceMatch != null)
        {
            OnRefreshBloodCastleCanceMatch();
        }
    }
    /// <summary>
    /// As with the start-match action, the callback runs only if a subscriber chooses to call it.
    /// </summary>
    public void BloodLevelTimeCountDown(uint leftTime, EventDelegate.Callback cantelbtncallback)
    {
        if (OnBloodLevelTimeCountDown != null)
        {
            OnBloodLevelTimeCountDown(leftTime, cantelbtncallback);
        }
    }
    /// <summary>
    /// The pause flag is forwarded as given.
    /// </summary>
    public void BloodTimePause(bool pause)
    {
        if (OnBloodTimePause != null)
        {
            OnBloodTimePause(pause);
        }
    }
    /// <summary>
    /// AllExp and LevelMonstersExpSum are both int, so their order at call sites matters.
    /// </summary>
    public void BloodupdateAddAcquaredExp(int AllExp, int LevelMonstersExpSum)
    {
        if (OnBloodupdateAddAcquaredExp != null)
        {
            OnBloodupdateAddAcquaredExp(AllExp,LevelMonstersExpSum);
        }
    }

    /// <summary>
    /// msg and isover go to subscribers together in one call.
    /// </summary>
    public void showBloodCastleLevelstate(string msg, bool isover)
    {
        if (OnshowBloodCastleLevelstate != null)
        {
            OnshowBloodCastleLevelstate(msg,isover);
        }
    }
    /// <summary>
    /// The info object is forwarded by reference.
    /// </summary>
    public void BloodyCastleCoffinHurtN01(BloodyCastleCoffinHurtInfo info)
    {
        if (OnBloodyCastleCoffinHurtN01 != null)
        {
            OnBloodyCastleCoffinHurtN01(info);
        }
    }
    /// <summary>
    /// Eleven values, several of them parallel uint arrays, are forwarded positionally with no
    /// length checks.
    /// </summary>
    public void BloodyCastleRewardD(int[] monstercount, int exp, int gradeexp, int gradenum, int tuincount, int grades, uint[] exps, uint[] golds, uint[] items, uint[] itemNums, uint[] flipCardIndices)
    {
        if (OnBloodyCastleReward != null)
        {
            OnBloodyCastleReward(monstercount, exp, gradeexp, gradenum, tuincount, grades, exps, golds, items, itemNums, flipCardIndices);
        }
    }
    /// <summary>
    /// pos is copied into the call, since Vector3 is a struct.
    /// </summary>
    public void BloodyCastleMonsterDie(Vector3 pos)
    {
        if (OnBloodyCastleMonsterDie != null)
        {
            OnBloodyCastleMonsterDie(pos);
        }
    }
     
    /// <summary>
    /// slotID, skillID and unlockLevel are forwarded without validation.
    /// </summary>
    public void RegisterSkillLock(MainBattleUI.E_SkillSlotID slotID, int skillID, int unlockLevel)
    {
        if (OnRegisterSkillLock != null)
        {
            OnRegisterSkillLock(slotID, skillID, unlockLevel);
        }
    }

    /// <summary>
    /// The flag is forwarded as given.
    /// </summary>
    public void PopupRedTip(bool bShow)
    {
        if (OnPopupRedTip != null)
        {
            OnPopupRedTip(bShow);
        }
    }

    #region Easy Touch Events For Social Function

    /// <summary>
    /// The result and the login type are forwarded together, so subscribers can tell which login
    /// produced the data.
    /// </summary>
    public void SetOnTencetFriendsInfo(EasyTouchTencentData res, SDKManager_Tencent.LoginTpye type)
    {
        if(OnTencetFriendsInfoDelegate != null)
        {
            OnTencetFriendsInfoDelegate(res, type);
        }
    }

    /// <summary>
    /// The friend list reference is shared with subscribers.
    /// </summary>
    public void SetGameFriendsInfo(List<FriendListItem> info)
    {
        if(OnGameFriendsInfoDelegate != null)
        {
            OnGameFriendsInfoDelegate(info);
        }
    }

    /// <summary>
    /// The invite list reference is shared with subscribers.
    /// </summary>
    public void SetGameInviteReq(List<FriendInviteListItem> info)
    {
        if(OnGameInviteReqDelegate != null)
        {
            OnGameInviteReqDelegate(info);
        }
    }

    #endregion [2+]

    /// <summary>
    /// The player info, equipment array and signet list are forwarded together in one call.
    /// </summary>
    public void SetGoodFriendEquip(RemotePlayerInfo info,UIItem[] equipments, RemotePlayerArtifactSignetList signetList)
    {
        if (OnGoodFriendEquipDelegate != null)
        {
            OnGoodFriendEquipDelegate(info, equipments, signetList);
        }
    }

    /// <summary>
    /// depth is passed as given, with no ordering or range applied.
    /// </summary>
    public void SetLookforEquipUIDepth(int depth)
    {
        if (OnLookforEquipUIDepthDelegate != null)
        {
            OnLookforEquipUIDepthDelegate(depth);
        }
    }

    #region Tencent User Unitive

    /// <summary>
    /// The list is forwarded by reference.
    /// </summary>
    public void SetTencentRoleVipInfo(List<RoleVipLvData> data)
    {
        if (OnTencentRoleVipInfoDelegate != null)
        {
            OnTencentRoleVipInfoDelegate(data);
        }
    }

    #region Event[3.5]
    /// <summary>
    /// The data is forwarded to OnGameFriendRcvInfoDelegate.
    /// </summary>
    public void SetGameFriendRcvInfo(FriendRecvAPInfo data)
    {
        if(OnGameFriendRcvInfoDelegate != null)
        {
            OnGameFriendRcvInfoDelegate(data);
        }
    }
    #endregion
    #endregion [1+]

	#region 1v1
	/// <summary>
	/// leftTime is forwarded unclamped.
	/// </summary>
	public void SetOneVOneTimer(int leftTime)
	{
		if (OnSetOneVOneTimer != null)
		{
			OnSetOneVOneTimer(leftTime);
		}
	}

	/// <summary>
	/// type picks which side the header describes, and the other five values are forwarded
	/// alongside it.
	/// </summary>
	public void SetOneVOneHeadInfo(E_ONEVONE_TYPE type, E_JOB_TYPE job, int level, string name, int force, ulong roleID)
	{
		if (OnSetOneVOneHeadInfo != null)
		{
			OnSetOneVOneHeadInfo(type, job, level, name, force, roleID);
		}
	}

    /// <summary>
    /// curHp is not limited to maxHp, and a maxHp of zero is forwarded without any division
    /// happening here.
    /// </summary>
    public void RefreshOneVOneHpSlider(E_ONEVONE_TYPE type, int curHp, int maxHp)
    {
        if (OnRefreshOneVOneHpSlider != null)
        {
            OnRefreshOneVOneHpSlider(type, curHp, maxHp);
        }
    }

    /// <summary>
    /// Same pass-through as the HP slider, but for curMp and maxMp.
    /// </summary>
    public void RefreshOneVOneMpSlider(E_ONEVONE_TYPE type, int curMp, int maxMp)
    {
        if (OnRefreshOneVOneMpSlider != null)
        {
            OnRefreshOneVOneMpSlider(type, curMp, maxMp);
        }
    }

    #region Quest Pet Event

    /// <summary>
    /// curIndex is not bounds-checked against any pet list.
    /// </summary>
    public void SwitchNextPet(E_ONEVONE_TYPE type, int curIndex)
    {
        if (OnSwitchNextPet != null)
        {
            OnSwitchNextPet(type, curIndex);
        }
    }

    /// <summary>
    /// petList is shared by reference, tagged with the side given by type.
    /// </summary>
    public void InitOneVOnePet(E_ONEVONE_TYPE type, PetOneData[] petList)
    {
        if (OnInitOneVOnePet != null)
        {
            OnInitOneVOnePet(type, petList);
        }
    }

    /// <summary>
    /// type and curIndex are forwarded unchanged.
    /// </summary>
    public void PetDieOneVOne(E_ONEVONE_TYPE type, int curIndex)
    {
        if (OnPetDieOneVOne != null)
        {
            OnPetDieOneVOne(type, curIndex);
        }
    }


    #endregion

    #endregion

    /// <summary>
    /// canUseThunderTimes and the info array are forwarded without any check between them.
    /// </summary>
    public void setGoldenHallThunderInfo(uint canUseThunderTimes, GoldenHallThunderDmgInfo[] thunderDmgInfo)
    {
        if (OnsetGoldenHallThunderInfoRst != null)
        {
            OnsetGoldenHallThunderInfoRst(canUseThunderTimes, thunderDmgInfo);
        }
    }
    #region 城堡

    /// <summary>
    /// Returns whether a subscriber was attached, since the call carries no data.
    /// </summary>
    public bool RefreshCastleDate()
    {
        if (OnRefreshCastleDate != null)
        {
            OnRefreshCastleDate();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses a separate delegate from RefreshCastleDate, so the two notifications reach different
    /// subscribers.
    /// </summary>
    public bool GlobalCastleDateUpdate()
    {
        if (OnGlobalCastleDateUpdate != null)
        {
            OnGlobalCastleDateUpdate();
            return true;
        }
        return false;
    }

    #endregion

    #region 领地

    /// <summary>
    /// canPick and manorID are forwarded together.
    /// </summary>
    public void UnionManorFightCanPickAward(bool canPick, uint manorID)
    {
        if (OnUnionManorFightCanPickAward != null)
        {
            OnUnionManorFightCanPickAward(canPick,manorID);
        }
    }

	/// <summary>
	/// leftTime and the quick-enter type are forwarded unchanged.
	/// </summary>
	public void UnionManorFightCountDownTimer(uint leftTime, MainUI.E_QUICK_ENTER_TYPE type)
    {
        if (OnUnionManorFightCountDownTimer != null)
        {
            OnUnionManorFightCountDownTimer(leftTime,type);
        }
    }

    #endregion

    // 打开活动提示红点
    public void OpenActivityRedPoint(bool bShow, bool bShow2)
    {
        // Both flags are forwarded in one call, and their order matters because both are bool.
        if(OnOpenActivityRedPoint != null)
        {
            OnOpenActivityRedPoint(bShow, bShow2);
        }
    }

    // 嘉年华活动红点
    public void CarnivalRedPoint(bool bShow, CarnivalSetType type)
    {
        // The flag and the set type are forwarded together in one call.
        if(OnCarnivalRedPoint != null)
        {
            OnCarnivalRedPoint(bShow, type);
        }
    }

    /// <summary>
    /// Has the same arguments as CarnivalRedPoint but fires OnShowCarnivalBtnInMainUI, so the two
    /// reach separate subscribers.
    /// </summary>
    public void ShowCarnivalBtnInMainUI(bool bShow, CarnivalSetType type)
    {
        if(OnShowCarnivalBtnInMainUI != null)
        {
            OnShowCarnivalBtnInMainUI(bShow, type);
        }
    }

    // 是否展示快速购买按钮
    public void ShowBuyLimitBtnInMainUI(bool bShow)
    {
        // The flag is forwarded as given.
        if(OnShowBuyLimitBtnInMainUI != null)
        {
            OnShowBuyLimitBtnInMainUI(bShow);
        }
    }

    public void BuyLimitBtnOnClick()
    {
        // Relays a click as a notification, with no arguments.
        if(OnBuyLimitBtnOnClick != null)
        {
            OnBuyLimitBtnOnClick();
        }
    }

    // 控制右侧爆炸按钮的动画
    public void ActiveExFx(bool bShow)
    {
        // The flag is forwarded as given.
        if(OnActiveExFx != null)
        {
            OnActiveExFx(bShow);
        }
    }
    #region 国战

    /// <summary>
    /// Returns false when no subscriber is attached, so the caller can tell the result was not
    /// shown.
    /// </summary>
    public bool GlobalCastleshowResult(bool isGuardSucceed, string guardUnionName, uint UnionID)
    {
        if (OnGlobalCastleshowResult != null)
        {
            OnGlobalCastleshowResult(isGuardSucceed, guardUnionName, UnionID);
            return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// Uses the lowercase member onShowGoldenGuardMonsterName, and the monster reference is
    /// forwarded as is.
    /// </summary>
    public bool ShowGoldenGuardMonsterName(Monster monster)
    {
        if (onShowGoldenGuardMonsterName != null)
        {
            onShowGoldenGuardMonsterName(monster);
            return true;
        }
        return false;
    }

    #region 膜拜

    /// <summary>
    /// Returns true once subscribers have run, whichever value visible has.
    /// </summary>
    public bool ShowGoldenCastleTip(bool visible)
    {
        if (OnGoldenCastleTip != null)
        {
            OnGoldenCastleTip(visible);
            return true;
        }

        return false;
    }

    #endregion

    #region 副本
    /// <summary>
    /// Eight values are forwarded positionally, and the boss list is shared by reference.
    /// </summary>
    public void OpenDungeonUI(bool isUnionOnwer, int selfUnionID, int ownerUnionID, string ownerUnionName, bool isInFighting, List<DungeonBossData> bossList, bool isUnionBoss, int selfUnionMoney)
    {
        if (OnOpenDungeonUI != null)
        {
            OnOpenDungeonUI(isUnionOnwer, selfUnionID, ownerUnionID, ownerUnionName, isInFighting, bossList, isUnionBoss, selfUnionMoney);
        }
    }
    #endregion


    #region 装备归属
    /// <summary>
    /// The three lists and guideName are forwarded in the order given.
    /// </summary>
    public void SetRefreshEquipCastUIInfo(List<EquipCastConfigForUI> weapon, List<EquipCastConfigForUI> defense, List<EquipCastConfigForUI> ring, string guideName)
    {
        if (OnRefreshEquipCastUIInfoDelegate != null)
        {
            OnRefreshEquipCastUIInfoDelegate(weapon, defense, ring, guideName);
        }
    }
    #endregion

    #region 装备归属

    /// <summary>
    /// region and slot are forwarded unchecked.
    /// </summary>
    public void SetEquipCastSuccess(int region, int slot)
    {
        if (OnEquipCastSuccessDelegate != null)
        {
            OnEquipCastSuccessDelegate(region, slot);
        }
    }
    #endregion

    /// <summary>
    /// The value is delivered through OnEquipCastEndTimeDelegate, so only subscribers to that
    /// delegate receive it.
    /// </summary>
    public void SetSaleLotteryEndTime(uint castEndTime)
    {
        if (OnEquipCastEndTimeDelegate != null)
        {
            OnEquipCastEndTimeDelegate(castEndTime);
        }
    }
    

    #region 黄金商店

    /// <summary>
    /// The four uint values are positional and unnamed here, so callers must keep the delegate's
    /// order.
    /// </summary>
    public void SetGoldStoreBasicData(bool canbe,uint u1,uint u2,uint u3,uint u4)
    {
        if (OnSetGoldStoreBasicDataDelegate != null)
        {
            OnSetGoldStoreBasicDataDelegate(canbe,u1,u2,u3,u4);
        }
    }
    /// <summary>
    /// Eight positional uint values are forwarded in order, with none checked.
    /// </summary>
    public void SetGoldStoreLeftTimes(uint u1, uint u2, uint u3, uint u4,uint u5,uint u6,uint u7,uint u8)
    {
        if (OnSetGoldStoreLeftTimesDelegate != null)
        {
            OnSetGoldStoreLeftTimesDelegate(u1,u2,u3,u4,u5,u6,u7,u8);
        }
    }


    /// <summary>
    /// Carries no arguments.
    /// </summary>
    public void SetGoldStoreSetIndex()
    {
        if (OnGoldStoreSetIndexDelegate != null)
        {
            OnGoldStoreSetIndexDelegate();
        }
    }
    #endregion

    #region 任务

    /// <summary>
    /// The result object is forwarded as is.
    /// </summary>
    public void GetBranchTaskRst(BranchTaskInfo rst)
    {
        if (OnGetBranchTaskRst != null)
        {
            OnGetBranchTaskRst(rst);
        }
    }

    /// <summary>
    /// The int result is forwarded without being inspected.
    /// </summary>
    public void PickBranchTaskRewardRst(int rst)
    {
        if (OnPickBranchTaskRewardRst != null)
        {
            OnPickBranchTaskRewardRst(rst);
        }
    }

    /// <summary>
    /// Carries no arguments.
    /// </summary>
    public void SetRoutineTaskProgressRst()
    {
        if (OnSetRoutineTaskProgress != null)
        {
            OnSetRoutineTaskProgress();
        }
    }

    #endregion

    #region 商店
    /// <summary>
    /// percent, newPrice and crystalCost are forwarded raw, with no price computed here.
    /// </summary>
    public void RefreshBuyLimitData(UIItem[] items, int percent, int newPrice, string priceUnit, int crystalCost)
    {
        if (OnRefreshBuyLimitData != null)
        {
            OnRefreshBuyLimitData(items, percent, newPrice, priceUnit, crystalCost);
        }
    }

    #endregion
    #region 超值宝箱

    /// <summary>
    /// The two arrays are forwarded without comparing their lengths.
    /// </summary>
    public void OpenValueableBoxInfoRes(uint[] nextClickTime, ushort[] todayOpenTimes)
    {
        if (OnCGOpenValueableBoxInfoRes != null)
        {
            OnCGOpenValueableBoxInfoRes(nextClickTime, todayOpenTimes);
        }
    }

    /// <summary>
    /// The item list reference is shared with subscribers.
    /// </summary>
    public void GetValueableBoxRes(ItemInOpenValueableBoxReward[] itemlist)
    {
        if (OnGetValueableBoxRes != null)
        {
            OnGetValueableBoxRes(itemlist);
        }
    }

    /// <summary>
    /// The broadcast list reference is shared with subscribers.
    /// </summary>
    public void OpenValueableBoxBroadcast(BroadcastInOpenValueableBox[] broadcastList)
    {
        if (OnOpenValueableBoxBroadcast != null)
        {
            OnOpenValueableBoxBroadcast(broadcastList);
        }
    }

    #endregion

    #region 通天塔活动：推天柱、戒备活动

    /// <summary>
    /// The data object is forwarded unchanged.
    /// </summary>
    public void ClearingDrawSetData(ClearingDrawData data)
    {
        if (OnClearingDrawSetData != null)
        {
            OnClearingDrawSetData(data);
        }
    }
    #endregion

    #region 押镖

    /// <summary>
    /// The open flag is forwarded as given.
    /// </summary>
    public void OpenEscortDartCarUI(bool open)
    {
        if (OnOpenEscortDartCarUI != null)
        {
            OnOpenEscortDartCarUI(open);
        }
    }

    /// <summary>
    /// Ten values are forwarded positionally, and current and total counts are not compared with
    /// each other.
    /// </summary>
    public void GetSelfEscortInfoRst(uint curescortId,int currentprogress, int currentescortcount, int allescortcount, int currentcrystalcount, int allcrystalcount, int currentplundercount, int allplundercount, bool progressreward, uint progressRewardId)
    {
        if (OnGetSelfEscortInfoRst != null)
        {
            OnGetSelfEscortInfoRst(curescortId,currentprogress, currentescortcount, allescortcount, currentcrystalcount, allcrystalcount, currentplundercount, allplundercount, progressreward , progressRewardId);
        }
    }

    /// <summary>
    /// escortid is forwarded as given.
    /// </summary>
    public void SelectEscortRst(uint escortid)
    {
        if (OnSelectEscortRst != null)
        {
            OnSelectEscortRst(escortid);
        }
    }

    /// <summary>
    /// Carries no arguments.
    /// </summary>
    public void CancelSelectEscortRst()
    {
        if (OnCancelSelectEscortRst != null)
        {
            OnCancelSelectEscortRst();
        }
    }

    /// <summary>
    /// The dictionary is shared by reference.
    /// </summary>
    public void GetCanBePlunderListRst(Dictionary<ulong, CanBePlunderEscort> canBePlunderList)
    {
        if (OnGetCanBePlunderListRst != null)
        {
            OnGetCanBePlunderListRst(canBePlunderList);
        }
    }

    /// <summary>
    /// The message object is forwarded as is.
    /// </summary>
    public void GetPlunderEscortInfoRst(GCGetPlunderEscortInfoRst data)
    {
        if (OnGetPlunderEscortInfoRst != null)
        {
            OnGetPlunderEscortInfoRst(data);
        }
    }

    /// <summary>
    /// Both totals are forwarded as floats, unchanged.
    /// </summary>
    public void EscortObjChangeNtf(float goblingsTotalHurt, float carrierTotalHurt)
    {
        if (OnEscortObjChangeNtf != null)
        {
            OnEscortObjChangeNtf(goblingsTotalHurt, carrierTotalHurt);
        }
    }

    /// <summary>
    /// result is not inspected, so every outcome reaches subscribers along with exp and gold.
    /// </summary>
    public void EscortResultNtf(int result, uint exp, uint gold)
    {
        if (OnEscortResultNtf != null)
        {
            OnEscortResultNtf(result, exp, gold);
        }
    }

    /// <summary>
    /// isEscort tells subscribers which of the two actions started.
    /// </summary>
    public void StartEscortOrPlunderRst(bool isEscort)
    {
        if (OnStartEscortOrPlunderRst != null)
        {
            OnStartEscortOrPlunderRst(isEscort);
        }
    }

    /// <summary>
    /// progressId is forwarded as given.
    /// </summary>
    public void PickEscortProgressRewardRst(uint progressId)
    {
        if (OnPickEscortProgressRewardRst != null)
        {
            OnPickEscortProgressRewardRst(progressId);
        }
    }

    /// <summary>
    /// The five values are forwarded in this order.
    /// </summary>
    public void EscorPolicyshowResult(EscortResultType type , uint EscortID ,  string tagerRoleName ,E_JOB_TYPE tagerRolejob , bool  isLoot)
    {
        if (OnEscorPolicyshowResult != null)
        {
            OnEscorPolicyshowResult(type, EscortID, tagerRoleName, tagerRolejob, isLoot);
        }
    }
    #endregion

    #region 屠龙宝箱

    /// <summary>
    /// show, the box index and a copy of pos are forwarded together.
    /// </summary>
    public void showBoxRewardTip(bool show ,int EboxIndex, Vector3 pos )
    {
        if (OnshowBoxRewardTip != null)
        {
            OnshowBoxRewardTip(show,EboxIndex,pos);
        }
    }

    #endregion

    #region 手游_屠龙买血及加点 3.0

    /// <summary>
    /// The data object is forwarded by reference.
    /// </summary>
    public void MobileSupplicationinfo(SupplicationInfo data)
    {
        if (OnMobileSupplicationinfo != null)
        {
            OnMobileSupplicationinfo(data);
        }
    }

    /// <summary>
    /// Nine values are forwarded positionally, and several share the uint type, so their order must
    /// match the delegate's.
    /// </summary>
    public void MobileSupplicateResult(int attrType, uint addAttr, uint totalAttr, int extraAttrType, uint addextraAttr, uint totalextraAttr, int currgrade, uint currcount, uint currgradeprogress)
    {
        if (OnMobileSupplicateResult != null)
        {
            OnMobileSupplicateResult(attrType, addAttr, totalAttr, extraAttrType, addextraAttr, totalextraAttr, currgrade, currcount, currgradeprogress);
        }
    }
    #endregion 手游_屠龙买血及加点 3.0
    #region 金树

    /// <summary>
    /// Both flags are forwarded, and their order matters because both are bool.
    /// </summary>
    public void SetGoldTreeIsOpenDelegate(bool visible, bool tipEnable)
    {
        if (OnGoldTreeIsOpenDelegate != null)
        {
            OnGoldTreeIsOpenDelegate(visible, tipEnable);
        }
    }
    #endregion

    #region 升级按钮红点

    /// <summary>
    /// The flag is forwarded as given.
    /// </summary>
    public void showlevelUpbtnRedTip(bool show)
    {
        if(OnshowlevelUpbtnRedTip != null)
        {
            OnshowlevelUpbtnRedTip(show);
        }
    }

    #endregion

    #region 进阶按钮红点

    /// <summary>
    /// The flag is forwarded as given.
    /// </summary>
    public void showRankUpbtnRedTip(bool show)
    {
        if (OnshowRankUpbtnRedTip != null)
        {
            OnshowRankUpbtnRedTip(show);
        }
    }
    #endregion



    # region 翅膀进阶
    /// <summary>
    /// Carries no arguments.
    /// </summary>
    public void OpenArtifactMainUI()
    {
        if(OnOpenArtifactMainUI != null)
        {
            OnOpenArtifactMainUI();
        }
    }

    /// <summary>
    /// curArtifactID is forwarded as given.
    /// </summary>
    public void OpenArtifactShowUI(uint curArtifactID)
    {
        if (OnOpenArtifactShowUI != null)
        {
            OnOpenArtifactShowUI(curArtifactID);
        }
    }


    /// <summary>
    /// Carries no arguments.
    /// </summary>
    public void OpenArtifactRankUpUI()
    {
        if (OnOpenArtifactRankUpUI != null)
        {
            OnOpenArtifactRankUpUI();
        }
    }

    #endregion 翅膀进阶
    #region 翅膀精华

    /// <summary>
    /// Fires OnSignetAddExpRst, with no arguments.
    /// </summary>
    public void UISignetAddExpRst()
    {
        if (OnSignetAddExpRst != null)
        {
            OnSignetAddExpRst();
        }
    }

    /// <summary>
    /// Carries no arguments.
    /// </summary>
    public void UpdateArtifactsignetStruct()
    {
        if (OnUpdateArtifactsignetStruct != null)
        {
            OnUpdateArtifactsignetStruct();
        }
    }

    /// <summary>
    /// Fires OnUpdateCurSignetAndElementBagInfo with type and the items array.
    /// </summary>
    public void UpdateCurSignetInfo(int  type ,UIItem[] items)
    {
        if (OnUpdateCurSignetAndElementBagInfo != null)
        {
            OnUpdateCurSignetAndElementBagInfo(type , items);
        }
    }


    /// <summary>
    /// Carries no arguments.
    /// </summary>
    public void UpdateElementCells()
    {
        if (OnUpdateElementCells != null)
        {
            OnUpdateElementCells();
        }
    }



    # region 扫荡
    /// <summary>
    /// The levelMap reference is forwarded unchanged.
    /// </summary>
    public void SpeedySweepRefreshData(LevelMap levelMap)
    {
        if (OnSpeedySweepRefreshData != null)
        {
            OnSpeedySweepRefreshData(levelMap);
        }
    }
    #endregion 扫荡



    #endregion 翅膀精华

	/// <summary>
	/// Fires OnUITransOpRst with monsterindex and type, and checks neither value.
	/// </summary>
	public void SerTransOpRst(int monsterindex, ETransOpType type)
	{
		if (OnUITransOpRst != null)
		{
			OnUITransOpRst(monsterindex, type);
		}
	}

}
