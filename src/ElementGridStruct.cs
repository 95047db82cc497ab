using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class ElementGridStruct
{
    public ushort elementID;
    public uint elementNum;
    public ushort gridPos;

    public ElementGridStruct()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ElementGridStruct));
    }
}
