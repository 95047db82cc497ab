using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class TitleInMsg
{
    public uint endUTCTime;
    public int isHave;
    public int titleID;

    public TitleInMsg()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(TitleInMsg));
    }
}
