// 请求关卡号排行榜中对应玩家详细信息结果
// PlayerMgr::Msg_MobileLevelRankListTargetInfoRst

public class GCMobileLevelRankListTargetInfoRst : MsgBase
{
    /// <summary>
    /// Command id one above the request's 1787.
    /// </summary>
    public const ushort wCmd = 1788;
    public const bool isTCP = true;

    public uint roleRank;                              // 如果是真实的话，传入請求的排名
    /// <summary>
    /// Created with the message so Write and Read get a live object; its byte size comes from the
    /// static RemotePlayerInfo.GetMsgLen.
    /// </summary>
    public RemotePlayerInfo remoteInfo = new RemotePlayerInfo();
                                                       // 玩家信息
    public RemotePlayerArtifactSignetList signetList = new RemotePlayerArtifactSignetList();
                                                       // 玩家随身的神印

    public MsgHead msgHead = new MsgHead();
    
    public GCMobileLevelRankListTargetInfoRst()
    { 
        msgHead.IncKeyMsgSeq();     // 自动读取特例消息对应的消息系列ID
    }
    
    public override ushort GetMsgLen()
    { 
        // Length = 4 for roleRank + the fixed sizes of RemotePlayerInfo and
        // RemotePlayerArtifactSignetList + 20 header bytes, cast to ushort, so the total must stay
        // below 65536 or the cast wraps.
        return (ushort)(4 + RemotePlayerInfo.GetMsgLen() + RemotePlayerArtifactSignetList.GetMsgLen() + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }
 
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

		          
        // roleRank leads, then the player info, then the signet list, and FromByteArray reads the
        // three in this order.
        msgHead.Write(roleRank);
        msgHead.Write(remoteInfo);
        msgHead.Write(signetList);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref roleRank);
        msgHead.Read(inByteArray, inLen, ref remoteInfo);
        msgHead.Read(inByteArray, inLen, ref signetList);
        
        return true;
    }
        	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
    
       
}
