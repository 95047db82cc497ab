// 请求关卡号排行榜中对应玩家详细信息
// PlayerMgr::Msg_MobileLevelRankListTargetInfoReq

public class CGMobileLevelRankListTargetInfoReq : MsgBase
{
    /// <summary>
    /// Command id for asking about one row of the level rank list;
    /// GCMobileLevelRankListTargetInfoRst uses 1788 and carries the same roleRank field next to the
    /// player's details.
    /// </summary>
    public const ushort wCmd = 1787;
    public const bool isTCP = true;

    public uint roleRank;                              // 如果是真实的话，传入請求的排名

    public MsgHead msgHead = new MsgHead();
    
    public CGMobileLevelRankListTargetInfoReq()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 24 = 20 header bytes plus 4 for the uint roleRank.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        msgHead.Write(roleRank);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        // Reads roleRank back at the position GetBytes wrote it; the result is true in every case.
        msgHead.Read(inByteArray, inLen, ref roleRank);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
    
       
}
