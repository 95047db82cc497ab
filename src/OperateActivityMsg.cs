//将要开启宝箱开启,成功还是失败?
public class CGOpenValueableBoxInfoReq : MsgBase
{
    /// <summary>
    /// Command number that SetHead stamps into the head in GetBytes. CGOpenValueableBoxBroadcastReq
    /// (1969) and CGBuyMonthCardReq (1974) have the same one-bool body, so this number is the only
    /// thing on the wire that sets this request apart from them.
    /// </summary>
    public const ushort wCmd = 1971;
    public const bool isTCP = true;

    /// <summary>
    /// Returns the class constant, so every instance of this message reports TCP whatever its field
    /// values.
    /// </summary>
    public override bool IsTcp()
	{
		return isTCP;
	}
	/// <summary>
	/// Resending reuses this instance. Instead of constructing a new message, it asks the head to
	/// prepare the sequence id, while the constructor below steps the key sequence once for each
	/// new object.
	/// </summary>
	public override void PrepareForResend()
    {
    	msgHead.PrepareResendSeqID();
    }
    /// <summary>
    /// Each instance gets its own head. GetBytes writes through it and returns its innerBuf, and
    /// FromByteArray parses through it, so one head serves both directions for this object.
    /// </summary>
    public MsgHead msgHead = new MsgHead();

    public CGOpenValueableBoxInfoReq()
    {
      // Runs once per construction, so building a message object is enough to advance the key
      // sequence even if the object is never sent.
      msgHead.IncKeyMsgSeq();
    }

    /// <summary>
    /// 历史原因，生字
    /// </summary>
    public bool unable;


    /// <summary>
    /// SetHead must come first, with the length from GetMsgLen and the command. The body fields
    /// follow in wire order: here the single bool, which matches the 1 counted in GetMsgLen.
    /// </summary>
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write( unable );
        return msgHead.innerBuf;
    }

    /// <summary>
    /// Parses the head at arrOffset, then reads the body in the same order that GetBytes writes it.
    /// It returns true once the reads finish, so this method gives callers no failure signal.
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read( inByteArray, inLen, ref unable);   
        return true;
    }

    public override ushort GetMsgLen()
    {
        // 1 byte for the bool plus the 20 that every message in these files adds, 21 in all. It
        // has to change together with the fields written in GetBytes.
        return (ushort)(1 + 20);
    }

}
public class GCOpenValueableBoxInfoRes : MsgBase
{
    public const ushort wCmd = 1972;
    public const bool isTCP = true;

    public override bool IsTcp()
	{
		return isTCP;
	}
	public override void PrepareForResend()
    {
    	msgHead.PrepareResendSeqID();
    }
    public MsgHead msgHead = new MsgHead();

    public GCOpenValueableBoxInfoRes()
    {
      msgHead.IncKeyMsgSeq();
    }

    /// <summary>
    /// Twenty 4-byte slots. This width differs from the single 8-byte nextClickTime in
    /// GCOpenValueableBoxRes, so the two fields are not interchangeable.
    /// </summary>
    public uint[] nextClickTime = new uint[20];


    /// <summary>
    /// Twenty 2-byte counters that sit after nextClickTime in the body.
    /// </summary>
    public ushort[] todayOpenTimes = new ushort[20];


    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
		// nextClickTime goes before todayOpenTimes, and FromByteArray reads them in the same
		// order. Swapping the order on one side only would misread both arrays.
		msgHead.Write( nextClickTime );
		msgHead.Write( todayOpenTimes );
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read( inByteArray, inLen, ref nextClickTime);   
		msgHead.Read( inByteArray, inLen, ref todayOpenTimes);   
        return true;
    }

    public override ushort GetMsgLen()
    {
        // 20 × 4 + 20 × 2 + 20 = 140. This is a literal, so resizing either array means
        // recomputing it by hand.
        return (ushort)(140);
    }

}

//将要开启宝箱
public class CGOpenValueableBoxReq : MsgBase
{
    public const ushort wCmd = 1967;
    public const bool isTCP = true;

