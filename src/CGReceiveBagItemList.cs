/*
 * Packs a bag type int and a mark uint behind the message head, in the same order for sending and
 * parsing.
 */
using System;

/// <summary>
/// Asks for a bag's items.
/// </summary>
public class CGReceiveBagItemList : MsgBase
{
    public const ushort wCmd = MsgType.CG_MOBILE_ReceiveBagItemList;
    public const bool isTCP = true;

    public int bagType;
    public uint mark;

    public MsgHead msgHead = new MsgHead();

    public CGReceiveBagItemList()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head length + 4 + 4 = head + 8.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(bagType);
        // mark comes after bagType on the wire; reordering one side alone would make each field
        // read the other's bytes.
        msgHead.Write(mark);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref bagType);
        // Always returns true, whatever inLen is.
        msgHead.Read(inByteArray, inLen, ref mark);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
