using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class OperateActionTaskStruct
{
    public ushort activityID;
    public ushort activityTagID;
    public int activityType;
    public uint startTime;
    public uint endTime;
    public int completionA;
    public int completionB;
    public int needLev;
    public int canRevNum;
    public uint consumptionItemID;
    public int consumptionItemNum;
    public uint[] rewardItemIDs = new uint[MsgType.OPERATION_ACTION_TASK_GIFT_ARR_SIZE];
    public int[] rewardItemNums = new int[MsgType.OPERATION_ACTION_TASK_GIFT_ARR_SIZE];
    [MsgStr(64)]
    public string subContent = string.Empty;
    [MsgStr(32)]
    public string tagName = string.Empty;
    public int priority;
    [MsgStr(128)]
    public string tagPicUrl = string.Empty;

    public OperateActionTaskStruct()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(OperateActionTaskStruct));
    }
}
