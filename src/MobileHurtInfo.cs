using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MobileHurtInfo
{
    public int infoFlag;

    public MobileHurtInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobileHurtInfo));
    }
}
