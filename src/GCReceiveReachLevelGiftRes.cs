/*
 * Carries one signed result under command 851. GetBytes writes it after the head, and
 * FromByteArray reads it back.
 */
using System;

// 领取冲级礼包

public class GCReceiveReachLevelGiftRes : MsgBase
{
    public const ushort wCmd = 851;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public Int32  result;     /*0成功 非0失败*/

    public GCReceiveReachLevelGiftRes() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 24 = 20-byte head + 4-byte Int32 result.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref result);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
