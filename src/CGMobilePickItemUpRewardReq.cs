// 拾取道具提高奖励
// PlayerMgr::Msg_MobilePickItemUpRewardReq

public class CGMobilePickItemUpRewardReq : MsgBase
{
    /// <summary>
    /// Command id for claiming an item-upgrade reward; GCMobilePickItemUpRewardRst uses 1780 and
    /// reports pickRst for the same rewardId.
    /// </summary>
    public const ushort wCmd = 1779;
    public const bool isTCP = true;

    public uint rewardId;                              // 首级普通奖励id

    public MsgHead msgHead = new MsgHead();
    
    public CGMobilePickItemUpRewardReq()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 24 = 20 header bytes plus 4 for the uint rewardId.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        // rewardId is the payload's only field and is read back at the same offset in
        // FromByteArray.
        msgHead.Write(rewardId);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        // Returns true once the single read is done.
        msgHead.Read(inByteArray, inLen, ref rewardId);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
	       
}
