/// <summary>
/// A change in a copy team (GCMobileCopyTeamInfoChg): a role entered or left (infoType,
/// CopyTeamInfoType), who it is and its arena record.
/// </summary>
public class CopyTeamInfoChg
{
    public byte infoType;
    public ulong roleUID;
    [MsgStr(64)]
    public string roleOpenID = string.Empty;
    [MsgStr(26)]
    public string roleName = string.Empty;
    public ushort roleLevel;
    public uint roleJob;
    public PvpScoreInfoOfRole scoreMatchInfoOfRole = new PvpScoreInfoOfRole();

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(CopyTeamInfoChg));
    }
}
