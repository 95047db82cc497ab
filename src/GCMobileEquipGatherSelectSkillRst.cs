/*
 * Handles the TCP message with command 1759, which repeats setIndex and skillId from
 * CGMobileEquipGatherSelectSkillReq and adds an int rst after them. The shared prefix keeps the
 * request's layout of a byte then a uint, so only the trailing four bytes differ.
 */
using System;
public class GCMobileEquipGatherSelectSkillRst: MsgBase
{
    public const  ushort  wCmd = 1759;
    public const bool isTCP = true;
    public GCMobileEquipGatherSelectSkillRst()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public byte setIndex;
    public uint skillId;
    public int rst;
    public override ushort GetMsgLen()
    {
        // 20 + 1 (setIndex) + 4 (skillId) + 4 (rst) = 29.
        return 29;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.setIndex);
        msgHead.Write(this.skillId);
        msgHead.Write(this.rst);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.setIndex);
        msgHead.Read(inByteArray ,inLen,ref this.skillId);
        msgHead.Read(inByteArray ,inLen,ref this.rst);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
