using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class NewRankListItemStruct
{
    public uint fighting;
    public ulong id;
    public uint id2;
    public uint level;
    [MsgStr(26)]
    public string name = string.Empty;
    public uint otherValue;
    public uint rank;
    public uint rankValue;

    public NewRankListItemStruct()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(NewRankListItemStruct));
    }
}
