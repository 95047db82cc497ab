using System;

/// <summary>
/// Message struct carried inside messages: an item got and how many. The item id is a ushort as
/// in ItemInMsg_CSharp, so the 80 of a got-item notice fit the client's 512-byte message buffer.
/// </summary>
public class ItemNotiInfo
{
    public uint itemNum;
    public ushort itemType;

    public ItemNotiInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ItemNotiInfo));
    }
}
