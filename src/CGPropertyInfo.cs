/*
 * Carries two uints behind the message head, an object id and then a property index, in the same
 * order for writing and reading.
 */
using System;

/// <summary>
/// Asks for one property of an actor (debug).
/// </summary>
public class CGPropertyInfo : MsgBase
{
    public const ushort wCmd = MsgType.CG_PROPERTY_INFO;
    public const bool isTCP = true;

    public uint objID;
    public uint propIndex;

    public MsgHead msgHead = new MsgHead();

    public CGPropertyInfo()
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
        // objID must go first, because FromByteArray reads it first.
        msgHead.Write(objID);
        msgHead.Write(propIndex);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref objID);
        msgHead.Read(inByteArray, inLen, ref propIndex);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
