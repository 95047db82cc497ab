using System;

/// <summary>
/// Message struct carried inside messages: one buff an object carries (its buff type, 0 for an
/// empty slot).
/// </summary>
public class BuffInfo
{
    public uint buffType;

    public BuffInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(BuffInfo));
    }
}
