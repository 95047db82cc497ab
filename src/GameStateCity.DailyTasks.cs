using System;
using System.Collections.Generic;

/// <summary>
/// The city's daily task board (the dice board: its data from the server, the hooks of its
/// screen and the server's replies), the routine tasks' and devil square's state, and the
/// treasure dig's and golden castle's state.
/// </summary>
public partial class GameStateCity
{
    // The custom event the board's walk raises when the player arrives on a square.
    const int DAILYTASKS_EVENTID = 10086;

    // Called once, when the daily task screen has opened after the next full data reply (a jump
    // back from another screen closes that screen here).
    public Action OnGetCityDailyTasksRst = null;

    // The next full data reply opens the board.
    private bool needOpenUI = false;
    // A roll may be asked for (none pending or walking).
    private bool canDice = true;
    // Squares the last roll or move square walks.
    private int cachePoint = 0;
    // The box whose claim is pending.
    private int cacheGetAwardPosition = -1;
    private int radomAwardCount = 0;
    // The item the get-item queue shows for a dice or move award.
    private UIItem cacheGetItem = null;

    // Devil square: fights and extra buys left, best wave.
    private int m_iDevilSquareLeftTimes = 0;
    private int m_iDevilSquareExtraBuyTimes = 0;
    private int m_iDefeatWave = 0;
    // The pass item one extra devil square fight is bought with.
    const uint AddTimePassport = 12081;

    // Routine tasks.
    public bool isOpenTaskActvity = false;
    private BranchTaskInfo m_TasksInfo = null;
    private int _AllTasksNum = 0;
    private int _LoftoverTasksNum = 0;

    // Treasure dig.
    private Dictionary<int, int> m_inBagRewar = new Dictionary<int, int>();
    private CurMineStatus m_CurMineStatus = CurMineStatus.NoStatus_Mine;
    private int m_curGoldCount = 0;
    private int m_curExpCount = 0;
    private int m_creMineNum = 0;
    // Mines 1..N are read from the server's mine array, which has 8 entries.
    private int m_MaxMineNum = 7;
    private int m_bagNums = 0;
    private bool m_isExcess = false;
    private bool ScoopMineUIisOpen = false;

    // Golden castle.
    private bool isIntoGoldenCastleWar = false;
    private uint m_canUseThunderTimes = 0;
    const uint BOMB_ITEMID = 12073;
    // Fake actor ids of the local PVP rank models (LocalPvpRankUI uses the same offset).
    const int ROLE_ID_MASK = 500;

    // The devil square's level, for its sweep.
    private int devilSquareLevelId
    {
        get
        {
            LevelConfig cfg = LevelConfigManager.Instance().GetLevelConfigByLevelType(ELevelType.DevilSquare);
            return cfg != null ? cfg.ID : 0;
        }
    }

    void OnEnter_DailyTasks()
    {
        GUIGlobalEventHandler.Instance().OnOpenDailyTasksMenu += HandleOnOpenDailyTasksMenu;
        GUIGlobalEventHandler.Instance().OnCloseDailyTasksMenu += HandleOnCloseDailyTasksMenu;
        GUIGlobalEventHandler.Instance().OnBeginDice += RequstDice;
        GUIGlobalEventHandler.Instance().OnRequestCompleteTaskRN += RequestCompleteTaskRN;
        GUIGlobalEventHandler.Instance().OnRequestGetTaskGiftByDailyTask += RequestGetTaskGiftForDailyTask;
        GUIGlobalEventHandler.Instance().OnRequestGoToDoDailyTask += HandleGoToCompleteTask;
        GUIGlobalEventHandler.Instance().OnRequestAbandonTask += RequestAbandonTask;
        GUIGlobalEventHandler.Instance().OnEndDiceEndCallBack += HandleOnEndDiceEndCallBack;
        GUIGlobalEventHandler.Instance().OnGetBoxAwardDailyTask += RequestGetChest;
        GUIGlobalEventHandler.Instance().OnUseAddDiceItem += HandleOnUseAddDiceItem;
        // The board's walk ends with the player's arrival event (DAILYTASKS_EVENTID).
        GamePlayEvent.Instance().OnCustomEvent += HandleOnCustomEvent;
        RegistDailyTasks_ServerEvent();

        // The board's counts are fetched for the main screen's tip.
        if (CheckDailyTaskCanOpen())
        {
            RequestDailyTaskAllData(false);
        }
    }

