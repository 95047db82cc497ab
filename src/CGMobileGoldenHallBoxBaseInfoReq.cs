// 请求当前黄金宝箱基本信息
// PlayerMgr::Msg_MobileGoldenHallBoxBaseInfoReq

public class CGMobileGoldenHallBoxBaseInfoReq : MsgBase
{
    public const ushort wCmd = 1791;
    public const bool isTCP = true;

    /// <summary>
    /// The payload's only field; its value is sent as-is, and the one byte it takes is counted in
    /// GetMsgLen.
    /// </summary>
    public bool unusedArg;

    public MsgHead msgHead = new MsgHead();
    
    public CGMobileGoldenHallBoxBaseInfoReq()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 21 = 20 header bytes plus 1 byte for unusedArg.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        msgHead.Write(unusedArg);
        
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        // Reads the single payload byte back into unusedArg; the method returns true whatever
        // value is found.
        msgHead.Read(inByteArray, inLen, ref unusedArg);
                
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();			     
	}
    
       
}
