// 领取黄金宝箱请求
// PlayerMgr::Msg_MobileDrawGoldenHallBoxReq

public class CGMobileDrawGoldenHallBoxReq : MsgBase
{
    /// <summary>
    /// Command id stamped into the header by SetHead; the matching result message,
    /// GCMobileDrawGoldenHallBoxRst, uses 1790 and carries the same boxType and requestNum fields.
    /// </summary>
    public const ushort wCmd = 1789;
    public const bool isTCP = true;

    public int boxType;                                // 摇奖中宝箱的类型
    public byte requestNum;                            // 请求连续抽奖次数

    public MsgHead msgHead = new MsgHead();
    
    public CGMobileDrawGoldenHallBoxReq()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 25 = 20 header bytes plus 4 for boxType and 1 for requestNum; change it whenever a field
        // is added or resized.
        return 25;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        // Fields are written right after SetHead in the same order FromByteArray reads them back,
        // and swapping them would shift every later byte.
        msgHead.Write(boxType);
        msgHead.Write(requestNum);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref boxType);        
        msgHead.Read(inByteArray, inLen, ref requestNum);        

        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();			     
	}
    
       
}
