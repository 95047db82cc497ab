/*
 * Has no fields of its own: the message is only a MsgHead with its command id. GetBytes just
 * stamps the head, and FromByteArray just parses it.
 */
using System;

/// <summary>
/// Result of a crystal gathering request.
/// </summary>
public class GCCrystalGatherOpRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_CrystalGatherOpRst;
    public const bool isTCP = true;


    public MsgHead msgHead = new MsgHead();

    public GCCrystalGatherOpRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The length equals the bare head length, since no payload follows.
        return (ushort)(MsgHead.GetMsgHeadLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Returns true unconditionally once the head is parsed.
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
