// 使用功能：将要使用的道具调整比例置换为新的物品
// ShortcutUseLogicMobile::Execute

public class GCMobileNewItemDecomposed : MsgBase
{
    /// <summary>
    /// Command id stamped into the header by SetHead.
    /// </summary>
    public const ushort wCmd = 1782;
    public const bool isTCP = true;

    public ushort newItemType;                         // 被置换的新类型
    public uint newItemNum;                            // 置换的新道具数目

    public MsgHead msgHead = new MsgHead();
    
    public GCMobileNewItemDecomposed()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 26 = 20 header bytes + 2 for the ushort newItemType + 4 for the uint newItemNum.
        return 26;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        // Type precedes count; reading them in another order in FromByteArray would mix a 2-byte
        // and a 4-byte field and misalign the rest.
        msgHead.Write(newItemType);
        msgHead.Write(newItemNum);
        
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        
        // Both fields are read after HeadFromByte, and the method returns true regardless of their
        // values.
        msgHead.Read(inByteArray, inLen, ref newItemType);
        msgHead.Read(inByteArray, inLen, ref newItemNum);        

        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();			     
	}
    
       
}
