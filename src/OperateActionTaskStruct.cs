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
    // Three of these go in one GCGetOperationActionTaskInfoRes, which the client's 512-byte
    // messages must hold: the texts are short (160 bytes a task).
    [MsgStr(32)]
    public string subContent = string.Empty;
    [MsgStr(16)]
    public string tagName = string.Empty;
    public int priority;
    [MsgStr(24)]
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
