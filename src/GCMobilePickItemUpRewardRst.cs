// 拾取提交奖励的结果
// PlayerMgr::Msg_MobilePickItemUpRewardRst

public class GCMobilePickItemUpRewardRst : MsgBase
{
    /// <summary>
    /// Command id one above CGMobilePickItemUpRewardReq's 1779.
    /// </summary>
    public const ushort wCmd = 1780;
    public const bool isTCP = true;

    public uint rewardId;                              // 首级普通奖励id
    public int pickRst;                                // 0 成功，1 优先关卡未完成，2 今天已经领取该奖励

    public MsgHead msgHead = new MsgHead();
    
    public GCMobilePickItemUpRewardRst()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 28 = 20 header bytes + 4 for rewardId + 4 for pickRst.
        return 28;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        // rewardId mirrors the request and comes first; pickRst follows as a 4-byte int holding
        // one of the codes listed on its field.
        msgHead.Write(rewardId);
        msgHead.Write(pickRst);
        
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref rewardId);
        // pickRst is read as an int, and codes outside its listed values pass through unchecked.
        msgHead.Read(inByteArray, inLen, ref pickRst);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
	       
}
