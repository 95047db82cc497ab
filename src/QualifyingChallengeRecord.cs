using System;

/// <summary>
/// A challenge of the role's, made or taken: when (seconds since the epoch), whether the role
/// challenged, the other side, whether the role won and its rank after it.
/// </summary>
public class QualifyingChallengeRecord
{
    public uint recordTime;
    public bool isChallenger;
    public ulong targetRoleUID;
    [MsgStr(26)]
    public string targetRoleName = string.Empty;
    public byte targetRoleJob;
    public bool isWin;
    public uint newRank;

    public QualifyingChallengeRecord()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(QualifyingChallengeRecord));
    }
}
