using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class ReachFightNumInfo
{
    public uint Action_ReachFightNum_ID;
    public bool isRev;

    public ReachFightNumInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ReachFightNumInfo));
    }
}
