using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class RedEnvelopeConfigBaseInfo
{
    public ushort tagID;
    public uint startTime;
    public uint endTime;
    public uint rewardEndTime;

    public RedEnvelopeConfigBaseInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RedEnvelopeConfigBaseInfo));
    }
}
