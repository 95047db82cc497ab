// 领取黄金宝箱请求的结果
// PlayerMgr::Msg_MobileDrawGoldenHallBoxRst

public class GCMobileDrawGoldenHallBoxRst : MsgBase
{
    /// <summary>
    /// Command id of the draw result, one above the request's 1789.
    /// </summary>
    public const ushort wCmd = 1790;
    public const bool isTCP = true;

    public int boxType;                                // 摇奖中宝箱的类型
    public byte requestNum;                            // 请求连续抽奖次数
    public int rst;                                    // 1 成功领取，2 领取完了
    /// <summary>
    /// Both arrays have ten fixed slots and are written whole, so entry i of drawedItemType pairs
    /// with entry i of drawedItemNum whatever requestNum is.
    /// </summary>
    public ushort[] drawedItemType = new ushort[10];   // 领取到的物品类型
    public uint[] drawedItemNum = new uint[10];        // 领取到的物品数目

    public MsgHead msgHead = new MsgHead();
    
    public GCMobileDrawGoldenHallBoxRst()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 89 = 20 header + 4 boxType + 1 requestNum + 4 rst + 10×2 for the ushort types + 10×4 for
        // the uint counts; resizing either array requires changing this number.
        return 89;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        msgHead.Write(boxType);
        msgHead.Write(requestNum);
        msgHead.Write(rst);
        msgHead.Write(drawedItemType);
        msgHead.Write(drawedItemNum);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref boxType);        
        msgHead.Read(inByteArray, inLen, ref requestNum);
        msgHead.Read(inByteArray, inLen, ref rst);
        // The arrays are read by ref after rst, in the order GetBytes wrote them.
        msgHead.Read(inByteArray, inLen, ref drawedItemType);
        msgHead.Read(inByteArray, inLen, ref drawedItemNum);

        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();			     
	}
    
       
}
