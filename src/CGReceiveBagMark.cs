/*
 * Carries one int, bagType, behind the message head. The head is filled with GetMsgLen and wCmd
 * before the int is written, and parsed before the int is read.
 */
using System;

/// <summary>
/// Asks for a bag's change mark and size.
/// </summary>
public class CGReceiveBagMark : MsgBase
{
    public const ushort wCmd = MsgType.CG_MOBILE_ReceiveBagMark;
    public const bool isTCP = true;

    public int bagType;

    public MsgHead msgHead = new MsgHead();

    public CGReceiveBagMark()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head length plus 4 for the int.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(bagType);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Always returns true.
        msgHead.Read(inByteArray, inLen, ref bagType);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
