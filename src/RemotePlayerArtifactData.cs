/// <summary>
/// Another player's main artifact in RemotePlayerInfo: its id (0 for none) and rank.
/// </summary>
public class RemotePlayerArtifactData
{
    public ushort artifactID;
    public ushort artifactRank;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RemotePlayerArtifactData));
    }
}
