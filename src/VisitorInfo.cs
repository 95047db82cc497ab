using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class VisitorInfo
{
    [MsgStr(60)]
    public string visitorAccount = string.Empty;
    [MsgStr(20)]
    public string visitorPasswd = string.Empty;
    public bool bindFlag;

    public VisitorInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(VisitorInfo));
    }
}
