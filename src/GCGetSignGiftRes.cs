// 每日签到


public class GCGetSignGiftRes : MsgBase
{
    /// <summary>
    /// 847, one above the 846 used by CGGetSignGiftReq.
    /// </summary>
    public const ushort wCmd = 847;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public bool  alreadyReceiveBaseGift;   // 本月是否已领基础签到
    public bool  alreadyReceiveVipGift;   // 本月是否已领取特权签到
    public int  result;      // 签到是否成功 0成功 非0错误码

    public GCGetSignGiftRes() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 26 = 20 head + 1 + 1 for the two bools + 4 for the int result.
        return 26;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(alreadyReceiveBaseGift);
        msgHead.Write(alreadyReceiveVipGift);
        // The two flags go before result, and FromByteArray has to read them in exactly this
        // order.
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref alreadyReceiveBaseGift);
        msgHead.Read(inByteArray, inLen ,ref alreadyReceiveVipGift);
        msgHead.Read(inByteArray, inLen ,ref result);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
