// VIP信息
// PlayerMgr::Msg_MobileVipInfo

public class GCMobileVipInfo : MsgBase
{
    public const ushort wCmd = 1798;
    public const bool isTCP = true;

      
    /// <summary>
    /// The only payload; created with the message so Write and Read have an object to work on.
    /// </summary>
    public VipData vipData = new VipData();
    public MsgHead msgHead = new MsgHead();
    
    public GCMobileVipInfo()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // Length is the VipData size plus 20 header bytes, so it follows any change in
        // VipData.GetMsgLen.
        return (ushort)(VipData.GetMsgLen() + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        
        
        // Serialises the whole VipData struct right after the header, and FromByteArray reads it
        // back in one call.
        msgHead.Write(vipData);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        
        msgHead.Read(inByteArray, inLen, ref vipData);        

        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();			     
	}
    
       
}
