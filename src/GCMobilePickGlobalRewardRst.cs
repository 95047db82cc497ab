/*
 * Handles the TCP message with command 1767, which sends an int rst followed by a uint
 * globalEventId, the field CGMobilePickGlobalRewardReq (1766) carries. It is 28 bytes like
 * GCMobileGlobalEventNtf, with the int first in both, so the two bodies have the same shape and
 * differ only in wCmd.
 */
using System;
public class GCMobilePickGlobalRewardRst: MsgBase
{
    public const  ushort  wCmd = 1767;
    public const bool isTCP = true;
    public GCMobilePickGlobalRewardRst()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public int rst;
    public uint globalEventId;
    public override ushort GetMsgLen()
    {
        // 20 + 4 (rst) + 4 (globalEventId) = 28.
        return 28;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.rst);
        msgHead.Write(this.globalEventId);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.rst);
        msgHead.Read(inByteArray ,inLen,ref this.globalEventId);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
