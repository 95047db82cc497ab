// 被复仇的信息

public class GCMobilePetRevengeNewItemNtf : MsgBase
{
    /// <summary>
    /// Command id of a message holding a single PetRevengeInfo rather than the five-slot page of
    /// GCMobilePetRevengeListRst.
    /// </summary>
    public const ushort wCmd = 1797;
    public const bool isTCP = true;

    /// <summary>
    /// Created with the message so Write and Read always work on an existing object.
    /// </summary>
    public PetRevengeInfo newRevengeItem = new PetRevengeInfo();
                                                       // 被复仇信息

    public MsgHead msgHead = new MsgHead();
    
    public GCMobilePetRevengeNewItemNtf()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // Length is the PetRevengeInfo size plus 20 header bytes, since the entry is the whole
        // payload.
        return (ushort)(PetRevengeInfo.GetMsgLen() + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        msgHead.Write(newRevengeItem);
 
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref newRevengeItem);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();			     
	}
    
       
}
