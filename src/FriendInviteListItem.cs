using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class FriendInviteListItem
{
    [MsgStr(26)]
    public string roleName = string.Empty;
    public uint targetId;

    public FriendInviteListItem()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(FriendInviteListItem));
    }
}
