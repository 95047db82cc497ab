/*
 * Serializes a bag-removal request as two integers followed by an embedded item record, and reads
 * it back in the same order. The embedded item's own layout sets part of this message's length.
 */
using System;

/// <summary>
/// Removes (sells or discards) an item from a bag grid.
/// </summary>
public class CGBagRemoveItemReq : MsgBase
{
    public const ushort wCmd = MsgType.CG_MOBILE_BagRemoveItem;
    public const bool isTCP = true;

    public int bagType;
    public uint gridNum;
    /// <summary>
    /// The item is allocated up front so that writing and reading always have an object to work on.
    /// </summary>
    public ItemInMsg_CSharp equipItem = new ItemInMsg_CSharp();

    public MsgHead msgHead = new MsgHead();

    public CGBagRemoveItemReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The length includes ItemInMsg_CSharp.GetMsgLen(), so any change to that record's layout
        // also changes this message's size.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + sizeof(uint) + ItemInMsg_CSharp.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(bagType);
        msgHead.Write(gridNum);
        msgHead.Write(equipItem);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref bagType);
        msgHead.Read(inByteArray, inLen, ref gridNum);
        msgHead.Read(inByteArray, inLen, ref equipItem);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
