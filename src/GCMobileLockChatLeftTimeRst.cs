/*
 * Carries one unsigned value, leftTime, after the standard message head over TCP. GetBytes stamps
 * the head with the total length and wCmd, then appends the field; FromByteArray parses the head
 * at arrOffset and reads the field back in the same order.
 */
using System;

/// <summary>
/// How long the player stays muted (GlobalEvent.SetLockChatLeftTime).
/// </summary>
public class GCMobileLockChatLeftTimeRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_LOCK_CHAT_LEFT_TIME_RST;
    public const bool isTCP = true;

    public uint leftTime;

    public MsgHead msgHead = new MsgHead();

    public GCMobileLockChatLeftTimeRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head plus 4 bytes for leftTime; this must match what GetBytes writes.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(leftTime);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref leftTime);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
