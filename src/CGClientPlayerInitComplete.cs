/*
 * Sends a message whose only content is a single byte after the header.
 */
using System;

/// <summary>
/// Tells the server the local player is set up in the city.
/// </summary>
public class CGClientPlayerInitComplete : MsgBase
{
    public const ushort wCmd = MsgType.CG_ClientPlayerInitComplete;
    public const bool isTCP = true;

    /// <summary>
    /// The only payload field; it is written as one byte and nothing here sets it.
    /// </summary>
    public byte other;

    public MsgHead msgHead = new MsgHead();

    public CGClientPlayerInitComplete()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(byte));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(other);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref other);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
