/*
 * Reports one 32-bit count under command 842. GetBytes writes it after the head, and FromByteArray
 * reads it back.
 */
using System;

//水晶购买步数
public class GCGetAddActionPointStatusRes : MsgBase
{
    public const ushort wCmd = 842;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public UInt32  alreadyUseNum; //  已购买次数

    public GCGetAddActionPointStatusRes() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 20 head + 4 for alreadyUseNum.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(alreadyUseNum);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref alreadyUseNum);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
