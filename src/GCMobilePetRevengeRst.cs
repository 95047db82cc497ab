// 众神复仇挑战完了的一些奖励信息
// PlayerMgr::Msg_MobilePetRevengeRst

public class GCMobilePetRevengeRst : MsgBase
{
    /// <summary>
    /// Command id one above CGMobilePetRevengeReq's 1795.
    /// </summary>
    public const ushort wCmd = 1796;
    public const bool isTCP = true;

    public bool revengeSucc;                           // 战斗是否成功
    public uint revengeSeqId;                          // 前端挑战时传过来的挑战序列
    public byte soulFragmentId;                        // 灵魂碎片的type
    public byte soulFragmentNum;                       // 灵魂碎片的数量

    public MsgHead msgHead = new MsgHead();
    
    public GCMobilePetRevengeRst()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 27 = 20 header bytes + 1 revengeSucc + 4 revengeSeqId + 1 soulFragmentId + 1
        // soulFragmentNum.
        return 27;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        msgHead.Write(revengeSucc);
        msgHead.Write(revengeSeqId);
        // The fragment id and count are single bytes, so each ranges 0–255; they follow the two
        // fields that mirror CGMobilePetRevengeReq.
        msgHead.Write(soulFragmentId);
        msgHead.Write(soulFragmentNum);
        
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        // Reads the fields in GetBytes order; the first two share their layout with
        // CGMobilePetRevengeReq, so their offsets after the header match it.
        msgHead.Read(inByteArray, inLen, ref revengeSucc);
        msgHead.Read(inByteArray, inLen, ref revengeSeqId);
        msgHead.Read(inByteArray, inLen, ref soulFragmentId);
        msgHead.Read(inByteArray, inLen, ref soulFragmentNum);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();			     
	}
    
       
}
