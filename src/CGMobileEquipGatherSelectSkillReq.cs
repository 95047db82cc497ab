/*
 * Handles the TCP message with command 1758: a byte setIndex followed by a uint skillId. GetBytes
 * sets the head from GetMsgLen and wCmd first, appends the fields and returns msgHead's innerBuf.
 * FromByteArray reads the fields in the same order.
 */
using System;
public class CGMobileEquipGatherSelectSkillReq: MsgBase
{
    public const  ushort  wCmd = 1758;
    public const bool isTCP = true;
    public CGMobileEquipGatherSelectSkillReq()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public byte setIndex;
    public uint skillId;
    public override ushort GetMsgLen()
    {
        // 20 + 1 + 4 = 25, laid out as the byte and then the uint, as they are written.
        return 25;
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
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.setIndex);
        msgHead.Read(inByteArray ,inLen,ref this.skillId);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
