/*
 * Carries one server tick to and from bytes. The value sits right after the message head, so the
 * length is always the head plus four bytes.
 */
using System;

/// <summary>
/// The server's tick (ms), from which TimeAdjustment takes the tick bias.
/// </summary>
public class GCTimeAdjust : MsgBase
{
    public const ushort wCmd = MsgType.GC_TIME_ADJUST;
    public const bool isTCP = true;

    public uint srvTick;

    public MsgHead msgHead = new MsgHead();

    public GCTimeAdjust()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(srvTick);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // FromByteArray always reports success. It reads srvTick only after HeadFromByte has taken
        // the head from the same buffer.
        msgHead.Read(inByteArray, inLen, ref srvTick);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
