using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class FriendListItem
{
    public bool isCanRecvAP;
    [MsgStr(26)]
    public string roleName = string.Empty;
    public ulong targetId;

    public FriendListItem()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(FriendListItem));
    }
}
