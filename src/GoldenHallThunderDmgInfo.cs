using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class GoldenHallThunderDmgInfo
{
    public bool isCrit;
    [MsgStr(26)]
    public string resInsName = string.Empty;
    public int resInsUID;
    public uint resValue;

    public GoldenHallThunderDmgInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(GoldenHallThunderDmgInfo));
    }
}
