/*
 * Handles the TCP message with command 1762, which sends a setIndex byte followed by one
 * SingleEquipGatherData. Encoding writes the byte and then the nested data into msgHead's buffer,
 * and decoding reads them back in that order.
 */
using System;
public class GCMobileEquipGatherDataChangeNtf: MsgBase
{
    public const  ushort  wCmd = 1762;
    public const bool isTCP = true;
    public GCMobileEquipGatherDataChangeNtf()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public byte setIndex;
    public SingleEquipGatherData data = new SingleEquipGatherData();
    public override ushort GetMsgLen()
    {
        // 1 (setIndex) + the SingleEquipGatherData size + the 20-byte head.
        return (ushort)(1 + SingleEquipGatherData.GetMsgLen() + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.setIndex);
        msgHead.Write(this.data);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.setIndex);
        msgHead.Read(inByteArray ,inLen,ref this.data);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
