// 众神复仇列表
// PlayerMgr::Msg_MobilePetRevengeListRst

public class GCMobilePetRevengeListRst : MsgBase
{
    /// <summary>
    /// Command id one above CGMobilePetRevengeListReq's 1793.
    /// </summary>
    public const ushort wCmd = 1794;
    public const bool isTCP = true;

    public byte pageIndex;                             // 当前页，填0
    /// <summary>
    /// Five PetRevengeInfo slots per message; a longer list needs several messages, with isLastPage
    /// telling when to stop.
    /// </summary>
    public PetRevengeInfo[] revengeList = new PetRevengeInfo[5];
                                                       // 1 -> ...
    public bool isLastPage;                            // 是否还有新的数据，false表示后面还有更多需要发送，true表示这可以是列表的最后一批

    public MsgHead msgHead = new MsgHead();
    
    public GCMobilePetRevengeListRst()
    { 
        // Creates all five entries up front so the array never holds null when written or read.
        for(int i=0; i<5; i++)
		{
			revengeList[i] = new PetRevengeInfo();			
		}
        
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // Length = 1 for pageIndex + five PetRevengeInfo sizes + 1 for isLastPage + 20 header
        // bytes; GCMobilePetRevengeNewItemNtf uses the same item size for a single entry.
        return (ushort)(1 + 5*PetRevengeInfo.GetMsgLen() + 1 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        msgHead.Write(pageIndex);
        msgHead.Write(revengeList);
        msgHead.Write(isLastPage);
        
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        // Order must match GetBytes: the page byte, then five entries, then the flag.
        msgHead.Read(inByteArray, inLen, ref pageIndex);
        msgHead.Read(inByteArray, inLen, ref revengeList);
        msgHead.Read(inByteArray, inLen, ref isLastPage);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();			     
	}
    
       
}
