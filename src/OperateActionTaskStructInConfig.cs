using System;

/// <summary>
/// Message struct carried inside messages: one operation event as the server's configuration
/// holds it.
/// </summary>
public class OperateActionTaskStructInConfig
{
    public OperateActionTaskStructInConfig()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(OperateActionTaskStructInConfig));
    }
}
