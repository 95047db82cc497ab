using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class ArtifactSignetStruct
{
    public uint signetID;
    public uint signetStarExp;
    public uint signetStarLv;
    public int signetType;
    public uint equipElementID;

    public ArtifactSignetStruct()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ArtifactSignetStruct));
    }
}
