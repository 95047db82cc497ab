/*
 * Serializes a bag type, two position integers and a fixed-size item array, then reads them back
 * in the same order. The full array is always written, however many slots hold real items, so the
 * message length is constant. The positions sent alongside tell the receiver which stretch of the
 * bag this packet covers.
 */
using System;

/// <summary>
/// One window of a bag's sorted items (15 a packet) while the client sorts the bag.
/// </summary>
public class CGCleanBag : MsgBase
{
    public const ushort wCmd = MsgType.CG_MOBILE_CleanBag;
    public const bool isTCP = true;

    public int bagType;
    public uint gridStartPosition;
    public uint listEndPosition;
    public ItemInMsg_CSharp[] itemList = new ItemInMsg_CSharp[MsgType.ARRAY_SIZE_OF_CLEANBAGCACHE];

    public MsgHead msgHead = new MsgHead();

    public CGCleanBag()
    {
        // Every slot is filled at construction so that writing the array never meets a null
        // element, even in slots left unused.
        for (int i = 0; i < itemList.Length; i++)
            itemList[i] = new ItemInMsg_CSharp();
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The length is fixed by the array constant: with 15 slots it is the header plus 12 bytes
        // plus 15 times the item record length.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + sizeof(uint) + sizeof(uint) + MsgType.ARRAY_SIZE_OF_CLEANBAGCACHE * ItemInMsg_CSharp.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(bagType);
        msgHead.Write(gridStartPosition);
        msgHead.Write(listEndPosition);
        msgHead.Write(itemList);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref bagType);
        msgHead.Read(inByteArray, inLen, ref gridStartPosition);
        msgHead.Read(inByteArray, inLen, ref listEndPosition);
        msgHead.Read(inByteArray, inLen, ref itemList);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
