// 领取冲级礼包

public class GCGetRewardToReachLevelInfo : MsgBase
{
    /// <summary>
    /// 849, one above the 848 used by CGGetRewardToReachLevelInfo.
    /// </summary>
    public const ushort wCmd = 849;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// Created here so that GetBytes has an object to serialize even before any data has been read
    /// in.
    /// </summary>
    public RewardToReachLevel info = new RewardToReachLevel();

    public GCGetRewardToReachLevelInfo() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The size of RewardToReachLevel plus the 20-byte head.
        return (ushort)(RewardToReachLevel.GetMsgLen() + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(info);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref info);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
