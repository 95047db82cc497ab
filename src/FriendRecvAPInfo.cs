using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class FriendRecvAPInfo
{
    public uint curRecvTimes;
    public uint totalRecvTimes;

    public FriendRecvAPInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(FriendRecvAPInfo));
    }
}
