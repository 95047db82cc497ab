// 请求新的排行榜
// PlayerMgr::Msg_MobileNewRankListReq

public class CGMobileNewRankListReq : MsgBase
{
    /// <summary>
    /// Command id 3100 sits apart from the 17xx ids of the other rank requests; the result,
    /// GCMobileNewRankListRst, uses 3101.
    /// </summary>
    public const ushort wCmd = 3100;
    public const bool isTCP = true;

    public int rankListType;                           // 排行榜的类型，和目标对象表一一对应
    public byte pageIndex;                             // 1 -> ...

    public MsgHead msgHead = new MsgHead();
    
    public CGMobileNewRankListReq()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 25 = 20 header bytes plus 4 for rankListType and 1 for pageIndex.
        return 25;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        // rankListType goes first and pageIndex second; FromByteArray and the leading 5 in
        // GCMobileNewRankListRst's length formula both follow this int-then-byte layout.
        msgHead.Write(rankListType);
        msgHead.Write(pageIndex);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref rankListType);
        msgHead.Read(inByteArray, inLen, ref pageIndex);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
	       
}
