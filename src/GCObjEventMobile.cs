// 数值变化的信息通知
// PlayerMgr::Msg_ObjEvent

public class GCObjEventMobile : MsgBase
{
    /// <summary>
    /// Command id stamped into the header by SetHead.
    /// </summary>
    public const ushort wCmd = 530;
    public const bool isTCP = true;

    public int eventType;                              // 0 base attr变化, 1 item属性 （装备属性才会存盘，所以一个Client仅会看到自己的装备属性变化） 2 角色大类属性
    public int chgVal;                                 // 变化后的值
    /// <summary>
    /// Unsigned while chgVal is signed, so a negative previous value cannot be carried here.
    /// </summary>
    public uint originVal;                             // 变化前的值
    public int reason;                                 // 通知的原因 1: 升级加点 2: GM命令修改 3: 装备道具属性变化 4: 更改后台主命途属性

      
    public MsgHead msgHead = new MsgHead();
    
    public GCObjEventMobile()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 36 = 20 header bytes + 4 each for eventType, chgVal, originVal and reason.
        return 36;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        // Four 4-byte fields in fixed order; since all share a size, a swapped read order would go
        // unnoticed and misassign values.
        msgHead.Write(eventType);
        msgHead.Write(chgVal);
        msgHead.Write(originVal);
        msgHead.Write(reason);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        // Reads in GetBytes order; eventType and reason are taken as plain ints with no range
        // check against their listed codes.
        msgHead.Read(inByteArray, inLen, ref eventType);
        msgHead.Read(inByteArray, inLen, ref chgVal);
        msgHead.Read(inByteArray, inLen, ref originVal);
        msgHead.Read(inByteArray, inLen, ref reason);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();			     
	}
    
       
}
