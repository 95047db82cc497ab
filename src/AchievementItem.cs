using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class AchievementItem
{
    public uint id;
    public int isEstablished;
    public int isRewarded;

    public AchievementItem()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(AchievementItem));
    }
}
