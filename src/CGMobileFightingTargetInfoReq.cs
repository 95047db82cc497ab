/*
 * Handles the TCP message with command 1772, whose body is the uint roleRank. Sending sets the
 * head and then writes roleRank. Parsing reads the head from inByteArray at arrOffset and then the
 * rank, passing inLen to each read.
 */
using System;
public class CGMobileFightingTargetInfoReq: MsgBase
{
    public const  ushort  wCmd = 1772;
    public const bool isTCP = true;
    public CGMobileFightingTargetInfoReq()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public uint roleRank;
    public override ushort GetMsgLen()
    {
        // 20 head bytes plus the 4-byte roleRank gives 24.
        return 24;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.roleRank);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.roleRank);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
