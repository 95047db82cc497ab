using System.Net.Sockets;

/*GC血色城堡获得的鞭尸经验结果1855*/
public class GCBloodyCastleAcquaredExpRst :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1855;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public uint totalExpAcquared;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public GCBloodyCastleAcquaredExpRst():base()
	{
		// Every constructor in this file advances the key message sequence, including instances
		// created only to parse an incoming packet.
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		// Every length in this file is the 20-byte MsgHead plus the payload. Here that is 20 + 4 =
		// 24 bytes.
		ushort dataLen = 20
            + 4 //totalExpAcquared
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1855);
        //按序可变部分写入byte[]
        msgHead.Write(totalExpAcquared);
        //以字节数组形式返回
        return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref totalExpAcquared);
		// The header is read before the body, so that the body reads start after it. This method
		// never reports failure.
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*GC血色城堡棺材奖励结果1856*/
public class GCBloodyCastleCoffinRewardRst :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1856;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public string rewardPlayerName;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();
    public  PlayerQteReward[] raceItemArr=new PlayerQteReward[20];

    public  PlayerQteReward[] genralItemArr=new PlayerQteReward[20];

	public GCBloodyCastleCoffinRewardRst():base()
	{
        // Every slot is filled up front so that Write and Read never hit a null entry when they
        // walk all 20 elements.
        for (int i = 0; i < 20; i++)
        {
            raceItemArr[i] = new PlayerQteReward();
        }
        for (int i = 0; i < 20; i++)
        {
            genralItemArr[i] = new PlayerQteReward();
        }
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		// Length is the 20-byte header plus a 26-byte name and 20 entries in each of the two
		// reward arrays. Both arrays must keep exactly 20 elements, or the bytes written will stop
		// matching this length.
		ushort dataLen = (ushort)(20 
            + 26 //rewardPlayerName
            + 20 * PlayerQteReward.GetMsgLen()   //Items
            + 20 * PlayerQteReward.GetMsgLen()   //Items
            );
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1856);
		//按序写入byte[]
		msgHead.Write(26, rewardPlayerName);
		// The race array is written before the general array, and FromByteArray reads them in the
		// same order. Swapping either side alone would put each set of rewards into the other
		// array.
		msgHead.Write(raceItemArr);
		msgHead.Write(genralItemArr);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, 26, ref rewardPlayerName);
		msgHead.Read(inByteArray, inLen, ref raceItemArr);
		msgHead.Read(inByteArray, inLen, ref genralItemArr);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*GC血色城堡总奖励结果1857*/
public class GCBloodyCastleRewardRst :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1857;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public uint credits;
    public uint creditsExp;
    /// <summary>
    /// The three-element length of this array is part of the wire layout that GetMsgLen counts. The
    /// same holds for golds, items, itemNums and flipCardIndices.
    /// </summary>
    public uint[] exps={0,0,0};
    public uint[] golds={0,0,0};
    public uint[] items={0,0,0};
    public uint[] itemNums={0,0,0};
    public uint flipNum;
    public uint[] flipCardIndices={0,0,0};

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public GCBloodyCastleRewardRst():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		// Worked example: 20 + 4 + 4 + 12 + 12 + 12 + 12 + 4 + 12 = 92 bytes. Each of the five
		// uint arrays counts as 4 * 3, so all five must stay at three elements.
		ushort dataLen = 20 
            + 4 //Credits
            + 4 //CreaditsExp
            + 4 * 3 //chests exp
            + 4 * 3 //chsests golds
            + 4 * 3 //chests items
            + 4 * 3 //chests item nums
            + 4 //flip num
            + 4 * 3 //chests flip indices
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1857);
		//按序写入byte[]
		msgHead.Write(credits);
		// The fields are written in declaration order. FromByteArray reads them in this same
		// order, so the two methods must be changed together.
		msgHead.Write(creditsExp);
		msgHead.Write(exps);
		msgHead.Write(golds);
		msgHead.Write(items);
		msgHead.Write(itemNums);
		msgHead.Write(flipNum);
		msgHead.Write(flipCardIndices);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref credits);
		msgHead.Read(inByteArray, inLen, ref creditsExp);
		msgHead.Read(inByteArray, inLen, ref exps);
		msgHead.Read(inByteArray, inLen, ref golds);
		msgHead.Read(inByteArray, inLen, ref items);
		msgHead.Read(inByteArray, inLen, ref itemNums);
		msgHead.Read(inByteArray, inLen, ref flipNum);
		msgHead.Read(inByteArray, inLen, ref flipCardIndices);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*CG血色城堡取消匹配请求1858*/
