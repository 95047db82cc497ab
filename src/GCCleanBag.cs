/*
 * Wraps a single four-byte result code for a bag sort step. GetBytes writes it after a MsgHead,
 * and FromByteArray reads it back from the same place.
 */
using System;

/// <summary>
/// Result of a bag sort packet.
/// </summary>
public class GCCleanBag : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_CleanBag;
    public const bool isTCP = true;

    public int result;

    public MsgHead msgHead = new MsgHead();

    public GCCleanBag()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // There are four bytes of payload, because only result follows the head.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref result);
        // Returns true unconditionally, and the result code is not checked here.
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
