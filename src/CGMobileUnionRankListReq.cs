// 请求公会排行榜
// PlayerMgr::Msg_MobileUnionRankListReq

public class CGMobileUnionRankListReq : MsgBase
{
    /// <summary>
    /// Command id for a page of the union rank list; GCMobileUnionRankListRst uses 1819 and holds
    /// five UnionRankListItem rows per message.
    /// </summary>
    public const ushort wCmd = 1818;
    public const bool isTCP = true;

    public byte pageIndex;                             // 1 -> ...

    public MsgHead msgHead = new MsgHead();
    
    public CGMobileUnionRankListReq()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 21 = 20 header bytes plus 1 for pageIndex, so as a byte it caps requests at page 255.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        msgHead.Write(pageIndex);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        // Reads pageIndex back and returns true without checking that the page is 1 or higher.
        msgHead.Read(inByteArray, inLen, ref pageIndex);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
	       
}
