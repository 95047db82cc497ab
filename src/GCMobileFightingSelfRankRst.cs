/*
 * Handles the TCP message with command 1771, whose body is one int, selfRank, after the 20-byte
 * head, for 24 bytes in total. The rank is signed, whereas roleRank in the target-info messages is
 * a uint.
 */
using System;
public class GCMobileFightingSelfRankRst: MsgBase
{
    public const  ushort  wCmd = 1771;
    public const bool isTCP = true;
    public GCMobileFightingSelfRankRst()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public int selfRank;
    public override ushort GetMsgLen()
    {
        return 24;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.selfRank);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.selfRank);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
