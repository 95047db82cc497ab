/*
 * Sends a fixed-length array of 64-bit item uids after the head, sized by
 * MsgType.DROPITEMS_ARRSIZE like the drop message. The whole array is always written and read,
 * with no count field.
 */
using System;

/// <summary>
/// Dropped items (by item uid) that are gone after their time ran out.
/// </summary>
public class GCMobileTimeOutPickableItems : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_TimeOutPickableItems;
    public const bool isTCP = true;

    public ulong[] timeoutPickableItems = new ulong[MsgType.DROPITEMS_ARRSIZE];

    public MsgHead msgHead = new MsgHead();

    public GCMobileTimeOutPickableItems()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Uses the array's Length at 8 bytes per ulong, so DROPITEMS_ARRSIZE slots give a body of
        // DROPITEMS_ARRSIZE × 8 bytes; replacing the array with one of another size changes this
        // length.
        return (ushort)(MsgHead.GetMsgHeadLen() + timeoutPickableItems.Length * sizeof(ulong));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(timeoutPickableItems);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref timeoutPickableItems);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
