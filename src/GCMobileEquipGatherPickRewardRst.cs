/*
 * Handles the TCP message with command 1776: an int rst, then the setIndex and level bytes that
 * CGMobileEquipGatherPickRewardReq sends. Here rst comes first, unlike in
 * GCMobileEquipGatherExerciseRst, so FromByteArray must keep reading it first to match GetBytes.
 */
using System;
public class GCMobileEquipGatherPickRewardRst: MsgBase
{
    public const  ushort  wCmd = 1776;
    public const bool isTCP = true;
    public GCMobileEquipGatherPickRewardRst()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public int rst;
    public byte setIndex;
    public byte level;
    public override ushort GetMsgLen()
    {
        // 20 + 4 (rst) + 1 (setIndex) + 1 (level) = 26.
        return 26;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.rst);
        msgHead.Write(this.setIndex);
        msgHead.Write(this.level);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.rst);
        msgHead.Read(inByteArray ,inLen,ref this.setIndex);
        msgHead.Read(inByteArray ,inLen,ref this.level);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
