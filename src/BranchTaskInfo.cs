using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class BranchTaskInfo
{
    public int lastRefreshLevel;
    public int[] performDatas = new int[MsgType.BRANCH_TASK_MAX_TYPE];
    public uint pickRewards;

    public BranchTaskInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(BranchTaskInfo));
    }
}
