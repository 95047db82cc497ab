// 公会排行榜查询结果通知
// PlayerMgr::Msg_MobileUnionRankListRst

public class GCMobileUnionRankListRst : MsgBase
{
    /// <summary>
    /// Command id one above CGMobileUnionRankListReq's 1818.
    /// </summary>
    public const ushort wCmd = 1819;
    public const bool isTCP = true;

    public byte pageIndex;                             // 第几页
    /// <summary>
    /// Five fixed rows per page; the constructor loop and GetMsgLen both assume this count.
    /// </summary>
    public UnionRankListItem[] items = new UnionRankListItem[5];
                                                       // 排行
    public bool isEnd;                                 // 是否为最后一页

    public MsgHead msgHead = new MsgHead();
    
    public GCMobileUnionRankListRst()
    { 
        // Fills every slot so Write(items) and Read(ref items) never meet a null entry and each
        // message carries five rows.
        for(int i=0; i<5; i++)
		{
			items[i] = new UnionRankListItem();			
		}
        
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // Length = 1 for pageIndex + five UnionRankListItem sizes + 1 for isEnd + 20 header bytes.
        return (ushort)(1 + 5*UnionRankListItem.GetMsgLen() + 1 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        msgHead.Write(pageIndex);
        msgHead.Write(items);
        msgHead.Write(isEnd);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref pageIndex);
        // Rows sit between pageIndex and isEnd, as GetBytes wrote them.
        msgHead.Read(inByteArray, inLen, ref items);
        msgHead.Read(inByteArray, inLen, ref isEnd);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
	       
}
