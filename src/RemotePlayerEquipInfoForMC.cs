using System;

/// <summary>
/// Message struct carried inside messages: how one equipment slot of a player shown in the main
/// city looks (item type, 0 for an empty slot, and its enhance level).
/// </summary>
public class RemotePlayerEquipInfoForMC
{
    public ushort itemType;
    public ushort itemLev;

    public RemotePlayerEquipInfoForMC()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RemotePlayerEquipInfoForMC));
    }

    /// <summary>
    /// The slots as bag items, for the player info that draws the equipment.
    /// </summary>
    public static ItemInMsg_CSharp[] ToItems(RemotePlayerEquipInfoForMC[] equips)
    {
        ItemInMsg_CSharp[] items = new ItemInMsg_CSharp[equips.Length];
        for (int i = 0; i < equips.Length; i++)
        {
            items[i] = new ItemInMsg_CSharp();
            items[i].itemType = equips[i].itemType;
            items[i].itemLev = equips[i].itemLev;
        }
        return items;
    }
}
