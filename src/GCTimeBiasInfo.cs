/*
 * Moves a server time and a server tick between object and bytes. Both are uint, so the body is
 * always eight bytes after the head. The write order in GetBytes must match the read order in
 * FromByteArray.
 */
using System;

/// <summary>
/// The server's time (seconds since 1970, UTC) and the server tick it was taken at.
/// </summary>
public class GCTimeBiasInfo : MsgBase
{
    public const ushort wCmd = MsgType.GC_TIME_BIAS_INFO;
    public const bool isTCP = true;

    public uint srvTime;
    public uint srvTick;

    public MsgHead msgHead = new MsgHead();

    public GCTimeBiasInfo()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint) + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // srvTime is written first and srvTick second. Swapping these two lines without swapping
        // the reads below would give each field the other's value.
        msgHead.Write(srvTime);
        msgHead.Write(srvTick);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref srvTime);
        msgHead.Read(inByteArray, inLen, ref srvTick);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
