// 领取奖励结果
// PlayerMgr::Msg_MobileVipPickRewardRst

public class GCMobileVipPickRewardRst : MsgBase
{
    /// <summary>
    /// Command id one above CGMobileVipPickRewardReq's 1799.
    /// </summary>
    public const ushort wCmd = 1800;
    public const bool isTCP = true;

    public byte vipLevel;                              // 领取的VIP等级
    public bool isDailyReward;                         // 是否为领取每日奖励，false表示升级奖励，true 为每日奖励
    public int rst;                                    // 结果 1 成功领取 2 配置错误，3 没有VIP等级，4 没有领取到期

    public MsgHead msgHead = new MsgHead();
    
    public GCMobileVipPickRewardRst()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 26 = 20 header bytes + 1 vipLevel + 1 isDailyReward + 4 rst.
        return 26;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        // The first two fields repeat the request's layout, so the result can be matched to the
        // claimed level and reward kind; rst follows as a 4-byte int.
        msgHead.Write(vipLevel);
        msgHead.Write(isDailyReward);
        msgHead.Write(rst);
        
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref vipLevel);
        msgHead.Read(inByteArray, inLen, ref isDailyReward);
        // rst is read last; its success code is 1, unlike pickRst in GCMobilePickItemUpRewardRst,
        // where 0 means success.
        msgHead.Read(inByteArray, inLen, ref rst);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();			     
	}
    
       
}
