using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class ExchangeItemConfigBaseInfo
{
    public ushort activityID;
    public uint endTime;
    public uint startTime;

    public ExchangeItemConfigBaseInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ExchangeItemConfigBaseInfo));
    }
}
