// 新的排行榜查询结果通知
// PlayerMgr::Msg_MobileNewRankListRst

public class GCMobileNewRankListRst : MsgBase
{
    /// <summary>
    /// Command id one above CGMobileNewRankListReq's 3100.
    /// </summary>
    public const ushort wCmd = 3101;
    public const bool isTCP = true;

    public int rankListType;                           // 排行榜的类型，和目标对象表一一对应
    public byte pageIndex;                             // 第几页
    /// <summary>
    /// Five fixed rows per page; the constructor, GetMsgLen, and both Write and Read depend on this
    /// count.
    /// </summary>
    public NewRankListItemStruct[] items = new NewRankListItemStruct[5];
                                                       // 排行
    public bool isEnd;                                 // 是否为最后一页

    public MsgHead msgHead = new MsgHead();
    
    public GCMobileNewRankListRst()
    { 
        // Fills all five slots so no entry is null when the items array is written or read.
        for(int i=0; i<5; i++)
		{
			items[i] = new NewRankListItemStruct();			
		}
        
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // Length = 5 for rankListType (4) and pageIndex (1) + five NewRankListItemStruct sizes + 1
        // for isEnd + 20 header bytes.
        return (ushort)(5 + 5*NewRankListItemStruct.GetMsgLen() + 1 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        // rankListType and pageIndex mirror the request's fields in the same order, ahead of the
        // rows and isEnd.
        msgHead.Write(rankListType);
        msgHead.Write(pageIndex);
        msgHead.Write(items);
        msgHead.Write(isEnd);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref rankListType);
        msgHead.Read(inByteArray, inLen, ref pageIndex);
        msgHead.Read(inByteArray, inLen, ref items);
        msgHead.Read(inByteArray, inLen, ref isEnd);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
	       
}
