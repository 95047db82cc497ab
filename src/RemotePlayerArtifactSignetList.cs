/// <summary>
/// Another player's artifact signets as the role info replies carry them: twelve slots, each with
/// its star count and element level.
/// </summary>
public class RemotePlayerArtifactSignetList
{
    public RemotePlayerArtifactSignet[] signetList = new RemotePlayerArtifactSignet[12];

    public RemotePlayerArtifactSignetList()
    {
        for (int i = 0; i < signetList.Length; i++)
        {
            signetList[i] = new RemotePlayerArtifactSignet();
        }
    }

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RemotePlayerArtifactSignetList));
    }
}

public class RemotePlayerArtifactSignet
{
    public int star;
    public int elementLv;
}
