using System;

/// <summary>
/// Base of every network message (CG* requests, GC* replies, AW_/WA_ agent messages). A message
/// knows its wire length, its transport, how to write itself into its MsgHead buffer and how to
/// read itself back from a received buffer.
/// </summary>
public abstract class MsgBase
{
    public MsgBase()
    {
    }

    /// <summary>
    /// Whole length on the wire: the 20-byte head plus the body.
    /// </summary>
    public abstract ushort GetMsgLen();

    /// <summary>
    /// True for messages sent over the TCP connection, false for the UDP channel.
    /// </summary>
    public abstract bool IsTcp();

    /// <summary>
    /// Writes head and body; the first GetMsgLen() bytes of the returned buffer are the message.
    /// </summary>
    public abstract byte[] GetBytes();

    /// <summary>
    /// Reads head and body from inByteArray at arrOffset; inLen is the message length.
    /// </summary>
    public abstract bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen);

    /// <summary>
    /// Called before the same instance is sent again.
    /// </summary>
    public abstract void PrepareForResend();
}
