using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class ItemInOpenValueableBoxReward
{
    public uint configID;
    public int itemNum;
    public uint itemID;

    public ItemInOpenValueableBoxReward()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ItemInOpenValueableBoxReward));
    }
}
