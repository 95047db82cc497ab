/*
 * Handles the TCP message with command 1769, which returns one page of a rank list: pageIndex,
 * five FightingRankListItem entries and an isEnd flag. The constructor fills all five slots before
 * the sequence call. The page size of five appears in the array, the loop and GetMsgLen. Both
 * paths handle the byte, then the item block, then the bool.
 */
using System;
public class GCMobileFightingRankListRst: MsgBase
{
    public const  ushort  wCmd = 1769;
    public const bool isTCP = true;
    public GCMobileFightingRankListRst()
    {
        for(int i=0;i<5;i++)
        {
                    items[i] = new FightingRankListItem();
        }
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public byte pageIndex;
    public FightingRankListItem[] items = new FightingRankListItem[5];
    /// <summary>
    /// Sits after the item block, so it is written and read last.
    /// </summary>
    public bool isEnd;
    public override ushort GetMsgLen()
    {
        // 1 (pageIndex) + five items + 1 (isEnd) + 20; with a 16-byte item, for example, that is
        // 102.
        return (ushort)(1 + (ushort)(5 * FightingRankListItem.GetMsgLen()) + 1 + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.pageIndex);
        msgHead.Write(this.items);
        msgHead.Write(this.isEnd);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.pageIndex);
        msgHead.Read(inByteArray ,inLen,ref this.items);
        msgHead.Read(inByteArray ,inLen,ref this.isEnd);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
