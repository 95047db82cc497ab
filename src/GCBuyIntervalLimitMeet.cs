/*
 * Holds one two-byte needBuyInterval value behind a MsgHead. GetBytes writes it after stamping the
 * head, and FromByteArray reads it back.
 */
using System;

/// <summary>
/// A purchase came sooner than the interval allows (GlobalEvent.BuyIntervalLimitMeet).
/// </summary>
public class GCBuyIntervalLimitMeet : MsgBase
{
    public const ushort wCmd = MsgType.GC_BUY_INTERVAL_LIMIT_MEET;
    public const bool isTCP = true;

    public ushort needBuyInterval;

    public MsgHead msgHead = new MsgHead();

    public GCBuyIntervalLimitMeet()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Only the two-byte needBuyInterval follows the head, so a value above 65535 cannot be
        // carried.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(ushort));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(needBuyInterval);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // The head is parsed before the field, mirroring GetBytes, which sets the head before
        // writing.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref needBuyInterval);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
