/*
 * Handles the TCP message with command 1763, which carries a setIndex byte and five
 * ItemInMsg_CSharp entries. The constructor fills all five slots before it calls IncKeyMsgSeq, so
 * every entry is an object when it is written or read. The count of five appears in the array
 * size, the loop and GetMsgLen, and all three must change together.
 */
using System;
public class GCMobileEquipGatherEquipInfoRst: MsgBase
{
    public const  ushort  wCmd = 1763;
    public const bool isTCP = true;
    public GCMobileEquipGatherEquipInfoRst()
    {
        for(int i=0;i<5;i++)
        {
                    equipList[i] = new ItemInMsg_CSharp();
        }
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public byte setIndex;
    public ItemInMsg_CSharp[] equipList = new ItemInMsg_CSharp[5];
    public override ushort GetMsgLen()
    {
        // For an item size s the length is 1 + 5s + 20; with s = 30, for example, that is 171.
        return (ushort)(1 + (ushort)(5 * ItemInMsg_CSharp.GetMsgLen()) + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.setIndex);
        msgHead.Write(this.equipList);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.setIndex);
        msgHead.Read(inByteArray ,inLen,ref this.equipList);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
