//每日任务
public class CGGetDailyTaskListReq : MsgBase
{
    /// <summary>
    /// 856, next to the 857 used by GCGetDailyTaskListRes.
    /// </summary>
    public const ushort wCmd = 856;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public bool  other;      /*reserved*/

    public CGGetDailyTaskListReq() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 20 bytes of head and 1 of payload.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(other);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // Fields are read in the order GetBytes wrote them; reordering either side breaks the
        // round trip.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref other);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
