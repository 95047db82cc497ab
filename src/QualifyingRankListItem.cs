using System;

/// <summary>
/// A row of the ranked challenge's rank list: the role, its rank, what the row shows of it and
/// the worships it has had; robotDataId names a robot's data (0 for a role).
/// </summary>
public class QualifyingRankListItem
{
    public ulong roleUID;
    public uint rank;
    [MsgStr(26)]
    public string roleName = string.Empty;
    public byte roleJob;
    public ushort roleLevel;
    public uint fightNum;
    public uint worshipTimes;
    public uint robotDataId;

    public QualifyingRankListItem()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(QualifyingRankListItem));
    }
}
