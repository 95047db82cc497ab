// 当前黄金宝箱基本信息
// PlayerMgr::Msg_MobileGoldenHallBoxBaseInfoRst

public class GCMobileGoldenHallBoxBaseInfoRst : MsgBase
{
    /// <summary>
    /// Command id of the reply to CGMobileGoldenHallBoxBaseInfoReq, which uses 1791.
    /// </summary>
    public const ushort wCmd = 1792;
    public const bool isTCP = true;

    /// <summary>
    /// Each counter is a byte, so a remaining count above 255 cannot be sent.
    /// </summary>
    public byte woodLeftCount;                         // 每个黄金宝箱每天可以拉杆的剩余次数(与配表参数一致，但是该参数必须经过和T_DailyCount相等判断确定)
    public byte silverLeftCount;                       // 每个黄金宝箱每天可以拉杆的剩余次数(与配表参数一致，但是该参数必须经过和T_DailyCount相等判断确定)
    public byte goldLeftCount;                         // 每个黄金宝箱每天可以拉杆的剩余次数(与配表参数一致，但是该参数必须经过和T_DailyCount相等判断确定)
    public byte mixLeftCount;                          // 每个黄金宝箱每天可以拉杆的剩余次数(与配表参数一致，但是该参数必须经过和T_DailyCount相等判断确定)
    /// <summary>
    /// Counted in seconds per its note; the class only carries the value and does no time
    /// conversion.
    /// </summary>
    public uint goldCastSpecialEndTime;                // 黄金铸造大奖活动的结束时间，单位秒

    public MsgHead msgHead = new MsgHead();
    
    public GCMobileGoldenHallBoxBaseInfoRst()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // 28 = 20 header bytes + 4 one-byte counters + 4 for goldCastSpecialEndTime.
        return 28;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        // Counters go out wood, silver, gold, mix, then the end time; FromByteArray must keep this
        // exact order because the four bytes cannot be told apart by type.
        msgHead.Write(woodLeftCount);
        msgHead.Write(silverLeftCount);
        msgHead.Write(goldLeftCount);
        msgHead.Write(mixLeftCount);
        msgHead.Write(goldCastSpecialEndTime);
        
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // Header first, then the five payload fields, after which the method returns true.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref woodLeftCount);
        msgHead.Read(inByteArray, inLen, ref silverLeftCount);
        msgHead.Read(inByteArray, inLen, ref goldLeftCount);
        msgHead.Read(inByteArray, inLen, ref mixLeftCount);
        msgHead.Read(inByteArray, inLen, ref goldCastSpecialEndTime);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();			     
	}
    
       
}