    void OnExit_DailyTasks()
    {
        GUIGlobalEventHandler.Instance().OnOpenDailyTasksMenu -= HandleOnOpenDailyTasksMenu;
        GUIGlobalEventHandler.Instance().OnCloseDailyTasksMenu -= HandleOnCloseDailyTasksMenu;
        GUIGlobalEventHandler.Instance().OnBeginDice -= RequstDice;
        GUIGlobalEventHandler.Instance().OnRequestCompleteTaskRN -= RequestCompleteTaskRN;
        GUIGlobalEventHandler.Instance().OnRequestGetTaskGiftByDailyTask -= RequestGetTaskGiftForDailyTask;
        GUIGlobalEventHandler.Instance().OnRequestGoToDoDailyTask -= HandleGoToCompleteTask;
        GUIGlobalEventHandler.Instance().OnRequestAbandonTask -= RequestAbandonTask;
        GUIGlobalEventHandler.Instance().OnEndDiceEndCallBack -= HandleOnEndDiceEndCallBack;
        GUIGlobalEventHandler.Instance().OnGetBoxAwardDailyTask -= RequestGetChest;
        GUIGlobalEventHandler.Instance().OnUseAddDiceItem -= HandleOnUseAddDiceItem;
        GamePlayEvent.Instance().OnCustomEvent -= HandleOnCustomEvent;
    }

    void RegistDailyTasks_ServerEvent()
    {
        GlobalEvent.Instance().OnGetDailyTaskListRes += HandleOnGetDailyTaskListRes;
        GlobalEvent.Instance().OnDiceRes += HandleOnDiceRes;
        GlobalEvent.Instance().OnGetDailyGiftForDailyTaskRes += HandleOnGetTaskGiftRes;
        GlobalEvent.Instance().OnAbandonTaskRes += HandleOnAbandonTaskRes;
        GlobalEvent.Instance().OnCompleteTaskRNRes += HandleOnCompleteTaskRNRes;
        GlobalEvent.Instance().OnGetRandGridAwardRes += HandleOnGetRandGridAwardRes;
        GlobalEvent.Instance().OnGetValuableBoxInDailyBoxRes += HandleOnGetValuableBoxRes;
        GlobalEvent.Instance().OnAddDiceCountRes += HandleOnAddDiceCountRes;
    }

    void UnRegistDailyTasks_ServerEvent()
    {
        GlobalEvent.Instance().OnGetDailyTaskListRes -= HandleOnGetDailyTaskListRes;
        GlobalEvent.Instance().OnDiceRes -= HandleOnDiceRes;
        GlobalEvent.Instance().OnGetDailyGiftForDailyTaskRes -= HandleOnGetTaskGiftRes;
        GlobalEvent.Instance().OnAbandonTaskRes -= HandleOnAbandonTaskRes;
        GlobalEvent.Instance().OnCompleteTaskRNRes -= HandleOnCompleteTaskRNRes;
        GlobalEvent.Instance().OnGetRandGridAwardRes -= HandleOnGetRandGridAwardRes;
        GlobalEvent.Instance().OnGetValuableBoxInDailyBoxRes -= HandleOnGetValuableBoxRes;
        GlobalEvent.Instance().OnAddDiceCountRes -= HandleOnAddDiceCountRes;
    }

    /// <summary>
    /// Asks for the board's full data; with openUI the reply opens the board (the wait is covered
    /// by the animation block, which the time-out lifts).
    /// </summary>
    void RequestDailyTaskAllData(bool openUI)
    {
        needOpenUI = openUI;
        if (openUI)
        {
            MenuPlatform.Ins.ActiveAnimationBlock(true);
        }
        HandleDailyTaskRequest(new CGGetDailyTaskListReq(), MSGID.MSG_GCDailyTaskAllInfoRes);
    }

    /// <summary>
    /// The player stands on the board (DailyTasksManager): the screen opens, and a pending jump
    /// back finishes.
    /// </summary>
    public void OpenDailyTaskUI()
    {
        MenuPlatform.Ins.ActiveAnimationBlock(false);
        ComponentSingleton<MainUI>.Ins.Hide();
        HandleOpenMenu();
        if (OnGetCityDailyTasksRst != null)
        {
            Action callback = OnGetCityDailyTasksRst;
            OnGetCityDailyTasksRst = null;
            callback();
        }
    }

    void HandleOnGetDailyTaskListRes(GCGetDailyTaskListRes res)
    {
        if (res.result != (int)E_DailyTasks_ReqRstType.get_daily_task_award_success)
        {
            needOpenUI = false;
            OnGetCityDailyTasksRst = null;
            MenuPlatform.Ins.ActiveAnimationBlock(false);
            AnalysisErrorRes(res.result);
            return;
        }
        DailyTaskList list = res.dailyTaskList;
        MyDailyTaskData.maxUseCount = DailyTaskInfo.CalucateMaxUseCount(list.addUseCountByVIP);
        MyDailyTaskData.alreadyUseCount = list.alreadyUseCount;
        MyDailyTaskData.changeUseCountByAward = list.changeUseCountByAward;
        MyDailyTaskData.alreadyAcceptTask = list.alreadyAcceptTask;
        MyDailyTaskData.taskList = list.taskList;
        MyDailyTaskData.curGirdID = (int)list.curGridID;
        MyDailyTaskData.round = list.round;
        MyDailyTaskData.levelYesterday = list.levelYesterday;

        // A box that could be opened before and no longer can has been opened.
        int[] oldStates = MyDailyTaskData.roundValuableBoxStates;
        int[] states = new int[list.roundValuableBox.Length];
        for (int i = 0; i < states.Length; i++)
        {
            bool wasReached = i < oldStates.Length && oldStates[i] != DailyTaskInfo.BOX_NOT_REACHED;
            if (list.roundValuableBox[i] != null && list.roundValuableBox[i].canRev)
                states[i] = DailyTaskInfo.BOX_CAN_OPEN;
            else
                states[i] = wasReached ? DailyTaskInfo.BOX_OPENED : DailyTaskInfo.BOX_NOT_REACHED;
        }
        MyDailyTaskData.roundValuableBoxStates = states;
        RefreshDailyTasksTips();

        if (needOpenUI)
        {
            needOpenUI = false;
            HandleInitScence();
        }
        else if (ComponentSingleton<DailyTasksUI>.Ins.IsShow)
        {
            GUIGlobalEvent.Instance().SetDailyTaskRemainCount(MyDailyTaskData.GetCanUseCount(), MyDailyTaskData.maxUseCount);
            RefreshDailyTask_RewardStates(false);
        }
    }

