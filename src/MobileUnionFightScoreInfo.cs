using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MobileUnionFightScoreInfo
{
    public uint totalScore;
    public uint unionID;
    [MsgStr(26)]
    public string unionName = string.Empty;

    public MobileUnionFightScoreInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobileUnionFightScoreInfo));
    }
}