    public override bool IsTcp()
	{
		return isTCP;
	}
	public override void PrepareForResend()
    {
    	msgHead.PrepareResendSeqID();
    }
    public MsgHead msgHead = new MsgHead();

    public CGOpenValueableBoxReq()
    {
      msgHead.IncKeyMsgSeq();
    }

    /// <summary>
    /// 是否是一次开启
    /// </summary>
    public bool oneTime;


    /// <summary>
    /// 第几行
    /// </summary>
    public byte paper;


    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
		// oneTime then paper, one byte each. This gives the 1 + 1 body counted in GetMsgLen, 22
		// bytes with the added 20.
		msgHead.Write( oneTime );
		msgHead.Write( paper );
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read( inByteArray, inLen, ref oneTime);   
		msgHead.Read( inByteArray, inLen, ref paper);   
        return true;
    }

    public override ushort GetMsgLen()
    {
        return (ushort)(1 + 1 + 20);
    }

}
public class GCOpenValueableBoxRes : MsgBase
{
    public const ushort wCmd = 1968;
    public const bool isTCP = true;

    public override bool IsTcp()
	{
		return isTCP;
	}
	public override void PrepareForResend()
    {
    	msgHead.PrepareResendSeqID();
    }
    public MsgHead msgHead = new MsgHead();

    public GCOpenValueableBoxRes()
    {
      // Fills all 15 slots so no element is null when the array is written or read. The 15 here,
      // the array size and the multiplier in GetMsgLen must agree.
      for (int i = 0; i < 15; i++)
      {
        itemList[i] = new ItemInOpenValueableBoxReward();
      }
      msgHead.IncKeyMsgSeq();
    }

    /// <summary>
    /// 报酬列表
    /// </summary>
    public ItemInOpenValueableBoxReward[] itemList = new ItemInOpenValueableBoxReward[15];


    /// <summary>
    /// (下一次允许点击的时间)
    /// </summary>
    public ulong nextClickTime;


    /// <summary>
    /// 开启的行
    /// </summary>
    public byte paper;


    /// <summary>
    /// 0成功, 1,失败
    /// </summary>
    public int result;


    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
		// Wire order is itemList, nextClickTime, paper, result. This is the declaration order, and
		// FromByteArray repeats it.
		msgHead.Write( itemList );
		msgHead.Write( nextClickTime );
		msgHead.Write( paper );
		msgHead.Write( result );
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read( inByteArray, inLen, ref itemList);   
		msgHead.Read( inByteArray, inLen, ref nextClickTime);   
		msgHead.Read( inByteArray, inLen, ref paper);   
		msgHead.Read( inByteArray, inLen, ref result);   
        return true;
    }

    public override ushort GetMsgLen()
    {
        // 15 reward entries, then 8 for the ulong, 1 for paper and 4 for result, plus 20. With an
        // entry size of n, the total is 15n + 33.
        return (ushort)(ItemInOpenValueableBoxReward.GetMsgLen() * 15 + 8 + 1 + 4 + 20);
    }

}

//向 里面的 道具获得列表广播; 
public class CGOpenValueableBoxBroadcastReq : MsgBase
{
    public const ushort wCmd = 1969;
    public const bool isTCP = true;

    public override bool IsTcp()
	{
		return isTCP;
	}
	public override void PrepareForResend()
    {
    	msgHead.PrepareResendSeqID();
    }
    public MsgHead msgHead = new MsgHead();

    public CGOpenValueableBoxBroadcastReq()
    {
      msgHead.IncKeyMsgSeq();
    }

    /// <summary>
    /// 历史原因，生字
    /// </summary>
    public bool unable;


    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write( unable );
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read( inByteArray, inLen, ref unable);   
        return true;
    }

    public override ushort GetMsgLen()
    {
        return (ushort)(1 + 20);
    }

}
public class GCOpenValueableBoxBroadcastRes : MsgBase
{
    public const ushort wCmd = 1970;
    public const bool isTCP = true;

