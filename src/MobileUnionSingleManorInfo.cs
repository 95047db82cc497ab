using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MobileUnionSingleManorInfo
{
    public uint fightStateCountdownTime;
    public uint firstUnionID;
    public uint manorId;
    public int manorState;
    public uint occupyUnionID;
    public uint secondUnionID;

    public MobileUnionSingleManorInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobileUnionSingleManorInfo));
    }
}
