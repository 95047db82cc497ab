using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class ActivityFightInfo
{
    public ulong resInsUID;
    [MsgStr(26)]
    public string resInsName = string.Empty;
    public uint resValue;
    public uint resPercent;

    public ActivityFightInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ActivityFightInfo));
    }
}
