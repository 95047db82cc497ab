using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MuxMailBriefInfo
{
    public uint mailId;
    public bool isPick;
    public uint reason;
    [MsgStr(26)]
    public string sendName = string.Empty;
    [MsgStr(64)]
    public string title = string.Empty;
    public uint expireTime;
    public bool isRead;
    public bool hasAttach;

    public MuxMailBriefInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MuxMailBriefInfo));
    }
}
