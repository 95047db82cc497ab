// 关卡号排行榜查询结果通知
// PlayerMgr::Msg_MobileLevelRankListRst

public class GCMobileLevelRankListRst : MsgBase
{
    public const ushort wCmd = 1786;
    public const bool isTCP = true;

    public byte pageIndex;                             // 第几页
    /// <summary>
    /// Fixed at five rows; GetMsgLen and the constructor both assume this size.
    /// </summary>
    public LevelRankListItem[] items = new LevelRankListItem[5];
                                                       // 排行
    public bool isEnd;                                 // 是否为最后一页

    public MsgHead msgHead = new MsgHead();
    
    public GCMobileLevelRankListRst()
    { 
        // Fills every slot so Write(items) never meets a null entry and each page carries five
        // rows even on a short last page.
        for(int i=0; i<5; i++)
		{
			items[i] = new LevelRankListItem();			
		}
        
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // Length = 1 for pageIndex + five LevelRankListItem sizes + 1 for isEnd + 20 header bytes;
        // changing the array size without this formula breaks the header length.
        return (ushort)(1 + 5*LevelRankListItem.GetMsgLen() + 1 + 20);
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
        // Reads the five rows between pageIndex and isEnd, matching the write order.
        msgHead.Read(inByteArray, inLen, ref items);
        msgHead.Read(inByteArray, inLen, ref isEnd);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
	       
}
