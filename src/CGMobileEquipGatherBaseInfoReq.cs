/*
 * Builds and parses the TCP message with command 1756. Its body is the single byte nullArg, which
 * follows a 20-byte head kept in msgHead. GetBytes stamps the head with the length and wCmd before
 * it writes the byte, and FromByteArray parses the head before it reads the byte back.
 */
using System;
public class CGMobileEquipGatherBaseInfoReq: MsgBase
{
    public const  ushort  wCmd = 1756;
    public const bool isTCP = true;
    public CGMobileEquipGatherBaseInfoReq()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public byte nullArg;
    public override ushort GetMsgLen()
    {
        // 20 head bytes plus the one-byte nullArg gives 21.
        return 21;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.nullArg);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.nullArg);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