public class CGBloodyCastleCancelMatchReq :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1858;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public bool unused;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public CGBloodyCastleCancelMatchReq():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		// A request with no real argument still carries a 1-byte bool, so the packet is 21 bytes.
		ushort dataLen = 20
            + 1 //unused
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1858);
		//按序写入byte[]
		msgHead.Write(unused);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref unused);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*GC血色城堡取消匹配返回1859*/
public class GCBloodyCastleCancelMatchRst :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1859;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public uint errorCode;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public GCBloodyCastleCancelMatchRst():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		ushort dataLen = 20
            + 4 //errorCode
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1859);
		//按序写入byte[]
		msgHead.Write(errorCode);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref errorCode);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}

/*GC血色城堡棺材伤害广播1860*/
public class BloodyCastleCoffinHurtInfo
{

    [MsgStr(26)]
    public string playerName;
    public uint totalHurt;

    public BloodyCastleCoffinHurtInfo()
    {
    }
    public  static ushort GetMsgLen()
    {
        // 30 bytes per entry covers the player name and the 4-byte uint totalHurt.
        return 30;
    }
};public class GCBloodyCastleCoffinHurtInfoRst :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1860;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public uint playerNum;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();
    public  BloodyCastleCoffinHurtInfo[] hurtInfos=new BloodyCastleCoffinHurtInfo[3];

	public GCBloodyCastleCoffinHurtInfoRst():base()
	{
        // All three slots are created here, because the array is written and read in full.
        for (int i = 0; i < 3; i++)
        {
            hurtInfos[i] = new BloodyCastleCoffinHurtInfo();
        }
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		// Worked example: 20 + 4 + 3 * 30 = 114 bytes. All three hurt entries are always sent,
		// whatever value playerNum holds.
		ushort dataLen = (ushort)(20 
            + 4 //playerNum
            + 3 * BloodyCastleCoffinHurtInfo.GetMsgLen()   //HurtInfo
            );
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1860);
		//按序写入byte[]
		msgHead.Write(playerNum);
		msgHead.Write(hurtInfos);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref playerNum);
		msgHead.Read(inByteArray, inLen, ref hurtInfos);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}



/*CGGM增加次数请求1861*/
public class CGBloodyCastleGMAddTimesReq :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1861;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public uint addTimes;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public CGBloodyCastleGMAddTimesReq():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		ushort dataLen = 20
            + 4 //addTimes
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1861);
		//按序写入byte[]
		msgHead.Write(addTimes);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref addTimes);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*GCGM增加次数返回1862*/
public class GCBloodyCastleGMAddTimesRst :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1862;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public uint leftTimes;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public GCBloodyCastleGMAddTimesRst():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		ushort dataLen = 20
            + 4 //leftTimes
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1862);
		//按序写入byte[]
		msgHead.Write(leftTimes);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref leftTimes);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*CG强制获取奖励请求1863*/
public class CGBloodyCastleForceGetRewardReq :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1863;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public uint unused;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public CGBloodyCastleForceGetRewardReq():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		ushort dataLen = 20
            + 4 //unused
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1863);
		//按序写入byte[]
		msgHead.Write(unused);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref unused);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*GC强制获取奖励结果返回1864*/
