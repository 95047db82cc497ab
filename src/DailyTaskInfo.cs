/// <summary>
/// The daily task board as the server last sent it: the task on each square (taskList), where
/// the player stands (round, curGirdID), the dice used and won, the task accepted on the current
/// square, and the state of each round's treasure box.
/// </summary>
public class DailyTaskInfo
{
    /// <summary>
    /// The treasure box on the board: Close while the next box is not reached yet, Open while a
    /// reached box waits to be opened, Disable when every box is taken.
    /// </summary>
    public enum E_BoxModleState
    {
        Open,
        Close,
        Disable,
    }

    /// <summary>
    /// roundValuableBoxStates values.
    /// </summary>
    public const int BOX_NOT_REACHED = 0;
    public const int BOX_CAN_OPEN = 1;
    public const int BOX_OPENED = 2;

    /// <summary>
    /// Free rolls a day before VIP adds any.
    /// </summary>
    public const int FREE_DICE_COUNT = 5;

    /// <summary>
    /// Squares of one round of the board.
    /// </summary>
    public const int GRIDS_PER_ROUND = 24;

    public uint[] taskList;
    public int round;
    public int curGirdID;
    public int levelYesterday;
    public int maxUseCount = FREE_DICE_COUNT;
    public int alreadyUseCount;
    public int changeUseCountByAward;
    public int maxRewardGridCount;
    public int[] roundValuableBoxStates = new int[0];
    public DailyTaskStruct alreadyAcceptTask = new DailyTaskStruct();

    public static DailyTaskInfo Instance()
    {
        return TSingleton<DailyTaskInfo>.Instance();
    }

    public static int CalucateMaxUseCount(int addUseCountByVIP)
    {
        return FREE_DICE_COUNT + addUseCountByVIP;
    }

    public static int CalculateCanUseCount(int maxUseCount, int changeUseCountByAward, int alreadyUseCount)
    {
        int canUse = maxUseCount + changeUseCountByAward - alreadyUseCount;
        return canUse > 0 ? canUse : 0;
    }

    public int GetCanUseCount()
    {
        return CalculateCanUseCount(maxUseCount, changeUseCountByAward, alreadyUseCount);
    }

    /// <summary>
    /// Squares passed since the board began, which the reward progress counts.
    /// </summary>
    public int GetCurRewardCount()
    {
        return GUIHelper.CalcuteRewardCount(round, curGirdID);
    }

    /// <summary>
    /// Whether the board still has something to do: a roll left, or the accepted task still open.
    /// </summary>
    public bool CheckHasDiceCountAndComplete(int leftDice, DailyTaskStruct acceptedTask)
    {
        if (leftDice > 0)
            return true;
        return null != acceptedTask && 0 != acceptedTask.taskID
            && acceptedTask.curTaskStatus == (int)TaskStatusForDailyTask.No_Status_DailyTask;
    }

    public DailyTaskStruct GetCurTask_ServerRef()
    {
        return alreadyAcceptTask;
    }

    public TaskConfigForDailyTaskConfig GetCurTaskCfg()
    {
        if (null == alreadyAcceptTask || 0 == alreadyAcceptTask.taskID)
            return null;
        return DailyTasksConfigManager.Instance().GetTaskConfigForDailyTaskConfig((int)alreadyAcceptTask.taskID);
    }

    public E_BoxModleState CheckBoxModleState()
    {
        if (GetFirstOpenBoxPos() > -1)
            return E_BoxModleState.Open;
        if (GetNextCloseBoxPos() > -1)
            return E_BoxModleState.Close;
        return E_BoxModleState.Disable;
    }

    /// <summary>
    /// The first box that can be opened, -1 if none.
    /// </summary>
    public int GetFirstOpenBoxPos()
    {
        return System.Array.IndexOf(roundValuableBoxStates, BOX_CAN_OPEN);
    }

    /// <summary>
    /// The next box not reached yet, -1 if none.
    /// </summary>
    public int GetNextCloseBoxPos()
    {
        return System.Array.IndexOf(roundValuableBoxStates, BOX_NOT_REACHED);
    }
}
