using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class ItemInMsg_CSharp
{
    public ulong itemUID;
    public ushort itemType;
    public ushort itemLev;
    public uint itemDurableOrNum;
    public int itemFlags;
    public ushort[] itemAttach = new ushort[2];

    public ItemInMsg_CSharp()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ItemInMsg_CSharp));
    }
}