    public override bool IsTcp()
	{
		return isTCP;
	}
	public override void PrepareForResend()
    {
    	msgHead.PrepareResendSeqID();
    }
    public MsgHead msgHead = new MsgHead();

    public GCOpenValueableBoxBroadcastRes()
    {
      // All 10 slots are filled up front, so the 10 in this loop, in the array size and in
      // GetMsgLen must stay equal.
      for (int i = 0; i < 10; i++)
      {
        broadcastList[i] = new BroadcastInOpenValueableBox();
      }
      msgHead.IncKeyMsgSeq();
    }

    public BroadcastInOpenValueableBox[] broadcastList = new BroadcastInOpenValueableBox[10];


    /// <summary>
    /// 0成功, 1,失败
    /// </summary>
    public int result;


    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
		// broadcastList first, then result. The reader takes the same order, so result sits right
		// after the last broadcast entry.
		msgHead.Write( broadcastList );
		msgHead.Write( result );
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read( inByteArray, inLen, ref broadcastList);   
		msgHead.Read( inByteArray, inLen, ref result);   
        return true;
    }

    public override ushort GetMsgLen()
    {
        // With an entry size of n, this is 10n + 4 + 20, that is, 10n + 24.
        return (ushort)(BroadcastInOpenValueableBox.GetMsgLen() * 10 + 4 + 20);
    }

}

//GC暴怒点消息
public class GCMobileCopyPlayerRagePoint : MsgBase
{
    public const ushort wCmd = 1973;
    public const bool isTCP = true;

    public override bool IsTcp()
	{
		return isTCP;
	}
	public override void PrepareForResend()
    {
    	msgHead.PrepareResendSeqID();
    }
    public MsgHead msgHead = new MsgHead();

    public GCMobileCopyPlayerRagePoint()
    {
      msgHead.IncKeyMsgSeq();
    }

    /// <summary>
    /// 暴怒点
    /// </summary>
    public uint ragePoint;


    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
		// The body is the single uint, so the whole message is 4 + 20 = 24 bytes.
		msgHead.Write( ragePoint );
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read( inByteArray, inLen, ref ragePoint);   
        return true;
    }

    public override ushort GetMsgLen()
    {
        return (ushort)(4 + 20);
    }

}

//CG请求暴怒点信息;
public class CGMobileCopyPlayerRagePointReq : MsgBase
{
    /// <summary>
    /// This request uses 2000, not a number next to 1973, so command numbers here cannot be derived
    /// from a related message's number.
    /// </summary>
    public const ushort wCmd = 2000;
    public const bool isTCP = true;

    public override bool IsTcp()
	{
		return isTCP;
	}
	public override void PrepareForResend()
    {
    	msgHead.PrepareResendSeqID();
    }
    public MsgHead msgHead = new MsgHead();

    public CGMobileCopyPlayerRagePointReq()
    {
      msgHead.IncKeyMsgSeq();
    }

    /// <summary>
    /// 历史原因，生字
    /// </summary>
    public bool unuse;


    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write( unuse );
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read( inByteArray, inLen, ref unuse);   
        return true;
    }

    public override ushort GetMsgLen()
    {
        return (ushort)(1 + 20);
    }

}

///购买月卡;
public class CGBuyMonthCardReq : MsgBase
{
    public const ushort wCmd = 1974;
    public const bool isTCP = true;

    public override bool IsTcp()
	{
		return isTCP;
	}
	public override void PrepareForResend()
    {
    	msgHead.PrepareResendSeqID();
    }
    public MsgHead msgHead = new MsgHead();

    public CGBuyMonthCardReq()
    {
      msgHead.IncKeyMsgSeq();
    }

    /// <summary>
    /// 历史原因，生字
    /// </summary>
    public bool unable;


    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write( unable );
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read( inByteArray, inLen, ref unable);   
        return true;
    }

    public override ushort GetMsgLen()
    {
        // One bool body plus 20, the same 21-byte layout as the box info and broadcast requests.
        return (ushort)(1 + 20);
    }
}
