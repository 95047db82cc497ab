using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MuxMailBriefInfo
{
    public uint mailId;
    public bool isPick;
    // The sender and title are the reason's row in the mail reason table: a page of
    // MsgType.MAIL_COUNT_PER_PAGE briefs must fit the 512 bytes MComm receives.
    public uint reason;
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
