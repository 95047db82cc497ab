/*
 * Builds or decodes the bag item removal result: an error code, a bag type, a grid number and the
 * removed item, written after a MsgHead in that fixed order. GetMsgLen sizes what SetHead stamps,
 * GetBytes fills it field by field, and FromByteArray reads the same sequence back.
 */
using System;

/// <summary>
/// Result of removing an item from a bag.
/// </summary>
public class GCBagRemoveItemRes : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_BagRemoveItem;
    public const bool isTCP = true;

    public int nErrorCode;
    public int bagType;
    public uint gridNum;
    public ItemInMsg_CSharp equipItem = new ItemInMsg_CSharp();

    public MsgHead msgHead = new MsgHead();

    public GCBagRemoveItemRes()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Three four-byte fields give 12 bytes, plus ItemInMsg_CSharp.GetMsgLen for the item.
        // Adding a field means changing this sum, GetBytes and FromByteArray together.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + sizeof(int) + sizeof(uint) + ItemInMsg_CSharp.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(nErrorCode);
        msgHead.Write(bagType);
        msgHead.Write(gridNum);
        msgHead.Write(equipItem);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref nErrorCode);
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
