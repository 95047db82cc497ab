/*
 * Keeps the routine-task list in step with the server and the routine-task UI. getTasksinfo
 * requests task and activeness info once the player passes a level gate, and OnGetBranchTaskRst
 * caches the reply in m_TasksInfo. Change notices and reward pickups then edit that cached copy in
 * place, and ExamineRedTip recounts the remaining tasks and sets the red-dot tip. OnQuickLinksTask
 * maps a task type number to the screen where that task is done. Task types are 1-based: type t
 * reads performDatas[t - 1] and bit t - 1 of pickRewards.
 */
using System.Linq;
using UnityEngine;

public partial class GameStateCity
{
    /// <summary>
    /// Returns whatever ExamineRedTip last counted for the refresh level's task list; it is not
    /// recomputed on read.
    /// </summary>
    public int m_AllTasksNum
    {
        get
        {
            return _AllTasksNum;
        }
    }
    /// <summary>
    /// Counts tasks whose reward is not yet picked, including tasks still locked by level, as last
    /// set by ExamineRedTip.
    /// </summary>
    public int m_LoftoverTasksNum
    {
        get
        {
            return _LoftoverTasksNum;
        }
    }

    void OnEnter_RoutineTasks()
    {

        // Only sets the flag true when the parameter is positive; a missing or zero parameter
        // leaves the earlier value unchanged.
        WorldParConfig info = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.DAYTASK_ACTIVITY_OPEN);
        if (info != null)
        {
            if (info.parValue > 0)
            {
                isOpenTaskActvity = true;
            }
        }

        GlobalEvent.Instance().OnGetBranchTaskRst += new GlobalEvent.GetBranchTaskDelegate(OnGetBranchTaskRst);
        GlobalEvent.Instance().OnPickBranchTaskRewardRst += new GlobalEvent.PickBranchTaskRewardRstDelegate(OnPickBranchTaskRewardRst);
        GlobalEvent.Instance().OnBranhTaskChangeNtf += new GlobalEvent.BranhTaskChangeNtfDelegate(OnBranhTaskChangeNtf);
        GlobalEvent.Instance().OnGameInfoUpdateHandler += new GlobalEvent.GameInfoUpdateHandler(ResetGameDateUpdate);
        GUIGlobalEventHandler.Instance().OngetPickTaskReward += new GUIGlobalEventHandler.getPickTaskRewardDelegate(getPickReward);
        GUIGlobalEventHandler.Instance().OnQuickLinksTask += new GUIGlobalEventHandler.QuickLinksTaskDelegate(OnQuickLinksTask);
        GUIGlobalEventHandler.Instance().OnopenRoutineTasksUI += new GUIGlobalEventHandler.openRoutineTasksUIDelegate(openRoutineTasksUI);
        GUIGlobalEventHandler.Instance().OnExamineRoutineTaskRedTip += new GUIGlobalEventHandler.ExamineRoutineTaskRedTipDelegate(ExamineRedTip);


