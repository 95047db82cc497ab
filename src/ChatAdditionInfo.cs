using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class ChatAdditionInfo
{
    public uint bigMapID;
    public int inviteType;
    public uint teamID;

    public ChatAdditionInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ChatAdditionInfo));
    }
}
