/*
 * Encodes and decodes the TCP request with command 1775, which carries two bytes, setIndex then
 * level, behind the 20-byte head. The constructor calls IncKeyMsgSeq once for each instance.
 * PrepareForResend asks msgHead for a resend sequence id before the same object goes out again.
 */
using System;
public class CGMobileEquipGatherPickRewardReq: MsgBase
{
    public const  ushort  wCmd = 1775;
    public const bool isTCP = true;
    public CGMobileEquipGatherPickRewardReq()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public byte setIndex;
    public byte level;
    public override ushort GetMsgLen()
    {
        // 20 + 1 (setIndex) + 1 (level) = 22.
        return 22;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.setIndex);
        msgHead.Write(this.level);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.setIndex);
        msgHead.Read(inByteArray ,inLen,ref this.level);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
