/*
 * Serializes a use of one item: the bag type, the slot as a byte, the count, and a copy of the
 * item through ItemInMsg_CSharp, all behind the message head. GetMsgLen, GetBytes and
 * FromByteArray list the fields in the same order and must keep doing so.
 */
using System;

/// <summary>
/// Uses an item from a bag.
/// </summary>
public class CGUseItemRequest : MsgBase
{
    public const ushort wCmd = MsgType.CG_MOBILE_UseItemReq;
    public const bool isTCP = true;

    public int bagType;
    /// <summary>
    /// A byte, so slots range from 0 to 255.
    /// </summary>
    public byte itemPosInBag;
    public uint usedNum;
    /// <summary>
    /// Starts as a new object, so it is non-null unless a caller replaces it.
    /// </summary>
    public ItemInMsg_CSharp toUseItem = new ItemInMsg_CSharp();

    public MsgHead msgHead = new MsgHead();

    public CGUseItemRequest()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // With I = ItemInMsg_CSharp.GetMsgLen(): head + 4 + 1 + 4 + I = head + 9 + I.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + sizeof(byte) + sizeof(uint) + ItemInMsg_CSharp.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(bagType);
        msgHead.Write(itemPosInBag);
        msgHead.Write(usedNum);
        msgHead.Write(toUseItem);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref bagType);
        msgHead.Read(inByteArray, inLen, ref itemPosInBag);
        msgHead.Read(inByteArray, inLen, ref usedNum);
        msgHead.Read(inByteArray, inLen, ref toUseItem);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
