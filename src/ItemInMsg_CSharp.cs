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
    // The gem (its item type, 0 for none) set in each hole, and the holes opened past the EquipHole
    // row's default ones, one bit a hole. The rows have 3 holes at most (maxHole); a fourth would not
    // leave 15 records within a message (MComm's MAX_MSG_SIZE, GCMobileCopySweepRst).
    public ushort[] itemStone = new ushort[3];
    public byte itemHoleFlags;

    public ItemInMsg_CSharp()
    {
    }

    /// <summary>A copy of the record, its arrays copied too.</summary>
    public ItemInMsg_CSharp Copy()
    {
        ItemInMsg_CSharp copy = (ItemInMsg_CSharp)MemberwiseClone();
        copy.itemAttach = (ushort[])itemAttach.Clone();
        copy.itemStone = (ushort[])itemStone.Clone();
        return copy;
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ItemInMsg_CSharp));
    }
}
