// 每日签到
public class GCGetSignDailySysInfoRes : MsgBase
{
    /// <summary>
    /// 845; CGGetSignDailySysInfoReq carries 844.
    /// </summary>
    public const ushort wCmd = 845;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// Allocated up front so that GetBytes works on a fresh instance.
    /// </summary>
    public SignDailySys signDailySys = new SignDailySys();

    public GCGetSignDailySysInfoRes() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The struct's own size plus 20 for the head, so the length follows any change to
        // SignDailySys.
        return (ushort)(SignDailySys.GetMsgLen() + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(signDailySys);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref signDailySys);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
