// 领取奖励
// PlayerMgr::Msg_MobileVipPickRewardReq

public class CGMobileVipPickRewardReq : MsgBase
{
    /// <summary>
    /// Command id for claiming a VIP reward; GCMobileVipPickRewardRst uses 1800 and carries the
    /// same vipLevel and isDailyReward plus a result code.
    /// </summary>
    public const ushort wCmd = 1799;
    public const bool isTCP = true;

    public byte vipLevel;                              // 领取的VIP等级
    public bool isDailyReward;                         // 是否为领取每日奖励，false表示升级奖励，true 为每日奖励

    public MsgHead msgHead = new MsgHead();
    
    public CGMobileVipPickRewardReq()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 22 = 20 header bytes plus 1 for vipLevel and 1 for isDailyReward.
        return 22;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        // vipLevel precedes isDailyReward on the wire, and reading them in another order would
        // swap the level with the flag byte.
        msgHead.Write(vipLevel);
        msgHead.Write(isDailyReward);
        
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref vipLevel);
        msgHead.Read(inByteArray, inLen, ref isDailyReward);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();			     
	}
    
       
}