public class GCBloodyCastleForceGetRewardRst :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1864;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public uint unused;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public GCBloodyCastleForceGetRewardRst():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		ushort dataLen = 20
            + 4 //unused
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1864);
		//按序写入byte[]
		msgHead.Write(unused);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref unused);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*GC血色城堡请求结果超时通知1885*/
public class GCBloodyCastleTimeoutNoti :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1885;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public uint timeoutTimestamp;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public GCBloodyCastleTimeoutNoti():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		ushort dataLen = 20
            + 4 //timeoutTimestamp
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1885);
		//按序写入byte[]
		msgHead.Write(timeoutTimestamp);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref timeoutTimestamp);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*CG血色城堡添加邀请者请求1886*/
public class CGBloodyCastleAddFromInviterReq :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1886;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public ulong inviteRoleUID;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public CGBloodyCastleAddFromInviterReq():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		// Worked example: 20 + 8 = 28 bytes, where the ulong inviteRoleUID is 8 bytes.
		ushort dataLen = 20
            + 8 //inviteRoleUID
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1886);
		//按序写入byte[]
		msgHead.Write(inviteRoleUID);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref inviteRoleUID);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*GC血色城堡添加邀请者返回1887*/
public class GCBloodyCastleAddFromInviterRst :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1887;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public uint errorCode;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public GCBloodyCastleAddFromInviterRst():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		ushort dataLen = 20
            + 4 //errorCode
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1887);
		//按序写入byte[]
		msgHead.Write(errorCode);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref errorCode);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}




/*CG获取支线任务列表请求1888*/
public class CGGetBranchTaskReq :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1888;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    /// <summary>
    /// This field is sent as a single byte so that the body is not empty.
    /// </summary>
    public bool nullArg;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public CGGetBranchTaskReq():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		// The 1-byte placeholder gives a 21-byte packet.
		ushort dataLen = 20
            + 1 //nullArg
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1888);
		//按序写入byte[]
		msgHead.Write(nullArg);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref nullArg);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*GC获取支线任务列表返回1889*/
public class GCGetBranchTaskRst :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1889;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();
    public BranchTaskInfo branchTaskInfo = new BranchTaskInfo();

	/// <summary>
	/// The nested BranchTaskInfo is created with its field, so Write and Read always have an
	/// instance.
	/// </summary>
	public GCGetBranchTaskRst():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		// The total depends on BranchTaskInfo.GetMsgLen(), so its size must be read from that
		// type.
		ushort dataLen = (ushort)(20
            + BranchTaskInfo.GetMsgLen()//BranchTaskInfo
            );
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1889);
		//按序写入byte[]
		msgHead.Write(branchTaskInfo);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref branchTaskInfo);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*CG领取支线任务奖励请求1890*/
public class CGPickBranchTaskRewardReq :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1890;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    /// <summary>
    /// btType is a signed int on the wire, but it still takes 4 bytes, the same as a uint.
    /// </summary>
    public int btType;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public CGPickBranchTaskRewardReq():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		ushort dataLen = 20
            + 4 //btType
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1890);
		//按序写入byte[]
		msgHead.Write(btType);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref btType);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*GC领取支线任务奖励返回1891*/
public class GCPickBranchTaskRewardRst :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1891;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public int btType;
    public int rst;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public GCPickBranchTaskRewardRst():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		// Worked example: 20 + 4 + 4 = 28 bytes, with btType written before rst on both sides.
		ushort dataLen = 20
            + 4 //btType
            + 4 //rst
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1891);
		//按序写入byte[]
		msgHead.Write(btType);
		msgHead.Write(rst);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref btType);
		msgHead.Read(inByteArray, inLen, ref rst);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*GC支线任务变化通知1892*/
