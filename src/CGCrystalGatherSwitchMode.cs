/*
 * Serializes one int, gatherMode, behind the shared message head and parses it back the same way.
 * GetBytes stamps the head with the total length and the command code before writing the value,
 * and FromByteArray parses the head before reading it, so both sides must keep the same field
 * order.
 */
using System;

/// <summary>
/// Switches the crystal land mode (ECrystalGatherMode).
/// </summary>
public class CGCrystalGatherSwitchMode : MsgBase
{
    public const ushort wCmd = MsgType.CG_CrystalGatherSwitchMode;
    public const bool isTCP = true;

    public int gatherMode;

    public MsgHead msgHead = new MsgHead();

    public CGCrystalGatherSwitchMode()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head length plus 4 bytes for the int; this must match exactly what GetBytes writes.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(gatherMode);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Always returns true; the result says nothing about whether inLen covered the whole
        // message.
        msgHead.Read(inByteArray, inLen, ref gatherMode);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
