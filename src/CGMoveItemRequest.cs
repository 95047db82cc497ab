/*
 * Serializes a move of one item: the bag type, then the source region, slot and item, then the
 * target region, slot and item, all behind the message head. Items go through ItemInMsg_CSharp,
 * whose own GetMsgLen counts twice toward the total, so the write order, the read order and the
 * length sum must change together.
 */
using System;

/// <summary>
/// Moves an item between regions and slots (picking up from the ground is a move from OUTER).
/// </summary>
public class CGMoveItemRequest : MsgBase
{
    public const ushort wCmd = MsgType.CG_MOBILE_MoveItemReq;
    public const bool isTCP = true;

    public int bagType;
    public int rgnSrc;
    /// <summary>
    /// Slots are bytes, so positions range from 0 to 255.
    /// </summary>
    public byte slotSrc;
    /// <summary>
    /// Both item fields start as new objects, so they are never null when written or read into
    /// unless a caller replaces them.
    /// </summary>
    public ItemInMsg_CSharp itemSrc = new ItemInMsg_CSharp();
    public int rgnTgt;
    public byte slotTgt;
    public ItemInMsg_CSharp itemTgt = new ItemInMsg_CSharp();

    public MsgHead msgHead = new MsgHead();

    public CGMoveItemRequest()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // With I = ItemInMsg_CSharp.GetMsgLen(): head + 4 + 4 + 1 + I + 4 + 1 + I = head + 14 +
        // 2I, cast to ushort.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + sizeof(int) + sizeof(byte) + ItemInMsg_CSharp.GetMsgLen() + sizeof(int) + sizeof(byte) + ItemInMsg_CSharp.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(bagType);
        msgHead.Write(rgnSrc);
        msgHead.Write(slotSrc);
        msgHead.Write(itemSrc);
        msgHead.Write(rgnTgt);
        msgHead.Write(slotTgt);
        msgHead.Write(itemTgt);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref bagType);
        msgHead.Read(inByteArray, inLen, ref rgnSrc);
        msgHead.Read(inByteArray, inLen, ref slotSrc);
        msgHead.Read(inByteArray, inLen, ref itemSrc);
        msgHead.Read(inByteArray, inLen, ref rgnTgt);
        msgHead.Read(inByteArray, inLen, ref slotTgt);
        msgHead.Read(inByteArray, inLen, ref itemTgt);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
