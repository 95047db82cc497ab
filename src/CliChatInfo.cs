using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class CliChatInfo
{
    public ChatAdditionInfo additionInfo1 = new ChatAdditionInfo();
    public ItemInMsg_CSharp itemDB1 = new ItemInMsg_CSharp();

    public CliChatInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(CliChatInfo));
    }
}
