using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class DailyTaskStruct
{
    public int curTaskStatus;
    public uint taskID;

    public DailyTaskStruct()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(DailyTaskStruct));
    }
}
