using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class CarnivalRewardStruct
{
    public CarnivalRewardItem[] rewardItems = new CarnivalRewardItem[4];
    public uint rewardValue;

    public CarnivalRewardStruct()
    {
        for (int i = 0; i < rewardItems.Length; i++)
            rewardItems[i] = new CarnivalRewardItem();
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(CarnivalRewardStruct));
    }
}
