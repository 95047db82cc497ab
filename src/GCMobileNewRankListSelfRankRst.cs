// 新的排行榜自身排行
// PlayerMgr::Msg_MobileNewRankListSelfRankRst

public class GCMobileNewRankListSelfRankRst : MsgBase
{
    /// <summary>
    /// Command id one above CGMobileNewRankListSelfRankReq's 3102.
    /// </summary>
    public const ushort wCmd = 3103;
    public const bool isTCP = true;

    public int rankListType;                           // 排行榜的类型，和目标对象表一一对应
    public uint selfRank;                              // 玩家排名
    public uint selfRankValue;                         // 玩家排名对应的数值

    public MsgHead msgHead = new MsgHead();
    
    public GCMobileNewRankListSelfRankRst()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 32 = 20 header bytes + 4 each for rankListType, selfRank and selfRankValue.
        return 32;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        // Three 4-byte fields in fixed order; because they share a size, a mismatch in read order
        // would not be caught by length and would silently misassign values.
        msgHead.Write(rankListType);
        msgHead.Write(selfRank);
        msgHead.Write(selfRankValue);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        // Reads in GetBytes order and returns true in every case.
        msgHead.Read(inByteArray, inLen, ref rankListType);
        msgHead.Read(inByteArray, inLen, ref selfRank);
        msgHead.Read(inByteArray, inLen, ref selfRankValue);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
	       
}
