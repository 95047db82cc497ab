using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MobileFightingRankInfo
{
    public uint dmgValue;
    public uint playerRank;
    [MsgStr(26)]
    public string roleName = string.Empty;
    public uint roleUID;

    public MobileFightingRankInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobileFightingRankInfo));
    }
}