        // The first fetch is sent right after the handlers are attached, so the reply reaches
        // OnGetBranchTaskRst.
        getTasksinfo();

    }

    void OnExit_RoutineTasks()
    {

        GlobalEvent.Instance().OnGetBranchTaskRst -= new GlobalEvent.GetBranchTaskDelegate(OnGetBranchTaskRst);
        GlobalEvent.Instance().OnPickBranchTaskRewardRst -= new GlobalEvent.PickBranchTaskRewardRstDelegate(OnPickBranchTaskRewardRst);
        GlobalEvent.Instance().OnBranhTaskChangeNtf -= new GlobalEvent.BranhTaskChangeNtfDelegate(OnBranhTaskChangeNtf);
        GlobalEvent.Instance().OnGameInfoUpdateHandler -= new GlobalEvent.GameInfoUpdateHandler(ResetGameDateUpdate);
        GUIGlobalEventHandler.Instance().OngetPickTaskReward -= new GUIGlobalEventHandler.getPickTaskRewardDelegate(getPickReward);
        GUIGlobalEventHandler.Instance().OnQuickLinksTask -= new GUIGlobalEventHandler.QuickLinksTaskDelegate(OnQuickLinksTask);
        GUIGlobalEventHandler.Instance().OnopenRoutineTasksUI -= new GUIGlobalEventHandler.openRoutineTasksUIDelegate(openRoutineTasksUI);
        GUIGlobalEventHandler.Instance().OnExamineRoutineTaskRedTip -= new GUIGlobalEventHandler.ExamineRoutineTaskRedTipDelegate(ExamineRedTip);

    }
    void ResetGameDateUpdate()
    {
        // On a game-info update the open task UI is hidden and everything is fetched again, rather
        // than patching the cache.
        hideRoutineTasksUI();
        getTasksinfo();
        BuyLimitManager.Instance().SendMsg();

    }
    void OnBranhTaskChangeNtf(int type, ushort newvalue)
    {
        RoutineTasksConfig mTasksConfig = RoutineTasksConfigManager.Instance().getTasksConfig(type);
        if (mTasksConfig != null && m_TasksInfo != null)
        {
            // Writes the new progress into the cached copy, e.g. type 3 writes slot 2, so later
            // reads see it without a refetch.
            m_TasksInfo.performDatas[type - 1] = newvalue;
            // The tip fires only when progress equals the target exactly; later increases past the
            // target do not fire it again.
            if (mTasksConfig.m_ChallengeNum == newvalue)
            {
                GUIGlobalEvent.Instance().RoutineMissionTip(true);
                if (ComponentSingleton<RoutineTasksUI>.Ins.IsShow)
                {
                    GUIGlobalEvent.Instance().GetBranchTaskRst(m_TasksInfo);
                }
            }

        }
    }
    //快捷跳转
    void OnQuickLinksTask(int type)
    {

        // The UI is hidden and the return mark set before the switch, so a type with no case still
        // closes the task UI and leaves the mark set.
        hideRoutineTasksUI();
        GameInfo.Instance().OpenRoutineTasksUIMark = true;
        //跳转场景对应关系参照  [任务类型]达成条件表 表格
        switch (type)
        {
            case 1:
				HandleOnOpenMapLevelMenu();
				break;
				
			case 2:
				HandleOnOpenTowerMenu();
				break;
			case 3:
				HandleOnOpenQualifyingMenu();
				break;
			case 4:
				HandleOnOpenAbyssMenu();
				break;
			case 5:
				// For this case and 16 and 21 the menu is opened first, then the screen inside it
				// is chosen, which relies on the menu already being open.
				Helper.QuickOpenMenu(E_COMMON_UI.PET);
                GUIGlobalEvent.Instance().ClickPetUIBtn(PetUI.EButtonType.Soul);
				break;
			case 6:
				//工会祈福
				Helper.QuickOpenMenu(E_COMMON_UI.UNION);
                GUIGlobalEvent.Instance().ClickUnionMenu(1);
				break;
			case 7:
				//工会捐赠
				Helper.QuickOpenMenu(E_COMMON_UI.UNION);
                GUIGlobalEvent.Instance().ClickUnionMenu(2);
				break;
			case 8:
				//工会耀日
				GUIGlobalEventHandler.Instance().OpenWorldBossMenu();
				break;
			case 9:
				//幸运金手环
				GoldenHandManager.Instance.OnEnter();
				break;
			case 10:
				GUIGlobalEventHandler.Instance().OpenPVPArenaMenu();
				break;
			case 11:
				//血色城堡
				GUIGlobalEventHandler.Instance().OpenBloodCastle();
				break;
			case 12:
				//恶魔广场
				GUIGlobalEventHandler.Instance().SetDevilSquareOpen();
				break;
			case 13:
				TencentFriendManager.Instance().OnEnter();
				break;
			case 14:
				WorldMapManager.Instance().OpenCopyTeamMatchMenu(true, null);
				break;

			case 15:
				GUIHelper.OpenAndRefreshMainUI(false);
                ItemMallManager.Instance().SetStoreType(E_ItemMallType.RedCrystal, E_StoreSubType.All, 0);
				break;
            case 16:
                Helper.QuickOpenMenu(E_COMMON_UI.STRENGTH);
                ComponentSingleton<StrengthenUI>.Ins.OpenGemSynthesis();
                break;
			case 17:
				// The bag is opened after the quick mark is set to 2.
				MenuPlatform.Ins.LevelFailureQuickMark = 2;
				Helper.QuickOpenMenu(E_COMMON_UI.BAG);
				break;
			case 18:
				HandleOnAddActionPoint();
				break;
			case 19:
				GamePayManager.Instance().ShowPayUI();
				break;
			case 20:
				Helper.QuickOpenMenu(E_COMMON_UI.PET);
				break;
			case 21:
				Helper.QuickOpenMenu(E_COMMON_UI.STRENGTH);
				ComponentSingleton<StrengthenUI>.Ins.RevertLastReforgItem();
				break;
			case 22:
				Helper.QuickOpenMenu(E_COMMON_UI.ASTROLOGY);
				break;
			case 23:
				//日常任务定位章节
				WorldMapManager.Instance().dailyTaskBigID = WorldMapManager.Instance().CurBigid;
				// 由于原来地图剧情任务更变会影响整个跳转逻辑  因此增加日常任务的标志位
				WorldMapManager.Instance().isRoutineTaskMark = true;
				HandleOnOpenMapLevelMenu();
				break;
			case 24:
				Helper.QuickOpenMenu(E_COMMON_UI.STRENGTH);
				break;
			case 25:
				// The crystal land opener is only called when a handler is attached; with none,
				// this case does nothing.
				if (GlobalEvent.Instance().OpenCrystalLandUI != null)
					GlobalEvent.Instance().OpenCrystalLandUI();
				break;
			case 26:
				GUIHelper.OpenAndRefreshMainUI(false);
                ItemMallManager.Instance().SetStoreType(E_ItemMallType.Medal, E_StoreSubType.All, 0);
				break;
			case 27:
				GUIGlobalEventHandler.Instance().intoCastleUI(1);
				break;
			case 28:
                // Types 28 and 29 lead to the same screen.
                GlobalEvent.Instance().OpenEscortDartCarUI(true);
				break;
            case 29:
                GlobalEvent.Instance().OpenEscortDartCarUI(true);
                break;
        }
    }
    #region 网络
    //请求
    void getTasksinfo()
    {
        int level=MyPlayerInfo.Instance().Level;
        WorldParConfig config = WorldParConfigManager.Instance().getParConfig(178u);
        if(config!=null)
        {
            int reqLevel=(int)config.parValue;
            // Both requests go out only when the player level reaches the value of world parameter
            // 178; if that parameter is missing, nothing is sent at all.
            if(level>=reqLevel)
            {
                CGDailyTaskActivenessInfoReq taskActivenessInfoReq = new CGDailyTaskActivenessInfoReq();
                NetworkProxy.SendMsg(taskActivenessInfoReq);
                NetworkProxy.sendGetBranchTaskReq();
            }
        }
    }
    /// <summary>
    /// 请求领取奖励      tasktype :1～配表Id
    /// </summary>
    /// <param name="tasktype"></param>
    void getPickReward(int tasktype)
    {
        // Sends the 1-based task type; the cache is only updated when OnPickBranchTaskRewardRst
        // answers.
        NetworkProxy.sendOnPickBranchTaskRewardReq(tasktype);
    }

    //请求结果

    void OnGetBranchTaskRst(BranchTaskInfo info)
    {
        // The reply replaces the whole cache, and the red dot is recomputed before the UI is
        // refreshed.
        m_TasksInfo = info;
        ExamineRedTip();
        GUIGlobalEvent.Instance().GetBranchTaskRst(info);
    }
	//日常任务显示红点控制
    void ExamineRedTip()
    {
		// Before the first reply nothing is counted, so both task counts keep their earlier
		// values.
		if (m_TasksInfo == null) return;
        // The task list comes from the level stored at the last refresh, not the current player
        // level.
        RoutineTasksConfig[] mtasklist = RoutineTasksConfigManager.Instance().getTasksConfigdata((int)m_TasksInfo.lastRefreshLevel);
        _AllTasksNum = mtasklist.Length;
        int mLoftover = 0;
        bool isCanComplete = false;
        int mlv = MyPlayerInfo.Instance().Level;
        //遍历检索出是否可领取奖励
        for (int i = 0; i < mtasklist.Length; i++)
        {
			// Bit (type - 1) of pickRewards marks a claimed reward, e.g. pickRewards 5 (binary
			// 101) skips types 1 and 3 and counts type 2.
			if ((m_TasksInfo.pickRewards >> ((int)mtasklist[i].m_TaskType - 1) & 1) == 1)
				continue;
            mLoftover++;
            // Locked tasks still count as left over, but cannot light the red dot.
            if (mlv < mtasklist[i].m_OpenLevel)
            {
                continue;
            }
            // A task is claimable once progress reaches its target; any one claimable task lights
            // the dot.
            if (mtasklist[i].m_ChallengeNum <= m_TasksInfo.performDatas[(int)mtasklist[i].m_TaskType - 1])
            {
                isCanComplete = true;
            }
        }
        _LoftoverTasksNum = mLoftover;
        GUIGlobalEvent.Instance().RoutineMissionTip(isCanComplete);
    }
    //领取后移除该项
    void OnPickBranchTaskRewardRst(int type)
    {
        if (m_TasksInfo != null)
            m_TasksInfo.pickRewards = m_TasksInfo.pickRewards | (uint)(1 << type - 1);

        GUISFXHelper.PlaySFX(E_SfxType.qianchongta_lingjiang);
        GUIGlobalEvent.Instance().PickBranchTaskRewardRst(type);
        // Recount runs after the bit is set, so the picked task is no longer counted as left over
        // or claimable.
        ExamineRedTip();
        // Clamps the activity total so it never shows above its maximum.
        if (CurrentTaskActivity >= MaxTaskActivity)
        {
            CurrentTaskActivity = MaxTaskActivity;
        }
        GUIGlobalEvent.Instance().SetRoutineTaskProgressRst();
    }
    public int GetTaskActivity(int type)
    {
        RoutineTasksConfig mTasksConfig = RoutineTasksConfigManager.Instance().getTasksConfig(type);
        if (mTasksConfig != null)
        {
            // Returns the activeness configured for the type, or 0 when no config exists.
            return mTasksConfig.Activeness;
        }
        return 0;
    }
    public void hideRoutineTasksUI()
    {
        ComponentSingleton<RoutineTasksUI>.Ins.Hide(true);
    }
    public void openRoutineTasksUI()
    {
        ComponentSingleton<RoutineTasksUI>.Ins.Show();
        // Shows the cached list at once when there is one; otherwise a fetch is sent and the reply
        // fills the UI.
        if (m_TasksInfo != null)
        {
            GUIGlobalEvent.Instance().GetBranchTaskRst(m_TasksInfo);
        }
        else
        {
            getTasksinfo();
        }
    }
    #endregion
}
