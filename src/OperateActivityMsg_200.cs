//GT消息
//===================================================================
public class GCQueryRoleVipLvRst : MsgBase
{
	/// <summary>
	/// Command number stamped by SetHead. Later pairs here mostly run request n and reply n + 1,
	/// but GCGetPurcharseLimitItem shows that is not a rule.
	/// </summary>
	public const ushort wCmd = 1936;
	public const bool isTCP = true;
	
    /// <summary>
    /// Per-instance head, used both to build the outgoing buffer and to parse incoming bytes.
    /// </summary>
    public MsgHead msgHead = new MsgHead();
	
    /// <summary>
    /// Ten fixed entries. The constructor fills them, GetMsgLen multiplies by 10, and Write and
    /// Read take the array whole, so the count must match in all three places.
    /// </summary>
    public RoleVipLvData[] datas = new RoleVipLvData[10];
 
 	/// <summary>
 	/// Fills every slot before IncKeyMsgSeq runs, so the array holds no null entries once
 	/// construction ends.
 	/// </summary>
 	public GCQueryRoleVipLvRst()
    {
       for(int i = 0 ; i < 10 ; i++ )
       {
          datas[i] = new RoleVipLvData();
       }
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// With an entry size of n, this is 10n + 20. The cast to ushort only keeps the right
		// length while that sum stays below 65536.
		return (ushort)(10 * RoleVipLvData.GetMsgLen() + 20);
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The array is the whole body, so nothing else here depends on write order.
        msgHead.Write(datas);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        // The body reads get only the buffer and inLen, with no offset of their own, and they
        // follow HeadFromByte, so that call has to stay first.
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref datas);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class CGResetSweepNumReq : MsgBase
{
	/// <summary>
	/// The request to reset the sweep count, answered by GCResetSweepNumRes at 1938.
	/// </summary>
	public const ushort wCmd = 1937;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//重置扫荡次数副本世界Map ID
   public uint worldMapID; 
 
 	/// <summary>
 	/// Steps the key sequence once, as every constructor here does. Resends go through
 	/// PrepareForResend instead.
 	/// </summary>
 	public CGResetSweepNumReq()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// No cast is needed here: 4 + 20 is a constant expression that fits in a ushort, so it
		// converts implicitly. The array messages compute their sizes at run time and must cast.
		return 4 + 20;
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        // worldMapID is written as 4 bytes, which matches the 4 in GetMsgLen.
        msgHead.Write(worldMapID);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref worldMapID);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class GCResetSweepNumRes : MsgBase
{
	/// <summary>
	/// Reply command for CGResetSweepNumReq's 1937.
	/// </summary>
	public const ushort wCmd = 1938;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//错误代码,0 正确,1 表示重置次数不够,2表示不知道这个副本和玩家没有是否进入过这个副本,主要防止代码写错了
    public int result; 
 
 	public GCResetSweepNumRes()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		return 4 + 20;
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        // result goes out as a 4-byte int. Any code listed in the field comment fits, and the
        // reader takes it back with the same width.
        msgHead.Write(result);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref result);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class CGGiftActiveCodeReq : MsgBase
{
	/// <summary>
	/// Request command for the activation code. GCGiftActiveCodeRst at 1940 carries the answer.
	/// </summary>
	public const ushort wCmd = 1939;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//用戶輸入的激活碼
    public string activeCode; 
 
 	public CGGiftActiveCodeReq()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// 16 for the fixed-width code field plus 20, 36 bytes. The 16 has to match the width
		// passed to Write and Read.
		return 16 + 20;
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The width argument comes before the string. The code takes a 16-byte slot in the body,
        // the size GetMsgLen counts, whatever the string's own length.
        msgHead.Write( 16, activeCode);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        // The read uses the same 16-byte width as the write, so the head parse and this field
        // together consume the 36 bytes that GetMsgLen counts.
        msgHead.Read( inByteArray, inLen, 16, ref activeCode);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class GCGiftActiveCodeRst : MsgBase
{
	public const ushort wCmd = 1940;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//错误代码
    public int errorCode; 
 
 	public GCGiftActiveCodeRst()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// errorCode is the only body field: 4 + 20 = 24.
		return 4 + 20;
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The 4-byte error code is written straight after the head.
        msgHead.Write(errorCode);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref errorCode);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class CGUseScoopMineBuffReq : MsgBase
{
	/// <summary>
	/// This request has a one-bool body like the carnival and limited-item requests, so only the
	/// command number distinguishes it.
	/// </summary>
	public const ushort wCmd = 1941;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//历史原因，生字
    public bool unable; 
 
 	public CGUseScoopMineBuffReq()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// 1 byte for the bool plus 20.
		return 1 + 20;
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The bool's value changes nothing about the size: the body is one byte either way.
        msgHead.Write(unable);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref unable);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class GCUseScoopMineBuffRes : MsgBase
{
	public const ushort wCmd = 1942;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//使用Buff的结果, 0 沼气充能成功, 1 沼气充能失败, 已经有充能了, 2 到达时间了, 3 充能时间不足, 4 消耗的钻石不足, 5 使用等级不足
    public int rstCode; 
 
 	public GCUseScoopMineBuffRes()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// rstCode is a 4-byte int, so the message is 24 bytes for any of its listed codes.
		return 4 + 20;
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        // Writes the result code as the whole body.
        msgHead.Write(rstCode);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref rstCode);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class GCServerGroupInfo : MsgBase
{
	/// <summary>
	/// The server group message reuses the 4 + 20 layout of the reset and code replies, but with a
	/// uint body instead of an int.
	/// </summary>
	public const ushort wCmd = 1953;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//服务器的GroupID
    public uint groupID; 
 
 	public GCServerGroupInfo()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// 4 bytes for groupID plus 20.
		return 4 + 20;
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        // groupID is unsigned, so values above the int range travel intact.
        msgHead.Write(groupID);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref groupID);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class CGCarnivalGetTaskListReq : MsgBase
{
	/// <summary>
	/// Asks for the carnival task list. GCCarnivalGetTaskListRst at 1955 carries it, possibly over
	/// several messages marked by its start and end flags.
	/// </summary>
	public const ushort wCmd = 1954;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//历史原因，生字
    public bool unable; 
 
 	public CGCarnivalGetTaskListReq()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// One bool plus 20, 21 bytes.
		return 1 + 20;
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(unable);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref unable);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class GCCarnivalGetTaskListRst : MsgBase
{
	/// <summary>
	/// Reply command for the carnival task list.
	/// </summary>
	public const ushort wCmd = 1955;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//列表中是不是第一个
    public bool isListStart; 
 
	//列表中是不是最后一个
    public bool isListEnd; 
 
  	// taskList中有效的个数
	public ushort validEleNum;
	
	//嘉年华的tag类型
    public int setType; 
 
	//这个嘉年华中的任务列表
    public CarnivalTaskStruct[] taskList =  new CarnivalTaskStruct[3]; 
 
 	/// <summary>
 	/// All three taskList entries are created here, so the array always goes out at full length.
 	/// validEleNum is what tells a reader how many of them count.
 	/// </summary>
 	public GCCarnivalGetTaskListRst()
    {
       // The 3 in this loop, in the array size and in GetMsgLen must agree.
       for(int i = 0 ; i < 3 ; i++ )
       {
          taskList[i] = new CarnivalTaskStruct();
       }
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// 1 + 1 for the two flags, 2 for validEleNum, 3n for the tasks with an entry size of n,
		// and 4 for setType, plus 20. The total is 3n + 28.
		return (ushort)(1 + 1 + 2 + 3 * CarnivalTaskStruct.GetMsgLen() + 4 + 20);
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        // Wire order is isListStart, isListEnd, validEleNum, taskList, setType. This is not the
        // declaration order, which puts setType before taskList, and FromByteArray follows the
        // wire order.
        msgHead.Write(isListStart);
        msgHead.Write(isListEnd);
        msgHead.Write(validEleNum);
        msgHead.Write(taskList);
        msgHead.Write(setType);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        // The reads mirror GetBytes exactly. Moving setType ahead of taskList on one side alone
        // would shift every later byte.
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref isListStart);
        msgHead.Read(inByteArray, inLen, ref isListEnd);
        // validEleNum is read as 2 bytes, but nothing here checks it against the 3 slots. Values
        // above 3 pass through unchanged.
        msgHead.Read(inByteArray, inLen, ref validEleNum);
        msgHead.Read(inByteArray, inLen, ref taskList);
        msgHead.Read(inByteArray, inLen, ref setType);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class CGCarnivalGetRoleTaskInfoReq : MsgBase
{
	/// <summary>
	/// Asks for the role's carnival task info. The reply at 1957 carries up to 40 entries.
	/// </summary>
	public const ushort wCmd = 1956;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//历史原因，生字
    public bool unable; 
 
 	public CGCarnivalGetRoleTaskInfoReq()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// One bool plus 20.
		return 1 + 20;
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(unable);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref unable);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class GCCarnivalGetRoleTaskInfoRst : MsgBase
{
	/// <summary>
	/// Reply command for the role task info.
	/// </summary>
	public const ushort wCmd = 1957;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//玩家的taskInfo列表
    public CarnivalRoleTaskInfo[] taskInfoList =  new CarnivalRoleTaskInfo[40]; 
 
   //嘉年华的tag类型
    public int setType; 
 
 	public GCCarnivalGetRoleTaskInfoRst()
    {
       // Fills all 40 slots. The same 40 appears in the array size and in GetMsgLen.
       for(int i = 0 ; i < 40 ; i++ )
       {
          taskInfoList[i] = new CarnivalRoleTaskInfo();
       }
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// The total is 40n + 24. With an entry size of 1637 this is 65504, which still fits; with
		// 1638 it is 65544, and the ushort cast no longer holds the real length.
		return (ushort)(40 * CarnivalRoleTaskInfo.GetMsgLen() + 4 + 20);
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        // taskInfoList first, then setType, matching the declaration order and the reads below.
        msgHead.Write(taskInfoList);
        msgHead.Write(setType);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        // setType is read only after all 40 entries, so its offset depends on the entry size.
        msgHead.Read(inByteArray, inLen, ref taskInfoList);
        msgHead.Read(inByteArray, inLen, ref setType);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class CGCarnivalRewardReq : MsgBase
{
	public const ushort wCmd = 1958;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//Tag的那个类型, 0 是登录奖励, 1 是累计登录奖励, 2是充值奖励, 3 是消费奖励
    public byte carnivalID; 
 
 	public CGCarnivalRewardReq()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// The byte carnivalID plus 20, 21 bytes.
		return 1 + 20;
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        // carnivalID is a single byte, so only values 0 to 255 can be sent. The field comment
        // names 0 to 3.
        msgHead.Write(carnivalID);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref carnivalID);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class GCCarnivalRewardRst : MsgBase
{
	/// <summary>
	/// Reply command for CGCarnivalRewardReq's 1958.
	/// </summary>
	public const ushort wCmd = 1959;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//领取奖励得到的结果
    public int errorCode; 
 
   //更新以后这个奖励状态
    public CarnivalRoleTaskInfo taskInfo = new CarnivalRoleTaskInfo(); 
 
	//Tag的那个类型, 0 是登录奖励, 1 是累计登录奖励, 2是充值奖励, 3 是消费奖励
    public byte carnivalID; 
 
        //嘉年华的tag类型
    public int setType; 
 
 	/// <summary>
 	/// taskInfo is a single object created by its field initializer, so this constructor only steps
 	/// the sequence.
 	/// </summary>
 	public GCCarnivalRewardRst()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// 4 for errorCode, n for the single taskInfo, 1 for carnivalID, 4 for setType, plus 20.
		// The total is n + 29.
		return (ushort)(4 + 1 * CarnivalRoleTaskInfo.GetMsgLen() + 1 + 4 + 20);
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        // Order is errorCode, taskInfo, carnivalID, setType, the same as the declarations and the
        // reads.
        msgHead.Write(errorCode);
        msgHead.Write(taskInfo);
        msgHead.Write(carnivalID);
        msgHead.Write(setType);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        // The reads follow the write order, so the carnivalID byte falls directly after the
        // taskInfo entry.
        msgHead.Read(inByteArray, inLen, ref errorCode);
        msgHead.Read(inByteArray, inLen, ref taskInfo);
        msgHead.Read(inByteArray, inLen, ref carnivalID);
        msgHead.Read(inByteArray, inLen, ref setType);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class CGAccountTokenReq : MsgBase
{
	/// <summary>
	/// Carries the platform token in a single fixed-size message.
	/// </summary>
	public const ushort wCmd = 1960;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//是不是开始
    public byte isStart; 
 
	//用户的平台令牌
    public string token; 
 
 	public CGAccountTokenReq()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// 1 for isStart, 256 for the token slot and 20, 277 bytes. This is the widest string field
		// in these files.
		return 1 + 256 + 20;
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(isStart);
        // The width comes first, as with every string here. The token occupies the 256-byte slot
        // that GetMsgLen counts.
        msgHead.Write(256, token);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref isStart);
        // Reads isStart before the token, matching the write order.
        msgHead.Read(inByteArray, inLen, 256, ref token);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class GCAccountServerNotiClient : MsgBase
{
	/// <summary>
	/// Command for the account notice sent to the client.
	/// </summary>
	public const ushort wCmd = 1961;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//角色对应的帐号
    public string account; 
 
   //角色名
    public string name; 
 
  //账号对应的密码
    public string password; 
 
  //是否绑定了平台账户
    public bool isBindPlatformID; 
 
  //账户绑定的平台账户
    public string bindPlatformID; 
 
 	public GCAccountServerNotiClient()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// 60 (account) + 60 (name) + 20 (password) + 1 (flag) + 45 (bindPlatformID) + 20 = 206.
		// The string widths must equal the numbers passed to Write and Read.
		return 60 + 60 + 20 + 1 + 45 + 20;
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The fields are four fixed-width strings with one bool between them: account 60, name 60,
        // password 20, then isBindPlatformID, then bindPlatformID 45.
        msgHead.Write(60, account);
        msgHead.Write(60, name);
        msgHead.Write(20, password);
        msgHead.Write(isBindPlatformID);
        msgHead.Write(45, bindPlatformID);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, 60, ref account);
        msgHead.Read(inByteArray, inLen, 60, ref name);
        msgHead.Read(inByteArray, inLen, 20, ref password);
        // The bool sits between password and bindPlatformID. Its one byte has to be read here for
        // the 45-byte field to start at the right place.
        msgHead.Read(inByteArray, inLen, ref isBindPlatformID);
        msgHead.Read(inByteArray, inLen, 45, ref bindPlatformID);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class CGGetPurcharseLimitItem : MsgBase
{
	/// <summary>
	/// Request command 1963. Its reply GCGetPurcharseLimitItem uses the lower number 1962, so a
	/// reply is not always request + 1.
	/// </summary>
	public const ushort wCmd = 1963;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//历史原因，生字
    public bool unable; 
 
 	public CGGetPurcharseLimitItem()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// One bool plus 20.
		return 1 + 20;
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(unable);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref unable);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class GCGetPurcharseLimitItem : MsgBase
{
	/// <summary>
	/// Reply command, numbered one below its request at 1963.
	/// </summary>
	public const ushort wCmd = 1962;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//开放活动的tag名字
    public string tagName; 
 
   //给出的限时特卖的商品
    public OperateActionTaskPurcharse item = new OperateActionTaskPurcharse(); 
 
  //是否是玩家等级第一天可以购买
    public bool isFirstDay; 
 
 	public GCGetPurcharseLimitItem()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// 26 for tagName, n for the item and 1 for isFirstDay, plus 20. The total is n + 47.
		return (ushort)(26 + OperateActionTaskPurcharse.GetMsgLen() + 1 + 20);
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        // tagName takes its 26-byte slot first. Then the item object is written, then the flag.
        msgHead.Write( 26, tagName);
        msgHead.Write(item);
        msgHead.Write(isFirstDay);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read( inByteArray, inLen, 26, ref tagName);
        // The item is read after the 26-byte tag and before isFirstDay, matching GetBytes.
        msgHead.Read(inByteArray, inLen, ref item);
        msgHead.Read(inByteArray, inLen, ref isFirstDay);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class CGRevPurcharseItem : MsgBase
{
	/// <summary>
	/// Sends the activity id for a purchase. GCRevPurcharseItem at 1965 answers.
	/// </summary>
	public const ushort wCmd = 1964;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//活动ID
    public ushort activityID; 
 
 	public CGRevPurcharseItem()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// 2 for the ushort activityID plus 20, 22 bytes.
		return 2 + 20;
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        // activityID goes out as 2 bytes, so ids above 65535 cannot be sent in this message.
        msgHead.Write(activityID);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref activityID);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class GCRevPurcharseItem : MsgBase
{
	/// <summary>
	/// Reply command for CGRevPurcharseItem.
	/// </summary>
	public const ushort wCmd = 1965;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//购买系统道具返回接口
    public int result; 
 
 	public GCRevPurcharseItem()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// result is a 4-byte int, so 4 + 20.
		return 4 + 20;
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(result);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref result);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
//===================================================================
public class CGBeforeRechargeNoti : MsgBase
{
	/// <summary>
	/// Notice sent before a recharge, carrying the card id.
	/// </summary>
	public const ushort wCmd = 1966;
	public const bool isTCP = true;
	
    public MsgHead msgHead = new MsgHead();
	
	//充值卡ID
    public byte cardID; 
 
 	public CGBeforeRechargeNoti()
    {
       msgHead.IncKeyMsgSeq();
    }
 
    /// <summary>
    ///  获取消息体长度 
    /// </summary>
    public override ushort GetMsgLen()
    {
		// 1 for the byte cardID plus 20.
		return 1 + 20;
    }

    /// <summary>
    /// 是否是Tcp消息
    /// </summary>
	public override bool IsTcp()
	{
		return isTCP;
	}

    /// <summary>
    ///  转化成字节数组
    /// </summary>
    public override byte[] GetBytes() 
    {
        //Write之前先设置写入Buf
        msgHead.SetHead(GetMsgLen(), wCmd);
        // cardID is a single byte, so card ids range from 0 to 255 on the wire.
        msgHead.Write(cardID);

        return msgHead.innerBuf;
    }

    /// <summary>
    ///  解析
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen) 
    {
        msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        // The byte read mirrors the byte write. The message carries no other body field.
        msgHead.Read(inByteArray, inLen, ref cardID);

        return true;
    }
	
	 /// <summary>
    ///  发送前准备，生成序列号
    /// </summary>
	public override void PrepareForResend()
    {
		msgHead.PrepareResendSeqID();
    }
};