public class GCBranchTaskChangeNtf :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1892;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public int btType;
    public ushort newVal;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public GCBranchTaskChangeNtf():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		// Worked example: 20 + 4 + 2 = 26 bytes. newVal is a ushort and takes 2 bytes, unlike the
		// 4-byte btType.
		ushort dataLen = 20
            + 4 //btType
            + 2 //newVal
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1892);
		//按序写入byte[]
		msgHead.Write(btType);
		msgHead.Write(newVal);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref btType);
		msgHead.Read(inByteArray, inLen, ref newVal);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*CG开始飞翼倒计时1865*/
public class CGStartWingCountDownReq :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1865;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public bool unused;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public CGStartWingCountDownReq():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		ushort dataLen = 20
            + 1 //unused
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1865);
		//按序写入byte[]
		msgHead.Write(unused);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref unused);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*GC开始飞翼倒计时请求1866*/
public class GCStartWingCountDownRes :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1866;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public bool isSuccess;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public GCStartWingCountDownRes():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		ushort dataLen = 20
            + 1 //isSuccess
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1866);
		//按序写入byte[]
		msgHead.Write(isSuccess);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref isSuccess);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*CG查询排行榜中心TOKEN请求1867*/
public class CGQueryRankCenterTokenReq :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1867;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public bool unused;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public CGQueryRankCenterTokenReq():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		ushort dataLen = 20
            + 1 //unused
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1867);
		//按序写入byte[]
		msgHead.Write(unused);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref unused);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*GC查询排行榜中心TOKEN回应1868*/
public class GCQueryRankCenterTokenRst :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1868;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public uint errorCode;
    public ulong playerUID;
    public string token;
    public string url;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public GCQueryRankCenterTokenRst():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		// Worked example: 20 + 4 + 8 + 256 + 128 = 416 bytes. The token and url take fixed 256-
		// and 128-byte slots, whatever their actual string length.
		ushort dataLen = 20
            + 4 //errorCode
            + 8 //playerUID
            + 256 //token
            + 128 //url
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1868);
		//按序写入byte[]
		msgHead.Write(errorCode);
		msgHead.Write(playerUID);
		// The widths passed to Write and Read for token and url must equal the 256 and 128 counted
		// in GetMsgLen.
		msgHead.Write(256, token);
		msgHead.Write(128, url);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref errorCode);
		msgHead.Read(inByteArray, inLen, ref playerUID);
		msgHead.Read(inByteArray, inLen, 256, ref token);
		msgHead.Read(inByteArray, inLen, 128, ref url);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*CG排行榜中心发送心跳请求1869*/
public class CGRankCenterSendHeartReq :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1869;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public string openID;
    public ulong playerUID;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public CGRankCenterSendHeartReq():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		// Worked example: 20 + 35 + 8 = 63 bytes, with openID in a fixed 35-byte slot.
		ushort dataLen = 20
            + 35 //openID
            + 8 //playerUID
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1869);
		//按序写入byte[]
		msgHead.Write(35, openID);
		msgHead.Write(playerUID);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, 35, ref openID);
		msgHead.Read(inByteArray, inLen, ref playerUID);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*GC排行榜中心发送心跳回应1870*/
public class GCRankCenterSendHeartRst :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1870;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public uint errorCode;
    public string openID;
    public ulong playerUID;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public GCRankCenterSendHeartRst():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		// Worked example: 20 + 4 + 35 + 8 = 67 bytes.
		ushort dataLen = 20
            + 4 //errorCode
            + 35 //openID
            + 8 //playerUID
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1870);
		//按序写入byte[]
		msgHead.Write(errorCode);
		msgHead.Write(35, openID);
		msgHead.Write(playerUID);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref errorCode);
		msgHead.Read(inByteArray, inLen, 35, ref openID);
		msgHead.Read(inByteArray, inLen, ref playerUID);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*CG排行榜中心接收心跳请求1871*/
public class CGRankCenterRecvHeartReq :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1871;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public string openID;
    public ulong playerUID;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public CGRankCenterRecvHeartReq():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		ushort dataLen = 20
            + 35 //openID
            + 8 //playerUID
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1871);
		//按序写入byte[]
		msgHead.Write(35, openID);
		msgHead.Write(playerUID);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, 35, ref openID);
		msgHead.Read(inByteArray, inLen, ref playerUID);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*GC排行榜中心接收心跳回应1872*/
