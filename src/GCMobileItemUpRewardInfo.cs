// 道具提升奖励
// PlayerMgr::Msg_MobileItemUpRewardInfo

public class GCMobileItemUpRewardInfo : MsgBase
{
    /// <summary>
    /// Command id put in the header by SetHead.
    /// </summary>
    public const ushort wCmd = 1781;
    public const bool isTCP = true;

    public uint pickFlags;                             // BIT 0: 1级奖励 BIT 1: 2级奖励 BIT 2 3级奖励 这样每天的道具提升奖励的结果可以通过掩码来得到

    public MsgHead msgHead = new MsgHead();
    
    public GCMobileItemUpRewardInfo()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 24 = 20 header bytes plus 4 for pickFlags.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        // pickFlags is sent as one 4-byte uint; for example, 5 (binary 101) marks levels 1 and 3
        // under the bit layout in its field note.
        msgHead.Write(pickFlags);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        // Reads the mask back whole; no bit is decoded here.
        msgHead.Read(inByteArray, inLen, ref pickFlags);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
	       
}
