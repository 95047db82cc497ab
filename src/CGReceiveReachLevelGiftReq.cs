/*
 * Carries one 32-bit gift ID under command 850. GetBytes stamps length 24 and writes the ID after
 * the head. FromByteArray parses the head and then reads the ID back.
 */
using System;

// 领取冲级礼包

public class CGReceiveReachLevelGiftReq : MsgBase
{
    public const ushort wCmd = 850;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public UInt32  giftID;

    public CGReceiveReachLevelGiftReq() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 20 for the head plus 4 for the UInt32.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(giftID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref giftID);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
