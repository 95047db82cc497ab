/*
 * Handles the TCP message with command 1747, which sends a uint rankIndex and then a ulong
 * targetRoleUID. GCMobileQualifyingWorshipRst (1748) carries the same two fields with an int rst
 * after them.
 */
using System;
public class CGMobileQualifyingWorshipReq: MsgBase
{
    public const  ushort  wCmd = 1747;
    public const bool isTCP = true;
    public CGMobileQualifyingWorshipReq()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public uint rankIndex;
    public ulong targetRoleUID;
    public override ushort GetMsgLen()
    {
        // 20 + 4 (rankIndex) + 8 (targetRoleUID) = 32.
        return 32;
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
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.rankIndex);
        msgHead.Read(inByteArray ,inLen,ref this.targetRoleUID);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
