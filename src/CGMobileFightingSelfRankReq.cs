/*
 * Handles the TCP message with command 1770, whose body is the one byte unusedArg. Its layout is
 * the same as CGMobileFightingDefeatRateReq and CGMobileQueryGlobalEventReq: the head, then the
 * byte, 21 bytes in total, with resend going through PrepareResendSeqID.
 */
using System;
public class CGMobileFightingSelfRankReq: MsgBase
{
    public const  ushort  wCmd = 1770;
    public const bool isTCP = true;
    public CGMobileFightingSelfRankReq()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public byte unusedArg;
    public override ushort GetMsgLen()
    {
        return 21;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.unusedArg);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.unusedArg);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
