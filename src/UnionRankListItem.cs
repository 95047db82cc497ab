using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class UnionRankListItem
{
    public uint fightingCapable;
    public uint memberNum;
    public uint unionID;
    [MsgStr(26)]
    public string unionName = string.Empty;
    public uint unionRank;

    public UnionRankListItem()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(UnionRankListItem));
    }
}