public class GCRankCenterRecvHeartRst :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1872;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public uint errorCode;
    public string openID;
    public ulong playerUID;
    public uint hearts;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public GCRankCenterRecvHeartRst():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		// Worked example: 20 + 4 + 35 + 8 + 4 = 71 bytes.
		ushort dataLen = 20
            + 4 //errorCode
            + 35 //openID
            + 8 //playerUID
            + 4 //hearts
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1872);
		//按序写入byte[]
		msgHead.Write(errorCode);
		msgHead.Write(35, openID);
		msgHead.Write(playerUID);
		msgHead.Write(hearts);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref errorCode);
		msgHead.Read(inByteArray, inLen, 35, ref openID);
		msgHead.Read(inByteArray, inLen, ref playerUID);
		msgHead.Read(inByteArray, inLen, ref hearts);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}

/*CG查询领取爱心信息请求1873*/
public class CGQueryRecvHeartInfoReq :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1873;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public uint hearts;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public CGQueryRecvHeartInfoReq():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		ushort dataLen = 20
            + 4 //hearts
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1873);
		//按序写入byte[]
		msgHead.Write(hearts);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref hearts);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*GC查询领取爱心信息回应1874*/
public class GCQueryRecvHeartInfoRst :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1874;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public uint usedTimes;
    public uint totalTimes;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public GCQueryRecvHeartInfoRst():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		// Worked example: 20 + 4 + 4 = 28 bytes.
		ushort dataLen = 20
            + 4 //usedTimes
            + 4 //totalTimes
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1874);
		//按序写入byte[]
		msgHead.Write(usedTimes);
		msgHead.Write(totalTimes);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref usedTimes);
		msgHead.Read(inByteArray, inLen, ref totalTimes);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}

/*CG强制MIDAS平衡请求1875*/
public class CGForceMidasBalanceReq :MsgBase
{
	/// <summary>
	/// 消息ID
	/// </summary>
	public const ushort wCmd = 1875;     
	/// <summary>
	/// 是否为TCP包
	/// </summary>
	public const bool isTCP = true;
    public bool unused;

	/// <summary>
	/// 消息头
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	public CGForceMidasBalanceReq():base()
	{
		msgHead.IncKeyMsgSeq();
	}
	/// <summary>
	/// 获得本条消息的总长度
	/// </summary>
	public override ushort GetMsgLen()
	{
		// As with the other bool placeholders, the packet is 21 bytes.
		ushort dataLen = 20
            + 1 //unused
            ;
		return dataLen;
	}
		/// <summary>
	/// 是否是tcp包
	/// </summary>
    public override bool IsTcp()
    {
        return isTCP;
    }
	/// <summary>
	/// 将消息内容转化成数组
	/// </summary>
    public override byte[] GetBytes()
    {
        //消息头赋值
        msgHead.SetHead(GetMsgLen(), 1875);
		//按序写入byte[]
		msgHead.Write(unused);
		//以字节数组形式返回
		return msgHead.innerBuf;
    }
	/// <summary>
	/// 服务器向客户端私包，需要先得到长度
	/// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
		//解消息头
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		//解信息内容
		msgHead.Read(inByteArray, inLen, ref unused);
		return true;
    }

	/// <summary>
	/// 准备重发，需要在调用AdjustAleadySendSeqArr之后，递增数组的索引
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/*原样转发TSS返回的数据1876*/
public class TssData
{
    /// <summary>
    /// The buffer is fixed at 256 bytes to match GetMsgLen. Replacing it with an array of a
    /// different size would break that match.
    /// </summary>
    public byte[] tssData=new byte[256];

    public TssData()
    {
    }
    public  static ushort GetMsgLen()
    {
        // This value must equal the length of tssData.
        return 256;
    }
};
