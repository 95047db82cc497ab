// 请求自身排行
// PlayerMgr::Msg_MobileNewRankListSelfRankReq

public class CGMobileNewRankListSelfRankReq : MsgBase
{
    /// <summary>
    /// Command id for the own-rank query; GCMobileNewRankListSelfRankRst uses 3103, and this
    /// request carries no rankListType although the result does.
    /// </summary>
    public const ushort wCmd = 3102;
    public const bool isTCP = true;

    /// <summary>
    /// Single-byte payload with no meaning in this class; GetBytes sends whatever value it holds.
    /// </summary>
    public byte nouse;

    public MsgHead msgHead = new MsgHead();
    
    public CGMobileNewRankListSelfRankReq()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 21 = 20 header bytes plus 1 for nouse.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        msgHead.Write(nouse);
        
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        // Reads the byte back and returns true regardless of its value.
        msgHead.Read(inByteArray, inLen, ref nouse);
                
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();			     
	}
    
       
}
