// 众神复仇挑战完了
// PlayerMgr::Msg_MobilePetRevengeReq

public class CGMobilePetRevengeReq : MsgBase
{
    /// <summary>
    /// Command id reporting a finished revenge fight; GCMobilePetRevengeRst uses 1796 and carries
    /// revengeSucc and revengeSeqId together with the soul fragment fields.
    /// </summary>
    public const ushort wCmd = 1795;
    public const bool isTCP = true;

    public bool revengeSucc;                           // 前端输入的战斗是否成功
    public uint revengeSeqId;                          // 这个信息是用来唯一定位该挑战的，方便在服务器记录中找到

    public MsgHead msgHead = new MsgHead();
    
    public CGMobilePetRevengeReq()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 25 = 20 header bytes plus 1 for the bool and 4 for revengeSeqId.
        return 25;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        // The bool is written before the uint, and both FromByteArray and GCMobilePetRevengeRst
        // read these two fields in the same order.
        msgHead.Write(revengeSucc);
        msgHead.Write(revengeSeqId);
        
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref revengeSucc);
        msgHead.Read(inByteArray, inLen, ref revengeSeqId);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();			     
	}
    
       
}
