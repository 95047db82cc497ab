/*
 * Serialises four unsigned IDs after the head: the killer's config and instance IDs, then the
 * defender's. Killer before defender and config before instance is the same order in GetBytes and
 * FromByteArray, and that order is the only thing telling the four same-typed values apart on the
 * wire.
 */
using System;

/// <summary>
/// An actor of the level died (GamePlayEvent.OnSyncActorDie).
/// </summary>
public class GCMobileObjectDieRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_ObjectDieRst;
    public const bool isTCP = true;

    public uint killerCfgID;
    public uint killerInstID;
    public uint defenderCfgID;
    public uint defenderInstID;

    public MsgHead msgHead = new MsgHead();

    public GCMobileObjectDieRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Four 4-byte fields: head + 16 bytes.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint) + sizeof(uint) + sizeof(uint) + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(killerCfgID);
        msgHead.Write(killerInstID);
        msgHead.Write(defenderCfgID);
        msgHead.Write(defenderInstID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // All four fields are uint, so a swapped read would not fail, it would just give the wrong
        // IDs; keep this order in step with GetBytes.
        msgHead.Read(inByteArray, inLen, ref killerCfgID);
        msgHead.Read(inByteArray, inLen, ref killerInstID);
        msgHead.Read(inByteArray, inLen, ref defenderCfgID);
        msgHead.Read(inByteArray, inLen, ref defenderInstID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
