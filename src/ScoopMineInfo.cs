using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class ScoopMineInfo
{
    public uint[] awardItemListInBasket = new uint[3];
    public uint[] awardItemListOnFloor = new uint[3];

    public ScoopMineInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ScoopMineInfo));
    }
}
