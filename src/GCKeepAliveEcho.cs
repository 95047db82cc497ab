/*
 * Holds one four-byte keepAliveInfo value after a MsgHead. GetBytes writes it once the head is
 * stamped, and FromByteArray reads it back.
 */
using System;

/// <summary>
/// Keep-alive reply, echoing the request's tick.
/// </summary>
public class GCKeepAliveEcho : MsgBase
{
    public const ushort wCmd = MsgType.GC_ECHO_KEEPALIVE;
    public const bool isTCP = true;

    public uint keepAliveInfo;

    public MsgHead msgHead = new MsgHead();

    public GCKeepAliveEcho()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // There are four bytes of payload, just keepAliveInfo.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(keepAliveInfo);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Nothing here checks the value, and FromByteArray returns true unconditionally.
        msgHead.Read(inByteArray, inLen, ref keepAliveInfo);
        return true;
    }

    /// <summary>
    /// Delegates to the head's PrepareResendSeqID and leaves the payload untouched.
    /// </summary>
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
