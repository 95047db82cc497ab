using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class DailyTaskActivenessBoxInfo
{
    public ushort boxID;
    public uint boxStatus;

    public DailyTaskActivenessBoxInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(DailyTaskActivenessBoxInfo));
    }
}
