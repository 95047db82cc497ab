/*
 * Carries two uints behind the message head, the killer's id and then the dead actor's id.
 * GetBytes and FromByteArray use the same order, so swapping the order on one side only would swap
 * the two ids on the other.
 */
using System;

/// <summary>
/// An actor was killed in the copy.
/// </summary>
public class CGMobileObjectDie : MsgBase
{
    public const ushort wCmd = MsgType.CG_MOBILE_ObjectDie;
    public const bool isTCP = true;

    public uint killerID;
    public uint deadID;

    public MsgHead msgHead = new MsgHead();

    public CGMobileObjectDie()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head length + 4 + 4 = head + 8.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint) + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The killer's id must come first to match the read order in FromByteArray.
        msgHead.Write(killerID);
        msgHead.Write(deadID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref killerID);
        msgHead.Read(inByteArray, inLen, ref deadID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
