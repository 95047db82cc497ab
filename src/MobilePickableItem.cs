using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MobilePickableItem
{
    public ItemInMsg_CSharp resItemInfo = new ItemInMsg_CSharp();

    public MobilePickableItem()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobilePickableItem));
    }
}
