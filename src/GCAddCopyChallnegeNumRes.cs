//副本增加挑战次数
public class GCAddCopyChallnegeNumRes : MsgBase
{
    /// <summary>
    /// 855, one above the 854 used by CGAddCopyChallnegeNumReq.
    /// </summary>
    public const ushort wCmd = 855;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public bool  isSuccess;      /*true 成功 false 失败*/

    public GCAddCopyChallnegeNumRes() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 21: the head plus one byte for isSuccess.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(isSuccess);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // The flag is read right after the head, matching the order in which GetBytes writes it.
        msgHead.Read(inByteArray, inLen ,ref isSuccess);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
