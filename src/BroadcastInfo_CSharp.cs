using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class BroadcastInfo_CSharp
{

    public BroadcastInfo_CSharp()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(BroadcastInfo_CSharp));
    }
}
