/*
 * Serialises one bag page: bag type, a list number, a mark value and a fixed-length array of item
 * blocks. The constructor fills every slot first, and the array always travels at its full
 * MsgType.ARRAY_SIZE_RECEIVE_BAG_INFO size.
 */
using System;

/// <summary>
/// One page of a bag's items.
/// </summary>
public class GCReceiveBagItemList : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_ReceiveBagItemList;
    public const bool isTCP = true;

    public int bagType;
    public uint ListNumber;
    public uint mark;
    public ItemInMsg_CSharp[] itemList = new ItemInMsg_CSharp[MsgType.ARRAY_SIZE_RECEIVE_BAG_INFO];

    public MsgHead msgHead = new MsgHead();

    public GCReceiveBagItemList()
    {
        // Each slot gets an ItemInMsg_CSharp, so no element is null when the array is written or
        // read.
        for (int i = 0; i < itemList.Length; i++)
            itemList[i] = new ItemInMsg_CSharp();
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head + 4 + 4 + 4 + ARRAY_SIZE_RECEIVE_BAG_INFO × item size. The constant, not
        // itemList.Length, sets the count, so the array must keep that many entries.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + sizeof(uint) + sizeof(uint) + MsgType.ARRAY_SIZE_RECEIVE_BAG_INFO * ItemInMsg_CSharp.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(bagType);
        msgHead.Write(ListNumber);
        msgHead.Write(mark);
        msgHead.Write(itemList);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref bagType);
        msgHead.Read(inByteArray, inLen, ref ListNumber);
        msgHead.Read(inByteArray, inLen, ref mark);
        msgHead.Read(inByteArray, inLen, ref itemList);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
