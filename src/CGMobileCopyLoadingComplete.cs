/*
 * Sends a single isReconnect flag after the message head and parses it back from the same place.
 */
using System;

/// <summary>
/// The copy's scene is loaded.
/// </summary>
public class CGMobileCopyLoadingComplete : MsgBase
{
    public const ushort wCmd = MsgType.CG_MOBILE_CopyLoadingComplete;
    public const bool isTCP = true;

    public bool isReconnect;

    public MsgHead msgHead = new MsgHead();

    public CGMobileCopyLoadingComplete()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The literal 1 is the flag's byte, so the total is head + 1. It has to stay in step with
        // the number of bytes the head writes for a bool.
        return (ushort)(MsgHead.GetMsgHeadLen() + 1);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The flag is the only payload; a false value still takes up its byte.
        msgHead.Write(isReconnect);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref isReconnect);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
