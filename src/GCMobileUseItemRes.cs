/*
 * Carries a single signed result code after the head, written by GetBytes and read back by
 * FromByteArray.
 */
using System;

/// <summary>
/// Result of using an item from the bag (GlobalEvent.UserPropsRes).
/// </summary>
public class GCMobileUseItemRes : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_UseItemRes;
    public const bool isTCP = true;

    public int rst;

    public MsgHead msgHead = new MsgHead();

    public GCMobileUseItemRes()
    {
        // Each new instance calls IncKeyMsgSeq on its own head; PrepareForResend later asks that
        // same head for a resend sequence ID.
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head + 4 bytes for rst.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(rst);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref rst);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
