using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MayaAttributeItem
{
    public E_PROPERTY eAtt = new E_PROPERTY();
    public int maxValue;
    public int value;

    public MayaAttributeItem()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MayaAttributeItem));
    }
}
