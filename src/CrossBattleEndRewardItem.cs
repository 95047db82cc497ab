using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class CrossBattleEndRewardItem
{
    public uint itemID;
    public uint itemNum;

    public CrossBattleEndRewardItem()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(CrossBattleEndRewardItem));
    }
}
