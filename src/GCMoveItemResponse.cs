/*
 * Describes an item move between two bag slots: result and bag type, then the source region, slot
 * and item, then the target region, slot and item. Source and target share one shape (int, byte,
 * item block), and GetBytes and FromByteArray walk them in the identical order.
 */
using System;

/// <summary>
/// Result of an item move: 37000 is success.
/// </summary>
public class GCMoveItemResponse : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_MoveItemRes;
    public const bool isTCP = true;

    public int response;
    public int bagType;
    public int rgnSrc;
    /// <summary>
    /// One byte on the wire, so slot numbers range from 0 to 255.
    /// </summary>
    public byte slotSrc;
    public ItemInMsg_CSharp itemSrc = new ItemInMsg_CSharp();
    public int rgnTgt;
    public byte slotTgt;
    public ItemInMsg_CSharp itemTgt = new ItemInMsg_CSharp();

    public MsgHead msgHead = new MsgHead();

    public GCMoveItemResponse()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head + 4 (response) + 4 (bagType) + 4 (rgnSrc) + 1 (slotSrc) + item + 4 (rgnTgt) + 1
        // (slotTgt) + item, which is head + 18 + 2 × ItemInMsg_CSharp.GetMsgLen().
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + sizeof(int) + sizeof(int) + sizeof(byte) + ItemInMsg_CSharp.GetMsgLen() + sizeof(int) + sizeof(byte) + ItemInMsg_CSharp.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(response);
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
        msgHead.Read(inByteArray, inLen, ref response);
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
