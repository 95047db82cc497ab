/*
 * Handles the TCP message with command 1748, which repeats rankIndex and targetRoleUID from
 * CGMobileQualifyingWorshipReq and adds an int rst after them. The repeated prefix keeps the
 * request's layout of a uint then a ulong.
 */
using System;
public class GCMobileQualifyingWorshipRst: MsgBase
{
    public const  ushort  wCmd = 1748;
    public const bool isTCP = true;
    public GCMobileQualifyingWorshipRst()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public uint rankIndex;
    public ulong targetRoleUID;
    public int rst;
    public override ushort GetMsgLen()
    {
        // 20 + 4 (rankIndex) + 8 (targetRoleUID) + 4 (rst) = 36.
        return 36;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.rankIndex);
        msgHead.Write(this.targetRoleUID);
        msgHead.Write(this.rst);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.rankIndex);
        msgHead.Read(inByteArray ,inLen,ref this.targetRoleUID);
        msgHead.Read(inByteArray ,inLen,ref this.rst);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