    // The roll: the server moves the player to its new square; the screen shows the steps and,
    // once its roll has played, calls EndDiceEndCallBack to walk them.
    void HandleOnDiceRes(GCDiceRes res)
    {
        if (res.result != (int)E_DailyTasks_ReqRstType.get_daily_task_award_success)
        {
            canDice = true;
            AnalysisErrorRes(res.result);
            return;
        }
        MyDailyTaskData.alreadyUseCount++;
        int point;
        SetCurGridID(res.curGridID, out point);
        cachePoint = point;
        GUIGlobalEvent.Instance().ActiveDailyTask_BeginBtn(false);
        GUIGlobalEvent.Instance().RefreshDailyTasksStep(point.ToString());
        GUIGlobalEvent.Instance().SetDailyTaskRemainCount(MyDailyTaskData.GetCanUseCount(), MyDailyTaskData.maxUseCount);
        RefreshDailyTasksTips();
    }

    void HandleOnGetTaskGiftRes(GCGetTaskGiftForDailytaskRes res)
    {
        _HandleTaskOpRes(res.result, TaskStatusForDailyTask.AlreadyRevAward_DailyTask);
    }

    void HandleOnAbandonTaskRes(GCAbandonTaskRes res)
    {
        _HandleTaskOpRes(res.result, TaskStatusForDailyTask.Abandon_DailyTask);
    }

    void HandleOnCompleteTaskRNRes(GCCompleteTaskRNRes res)
    {
        _HandleTaskOpRes(res.result, TaskStatusForDailyTask.CompleteTask_DailyTask);
    }

    // A task operation done: the task takes its new status and the board's data is fetched again.
    void _HandleTaskOpRes(int result, TaskStatusForDailyTask newStatus)
    {
        if (result != (int)E_DailyTasks_ReqRstType.get_daily_task_award_success)
        {
            AnalysisErrorRes(result);
            return;
        }
        SetDailyTask_TaskState(newStatus);
        RequestDailyTaskAllData(false);
    }

    void HandleOnGetValuableBoxRes(GCGetValuableBoxInDailyBoxRes res)
    {
        if (res.result != (int)E_DailyTasks_ReqRstType.get_daily_task_award_success)
        {
            AnalysisErrorRes(res.result);
            return;
        }
        ComponentSingleton<GetItemUI>.Ins.IsSkipQueue = false;
        int[] states = MyDailyTaskData.roundValuableBoxStates;
        if (cacheGetAwardPosition >= 0 && cacheGetAwardPosition < states.Length)
        {
            states[cacheGetAwardPosition] = DailyTaskInfo.BOX_OPENED;
            DailyTasksManager.Instance().PlayTreasureBoxOpen();
        }
        cacheGetAwardPosition = -1;
        RefreshAwardState();
        RefreshDailyTasksTips();
    }

    void HandleOnAddDiceCountRes(GCAddDiceCountRes res)
    {
        if (res.result != (int)E_DailyTasks_ReqRstType.get_daily_task_award_success)
        {
            AnalysisErrorRes(res.result);
            return;
        }
        RequestDailyTaskAllData(false);
    }

    void SetDailyTask_TaskState(TaskStatusForDailyTask status)
    {
        MyDailyTaskData.alreadyAcceptTask.curTaskStatus = (int)status;
        RefreshDailyTasksTips();
    }

    /// <summary>
    /// Puts the player on the server's square; point is the squares walked forward to it (the
    /// board is a ring of GRIDS_PER_ROUND squares, so passing its start begins a new round).
    /// </summary>
    void SetCurGridID(uint curGridID, out int point)
    {
        int newGrid = (int)curGridID;
        point = newGrid - MyDailyTaskData.curGirdID;
        if (point < 0)
        {
            point += DailyTaskInfo.GRIDS_PER_ROUND;
            MyDailyTaskData.round++;
        }
        MyDailyTaskData.curGirdID = newGrid;
    }
}
