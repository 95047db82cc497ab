// 请求关卡号排行榜
// PlayerMgr::Msg_MobileLevelRankListReq

public class CGMobileLevelRankListReq : MsgBase
{
    /// <summary>
    /// Command id put into the header by SetHead; GCMobileLevelRankListRst uses the next id, 1786,
    /// and carries five rows per page.
    /// </summary>
    public const ushort wCmd = 1785;
    public const bool isTCP = true;

    public byte pageIndex;                             // 1 -> ...

    public MsgHead msgHead = new MsgHead();
    
    public CGMobileLevelRankListReq()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 21 = 20 header bytes plus 1 for pageIndex, so pages beyond 255 cannot be requested.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        // pageIndex starts at 1 per its field note; a 0 is not rejected here and goes out
        // unchanged.
        msgHead.Write(pageIndex);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref pageIndex);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
	       
}
