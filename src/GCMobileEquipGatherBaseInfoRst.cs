/*
 * Handles the TCP message with command 1757, which carries a DBEquipGatherInfo, a pageIndex byte
 * and an isEnd flag. Its length is not a fixed constant: it is computed from
 * DBEquipGatherInfo.GetMsgLen, so it follows that type's size. The nested object is written and
 * read first on both paths.
 */
using System;
public class GCMobileEquipGatherBaseInfoRst: MsgBase
{
    public const  ushort  wCmd = 1757;
    public const bool isTCP = true;
    public GCMobileEquipGatherBaseInfoRst()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public DBEquipGatherInfo baseInfo = new DBEquipGatherInfo();
    public byte pageIndex;
    public bool isEnd;
    public override ushort GetMsgLen()
    {
        // The struct size + pageIndex (1) + isEnd (1) + the 20-byte head; a 40-byte struct, for
        // example, would give 62.
        return (ushort)(DBEquipGatherInfo.GetMsgLen() + 1 + 1 + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.baseInfo);
        msgHead.Write(this.pageIndex);
        msgHead.Write(this.isEnd);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.baseInfo);
        msgHead.Read(inByteArray ,inLen,ref this.pageIndex);
        msgHead.Read(inByteArray ,inLen,ref this.isEnd);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
