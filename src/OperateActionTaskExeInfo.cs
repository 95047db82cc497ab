using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class OperateActionTaskExeInfo
{
    public ushort activityID;
    public int countOfFinishA;
    public int countOfFinishB;
    public int countOfRev;
    public int status;

    public OperateActionTaskExeInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(OperateActionTaskExeInfo));
    }
}
