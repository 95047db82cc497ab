using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MobileUnionShopItemInfo
{
    public uint itemNum;
    public uint itemTypeID;
    public uint needContribution;

    public MobileUnionShopItemInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobileUnionShopItemInfo));
    }
}
