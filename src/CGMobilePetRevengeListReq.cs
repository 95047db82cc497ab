// 请求众神复仇列表
// PlayerMgr::Msg_MobilePetRevengeListReq

public class CGMobilePetRevengeListReq : MsgBase
{
    /// <summary>
    /// Command id for requesting the revenge list; GCMobilePetRevengeListRst uses 1794 and holds
    /// five PetRevengeInfo entries per message.
    /// </summary>
    public const ushort wCmd = 1793;
    public const bool isTCP = true;

    /// <summary>
    /// One-byte filler that is the whole payload; nothing else in this class reads it.
    /// </summary>
    public byte nullArg;

    public MsgHead msgHead = new MsgHead();
    
    public CGMobilePetRevengeListReq()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 21 = 20 header bytes plus 1 for nullArg.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        msgHead.Write(nullArg);
         
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        // Restores nullArg from the byte after the header and returns true.
        msgHead.Read(inByteArray, inLen, ref nullArg);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();			     
	}
    
       
}
