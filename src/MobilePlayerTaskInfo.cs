using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MobilePlayerTaskInfo
{
    public uint currentTaskID;
    public uint currentTaskProgress;
    public uint currentTaskStatus;
    public uint lastFinishedTaskID;

    public MobilePlayerTaskInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobilePlayerTaskInfo));
    }
}
