using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class PosInMsg_CSharp
{
    public int intX;
    public int intY;
    public int intZ;

    public PosInMsg_CSharp()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(PosInMsg_CSharp));
    }
}
