using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class RedEnvelopeStructInPlayerInfo
{
    public ushort tagID;
    public int redEnvelopeStatusType;
    public int alreadyRcvDays;

    public RedEnvelopeStructInPlayerInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RedEnvelopeStructInPlayerInfo));
    }
}
