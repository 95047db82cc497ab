using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class PredictBagItem
{
    public uint id;
    public int num;
    public int slot;
    public int stack;

    public PredictBagItem()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(PredictBagItem));
    }
}
