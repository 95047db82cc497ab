/*
 * Builds the drop message: monster ID, drop position, a bag-full flag and a fixed-length array of
 * MobilePickableItem entries. The constructor fills every slot before any Write or Read touches
 * the array, and the array always travels at its full MsgType.DROPITEMS_ARRSIZE length.
 */
using System;

/// <summary>
/// Items a monster dropped, where it died, and whether the bag is full.
/// </summary>
public class GCMobilePickableItems : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_PickableItems;
    public const bool isTCP = true;

    public uint monsterID;
    public PosInMsg_CSharp dropPos = new PosInMsg_CSharp();
    public bool isPkgFull;
    public MobilePickableItem[] pickableItems = new MobilePickableItem[MsgType.DROPITEMS_ARRSIZE];

    public MsgHead msgHead = new MsgHead();

    public GCMobilePickableItems()
    {
        // Every slot gets an instance, so no element is null when the whole array is written or
        // read.
        for (int i = 0; i < pickableItems.Length; i++)
            pickableItems[i] = new MobilePickableItem();
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The literal 1 is the byte for isPkgFull. The item part uses the constant, not
        // pickableItems.Length, so the array must keep DROPITEMS_ARRSIZE entries to match what
        // GetBytes writes.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint) + PosInMsg_CSharp.GetMsgLen() + 1 + MsgType.DROPITEMS_ARRSIZE * MobilePickableItem.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(monsterID);
        msgHead.Write(dropPos);
        msgHead.Write(isPkgFull);
        msgHead.Write(pickableItems);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref monsterID);
        msgHead.Read(inByteArray, inLen, ref dropPos);
        msgHead.Read(inByteArray, inLen, ref isPkgFull);
        msgHead.Read(inByteArray, inLen, ref pickableItems);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
