using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class RoleArtifactStruct
{
    public ushort artifactID;
    public ushort artifactRank;
    public ArtifactSignetStruct[] signetList = new ArtifactSignetStruct[10];

    public RoleArtifactStruct()
    {
        for (int i = 0; i < signetList.Length; i++)
            signetList[i] = new ArtifactSignetStruct();
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RoleArtifactStruct));
    }
}
