/// <summary>
/// One opponent the ranked challenge matched: role, rank, name, job, level and power.
/// </summary>
public class QualifyingChallengeTarget
{
    public ulong roleUID;
    public uint rank;
    [MsgStr(26)]
    public string roleName = string.Empty;
    public byte roleJob;
    public ushort roleLevel;
    public uint fightNum;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(QualifyingChallengeTarget));
    }
}
