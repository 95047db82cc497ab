// 敌军的战斗胜率通知
// PlayerMgr::Msg_MobileFightingDefeatRateRst

public class GCMobileFightingDefeatRateRst : MsgBase
{
    /// <summary>
    /// Command id stamped by SetHead for the defeat-rate notice.
    /// </summary>
    public const ushort wCmd = 1778;
    public const bool isTCP = true;

    /// <summary>
    /// A single byte, so the value sent lies in 0–255.
    /// </summary>
    public byte defeatRate;                            // 就是值

    public MsgHead msgHead = new MsgHead();
    
    public GCMobileFightingDefeatRateRst()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 21 = 20 header bytes plus 1 for defeatRate.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        // SetHead fills the header with length 21 and command 1778 before the byte is appended.
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        msgHead.Write(defeatRate);
        
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {                        
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        
        // Reads the one payload byte after HeadFromByte has consumed the header, then returns true
        // in every case.
        msgHead.Read(inByteArray, inLen, ref defeatRate);        

        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();			     
	}
    
       
}
