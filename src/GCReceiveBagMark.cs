/*
 * Sends four 4-byte values after the head: the bag type, a list length, a mark and the last
 * unlocked grid. GetBytes writes and FromByteArray reads them in that order, and that order is the
 * only thing telling the three uints apart.
 */
using System;

/// <summary>
/// A bag's size, change mark and the last unlocked grid.
/// </summary>
public class GCReceiveBagMark : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_ReceiveBagMark;
    public const bool isTCP = true;

    public int bagType;
    /// <summary>
    /// Unsigned, so it holds 0 to 4294967295 and cannot carry a negative count.
    /// </summary>
    public uint listLen;
    public uint mark;
    public uint unlockEndGrid_Normal;

    public MsgHead msgHead = new MsgHead();

    public GCReceiveBagMark()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head + 4 (int) + 3 × 4 (uint) = head + 16 bytes.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + sizeof(uint) + sizeof(uint) + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(bagType);
        msgHead.Write(listLen);
        msgHead.Write(mark);
        msgHead.Write(unlockEndGrid_Normal);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref bagType);
        msgHead.Read(inByteArray, inLen, ref listLen);
        msgHead.Read(inByteArray, inLen, ref mark);
        msgHead.Read(inByteArray, inLen, ref unlockEndGrid_Normal);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
