using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class LevelRankListItem
{
    public uint FightingCapable;
    public int roleClass;
    public ulong roleId;
    public ushort roleLevel;
    [MsgStr(26)]
    public string roleName = string.Empty;
    public uint roleRank;

    public LevelRankListItem()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(LevelRankListItem));
    }
}
