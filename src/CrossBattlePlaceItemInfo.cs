using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class CrossBattlePlaceItemInfo
{
    public uint groupType;
    public uint placeItemID;
    public PosInMsg_CSharp pos = new PosInMsg_CSharp();

    public CrossBattlePlaceItemInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(CrossBattlePlaceItemInfo));
    }
}
