/// <summary>
/// The daily task board as GCGetDailyTaskListRes carries it: dice counts (extra from VIP, from
/// awards, used), the accepted task and the round's valuable boxes; the task on each square (by
/// square id, 1 to 24), the square and round the player stands on, and the level the day's
/// rewards are worked out from.
/// </summary>
public class DailyTaskList
{
    public const int ROUND_BOX_NUM = 4;

    public int addUseCountByVIP;
    public int changeUseCountByAward;
    public int alreadyUseCount;
    public DailyTaskStruct alreadyAcceptTask = new DailyTaskStruct();
    public DailyTaskRoundBox[] roundValuableBox = new DailyTaskRoundBox[ROUND_BOX_NUM];
    public uint[] taskList = new uint[DailyTaskInfo.GRIDS_PER_ROUND + 1];
    public uint curGridID;
    public int round;
    public int levelYesterday;

    public DailyTaskList()
    {
        for (int i = 0; i < roundValuableBox.Length; i++)
        {
            roundValuableBox[i] = new DailyTaskRoundBox();
        }
    }

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(DailyTaskList));
    }
}

/// <summary>
/// A valuable box of the daily task round: whether it can be taken now.
/// </summary>
public class DailyTaskRoundBox
{
    public bool canRev;
}
