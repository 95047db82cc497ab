/*
 * Sends the command code with one trailing byte, other, and reads that byte back after parsing the
 * head. The head is stamped before the payload, so GetMsgLen has to be right when GetBytes runs.
 */
using System;

/// <summary>
/// Asks for the golden hall thunder state.
/// </summary>
public class CGGoldenHallThunderInfoReq : MsgBase
{
    public const ushort wCmd = MsgType.CG_GoldenHallThunderInfoReq;
    public const bool isTCP = true;

    public byte other;

    public MsgHead msgHead = new MsgHead();

    public CGGoldenHallThunderInfoReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head length plus 1; with no other fields, this request is as small as any message here.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(byte));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // An untouched other field goes out as 0.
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
