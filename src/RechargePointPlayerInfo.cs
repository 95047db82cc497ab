using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class RechargePointPlayerInfo
{
    public int myPoint;

    public RechargePointPlayerInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RechargePointPlayerInfo));
    }
}
