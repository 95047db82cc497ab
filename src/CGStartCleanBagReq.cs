/*
 * Carries one int, bagType, behind the message head. GetBytes sets the length and command first,
 * and FromByteArray reads the head before reading the int.
 */
using System;

/// <summary>
/// Starts sending a sorted bag.
/// </summary>
public class CGStartCleanBagReq : MsgBase
{
    public const ushort wCmd = MsgType.CG_MOBILE_StartCleanBagReq;
    public const bool isTCP = true;

    public int bagType;

    public MsgHead msgHead = new MsgHead();

    public CGStartCleanBagReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head length plus 4.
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
        // Always returns true, even for a short input.
        msgHead.Read(inByteArray, inLen, ref bagType);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
