/*
 * Handles the TCP message with command 1766, which carries one uint, globalEventId, after the
 * head. GCMobileGlobalEventNtf and GCMobilePickGlobalRewardRst carry a field with the same name
 * and the same uint width.
 */
using System;
public class CGMobilePickGlobalRewardReq: MsgBase
{
    public const  ushort  wCmd = 1766;
    public const bool isTCP = true;
    public CGMobilePickGlobalRewardReq()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public uint globalEventId;
    public override ushort GetMsgLen()
    {
        // 20 + 4 = 24.
        return 24;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.globalEventId);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.globalEventId);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
