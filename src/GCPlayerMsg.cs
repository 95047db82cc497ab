/// <summary>
/// Defines fixed-layout messages. Each one pairs a numeric command id with a payload that its own
/// MsgHead serializes. A sender fills the public fields and calls GetBytes, which passes the length
/// from GetMsgLen and the command id to SetHead and then writes each field in a fixed order. A
/// receiver calls FromByteArray, which parses the head first and then reads the fields back in that
/// same order. Every GetMsgLen is the payload size plus 20, with strings in fixed-width slots and
/// arrays of a fixed element count, so the length never depends on what the fields contain.
/// </summary>
public class CGBuffOfUnionActivityRecordReq : MsgBase
{
    /// <summary>
    /// Passed to SetHead on every GetBytes call, so each serialized message carries this id
    /// alongside its length.
    /// </summary>
    public const ushort wCmd = 3080;
    public const bool isTCP = true;
    /// <summary>
    /// The only payload field, written as 4 bytes after the head.
    /// </summary>
    public uint unionID;

    public MsgHead msgHead;

    public CGBuffOfUnionActivityRecordReq()
    {
        // Each instance gets its own head, and IncKeyMsgSeq runs once per construction, before any
        // GetBytes call can use the head.
        this.msgHead = new MsgHead();
        this.msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Payload is the 4-byte unionID, so 20 + 4 = 24.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        // SetHead runs before any Write so the head holds the length and command id before payload
        // bytes follow; GetMsgLen must match what the Writes produce.
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(unionID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Reads back exactly the field GetBytes writes, in the same position; returns true on
        // every path without comparing inLen to GetMsgLen.
        this.msgHead.Read(inByteArray, inLen, ref this.unionID);
        return true;
    }

    public override void PrepareForResend()
    {
        // Re-sending goes through the existing head rather than a new object, so the constructor's
        // IncKeyMsgSeq call is not repeated.
        this.msgHead.PrepareResendSeqID();
    }
}

public class GCBuffOfUnionActivityRecordRes : MsgBase
{
    public const ushort wCmd = 3081;
    public const bool isTCP = true;
    /// <summary>
    /// Always exactly 10 slots on the wire whatever the number of meaningful records, because
    /// GetMsgLen multiplies by a fixed 10.
    /// </summary>
    public  BuffOfUnionActivityRecordStruct[] recordList = new BuffOfUnionActivityRecordStruct[10]; // max count 10

    public MsgHead msgHead;

    public GCBuffOfUnionActivityRecordRes()
    {
        // Every slot is filled in the constructor, so the array holds 10 non-null elements before
        // GetBytes writes it or FromByteArray reads into it.
        for (var i = 0; i < 10; i++)
        {
            recordList[i] = new BuffOfUnionActivityRecordStruct();
        }
        this.msgHead = new MsgHead();
        this.msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The fixed count times one element's size, plus 20; for example a 12-byte element gives
        // 10 * 12 + 20 = 140. The cast truncates to 16 bits in an unchecked context, so the total
        // must stay below 65536.
        return (ushort)(10 * BuffOfUnionActivityRecordStruct.GetMsgLen() +  20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The whole array is written as one block, matching the single array Read in
        // FromByteArray.
        msgHead.Write(recordList);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        this.msgHead.Read(inByteArray, inLen, ref this.recordList);
        return true;
    }

    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }
}

public class CGGMConfigVersionReq : MsgBase
{
    public const ushort wCmd = 3082;
    public const bool isTCP = true;
    /// <summary>
    /// Its only role here is to occupy the payload: one bool, which the length of 21 counts as a
    /// single byte.
    /// </summary>
    public bool unable;

    public MsgHead msgHead;

    public CGGMConfigVersionReq()
    {
        this.msgHead = new MsgHead();
        this.msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 20 + 1 byte for the bool.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(unable);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        this.msgHead.Read(inByteArray, inLen, ref this.unable);
        return true;
    }

    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }
}

public class GCGMConfigVersionRes : MsgBase
{
    public const ushort wCmd = 3083;
    public const bool isTCP = true;
    /// <summary>
    /// Single 4-byte payload field, giving the length of 24 below.
    /// </summary>
    public uint versions;

	  public MsgHead msgHead;

	  public GCGMConfigVersionRes()
    {
        this.msgHead = new MsgHead();
        this.msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 20 + 4 bytes for versions.
        return  24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(versions);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // The field is read at the position GetBytes writes it, directly after the head.
        this.msgHead.Read(inByteArray, inLen, ref this.versions);
        return true;
    }

    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }
}

public class GCGainItemDispNotiInBag : MsgBase
{
	public const ushort wCmd = 609;
	public const bool isTCP = true;
    /// <summary>
    /// Fixed at 80 entries on the wire; unused entries are still sent, since the length below
    /// counts all 80.
    /// </summary>
    public ItemNotiInfo[] gainedItems = new ItemNotiInfo[80];

	public MsgHead msgHead;

	public GCGainItemDispNotiInBag()
	{
	    // Fills all 80 slots so the array is fully populated before it is written or read into.
	    for (int i = 0; i < 80; i++)
	    {
	       gainedItems[i] = new ItemNotiInfo();
	    }
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // The inner cast applies to 80 times one element's size before 20 is added; for
            // example 12-byte items give 960 + 20 = 980. Either cast truncates to 16 bits if the
            // value reaches 65536.
            return (ushort)((ushort)(80 * ItemNotiInfo.GetMsgLen()) + 20);
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}

	public override byte[] GetBytes()
	{
	    msgHead.SetHead(GetMsgLen(), wCmd);
		// Writes all 80 entries in index order, the order FromByteArray reads them back.
		msgHead.Write(gainedItems);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        this.msgHead.Read(inByteArray, inLen, ref this.gainedItems);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}
public class CGOneStorePayReceipt : MsgBase
{
	public const ushort wCmd = 1160;
	public const bool isTCP = true;
    /// <summary>
    /// Stored in a fixed 256-byte slot, so the message size does not change with the string's
    /// length.
    /// </summary>
    public string receipt;

	public MsgHead msgHead;
	
	public CGOneStorePayReceipt()
	{
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 20 + the 256-byte receipt slot = 276.
            return 276;
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		// The width 256 given here has to equal the width in FromByteArray's Read, or the string
		// is read from the wrong span.
		msgHead.Write(256, receipt);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Same 256 width as in GetBytes.
        this.msgHead.Read(inByteArray, inLen, 256, ref this.receipt);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}

public class CGAppStorePayReceipt : MsgBase
{
	/// <summary>
	/// Layout, length and serialization are identical to the 1160 message; only this command id
	/// tells the two apart.
	/// </summary>
	public const ushort wCmd = 1161;
	public const bool isTCP = true;
    public string receipt;   //苹果SDK返回的receipt

	public MsgHead msgHead;
	
	public CGAppStorePayReceipt()
	{
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 20 + 256-byte receipt slot, as for the 1160 message.
            return 276;
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		// Fixed width 256, mirrored by the Read below.
		msgHead.Write(256, receipt);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        this.msgHead.Read(inByteArray, inLen, 256, ref this.receipt);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}

public class CGGetRechargePointExchangeInfoReq : MsgBase
{
	public const ushort wCmd = 3104;
	public const bool isTCP = true;
	/// <summary>
	/// Carries no data of its own but still occupies one byte, which the length of 21 accounts for.
	/// </summary>
	public byte nouse;

	public MsgHead msgHead;
	
	public CGGetRechargePointExchangeInfoReq()
	{
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 20 + 1 byte.
            return 21;
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(nouse);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        this.msgHead.Read(inByteArray, inLen, ref this.nouse);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}
public class GCGetRechargePointExchangeInfoRst : MsgBase
{
	public const ushort wCmd = 3105;
	public const bool isTCP = true;
    /// <summary>
    /// Both nested structures are created in the constructor so GetBytes and FromByteArray never
    /// work on a null reference.
    /// </summary>
    public RechargePointActivityInfo activityInfo;
    public RechargePointPlayerInfo playerInfo;

	public MsgHead msgHead;
	
	public GCGetRechargePointExchangeInfoRst()
	{
        this.activityInfo = new RechargePointActivityInfo();
        this.playerInfo = new RechargePointPlayerInfo();
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // Sum of the two nested structures' fixed sizes plus 20; each type reports its own
            // size through a static GetMsgLen.
            return (ushort)(RechargePointActivityInfo.GetMsgLen() + RechargePointPlayerInfo.GetMsgLen() + 20);
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        // activityInfo is written before playerInfo, and FromByteArray reads them in that order.
        msgHead.Write(activityInfo);
        msgHead.Write(playerInfo);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Nested structures are read in the same order GetBytes writes them.
        this.msgHead.Read(inByteArray, inLen, ref this.activityInfo);
        this.msgHead.Read(inByteArray, inLen, ref this.playerInfo);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}

public class CGRechargePointExchangeItemReq : MsgBase
{
	public const ushort wCmd = 3106;
	public const bool isTCP = true;
    /// <summary>
    /// One byte on the wire, so only 0 to 255 can be sent.
    /// </summary>
    public byte index;  //第几个礼包
    public uint usePoint;  //前端计算好的需要消耗的充值点数
    public uint itemID;    //兑换的道具

	public MsgHead msgHead;
	
	public CGRechargePointExchangeItemReq()
	{
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 1 (index) + 4 (usePoint) + 4 (itemID) = 9, plus 20 = 29.
            return 29;
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        // The byte is followed by two 4-byte values; the length of 29 counts no padding between
        // them.
        msgHead.Write(index);
        msgHead.Write(usePoint);
        msgHead.Write(itemID);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Reads index, usePoint and itemID in write order; swapping any two misaligns the ones
        // after it.
        this.msgHead.Read(inByteArray, inLen, ref this.index);
        this.msgHead.Read(inByteArray, inLen, ref this.usePoint);
        this.msgHead.Read(inByteArray, inLen, ref this.itemID);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}

public class GCRechargePointExchangeItemRst : MsgBase
{
	public const ushort wCmd = 3107;
	public const bool isTCP = true;
    /// <summary>
    /// Written before playerInfo, so it occupies the first 4 payload bytes.
    /// </summary>
    public int errorCode;
    public RechargePointPlayerInfo playerInfo;

	public MsgHead msgHead;
	
	public GCRechargePointExchangeItemRst()
	{
        // Created up front so the nested Write and Read have an object to work with.
        this.playerInfo = new RechargePointPlayerInfo();
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 4 bytes for errorCode + the nested structure's size + 20.
            return (ushort)(4 + RechargePointPlayerInfo.GetMsgLen() + 20);
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(errorCode);
        msgHead.Write(playerInfo);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        this.msgHead.Read(inByteArray, inLen, ref this.errorCode);
        // Read after errorCode, as GetBytes writes it.
        this.msgHead.Read(inByteArray, inLen, ref this.playerInfo);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}

public class CGEnterAbyssFirstReq : MsgBase
{
	public const ushort wCmd = 3108;
	public const bool isTCP = true;
    /// <summary>
    /// A single bool kept only to give the message a payload; counted as 1 byte in the length.
    /// </summary>
    public bool unused;	    // 随便哪里来的bool类型的

	public MsgHead msgHead;
	
	public CGEnterAbyssFirstReq()
	{
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 20 + 1 byte.
            return 21;
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(unused);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        this.msgHead.Read(inByteArray, inLen, ref this.unused);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}

public class CGAccountNamePassword : MsgBase
{
	public const ushort wCmd = 3110;
	public const bool isTCP = true;
	/// <summary>
	/// Each string goes into a fixed-width slot given in GetBytes: 60, 20, 32, 32 and 20 bytes in
	/// declaration order.
	/// </summary>
	public string name;	//account cell phone number or email
    public string password;
    public string model;
    public string diveceID;
    public string clientVersion;

	public MsgHead msgHead;
	
	public CGAccountNamePassword()
	{
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 60 + 20 + 32 + 32 + 20 = 164 bytes of string slots, plus 20 = 184.
            return 184;
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        // The widths passed here must match those in FromByteArray field by field, and their total
        // must equal the 164 counted in GetMsgLen.
        msgHead.Write(60, name);
        msgHead.Write(20, password);
        msgHead.Write(32, model);
        msgHead.Write(32, diveceID);
        msgHead.Write(20, clientVersion);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Reads the five strings in write order with the same widths, so each starts at the offset
        // GetBytes put it.
        this.msgHead.Read(inByteArray, inLen, 60, ref this.name);
        this.msgHead.Read(inByteArray, inLen, 20, ref this.password);
        this.msgHead.Read(inByteArray, inLen, 32, ref this.model);
        this.msgHead.Read(inByteArray, inLen, 32, ref this.diveceID);
        this.msgHead.Read(inByteArray, inLen, 20, ref this.clientVersion);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}

public class CGAccountBindPlatformIDReq : MsgBase
{
	public const ushort wCmd = 3111;
	public const bool isTCP = true;
    /// <summary>
    /// 4-byte value written ahead of the string slot.
    /// </summary>
    public int platformType;
    /// <summary>
    /// Sent in a fixed 45-byte slot.
    /// </summary>
    public string platformID;

	public MsgHead msgHead;
	
	public CGAccountBindPlatformIDReq()
	{
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 4 (platformType) + 45 (platformID slot) = 49, plus 20 = 69.
            return 69;
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(platformType);
        // Width 45 here and in the Read below must stay equal.
        msgHead.Write(45, platformID);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        this.msgHead.Read(inByteArray, inLen, ref this.platformType);
        this.msgHead.Read(inByteArray, inLen, 45, ref this.platformID);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}
public class GCAccountBindPlatformIDRst : MsgBase
{
	public const ushort wCmd = 3112;
	public const bool isTCP = true;
	/// <summary>
	/// Only payload field: 4 bytes, giving a length of 24.
	/// </summary>
	public int errorCode;
	public MsgHead msgHead;
	
	public GCAccountBindPlatformIDRst()
	{
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 20 + 4 bytes for errorCode.
            return 24;
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(errorCode);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        this.msgHead.Read(inByteArray, inLen, ref this.errorCode);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}

public class CGTransToIllusion : MsgBase
{
	public const ushort wCmd = 1171;
	public const bool isTCP = true;
	/// <summary>
	/// Single 4-byte payload value.
	/// </summary>
	public uint reqTime;

	public MsgHead msgHead;
	
	public CGTransToIllusion()
	{
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 20 + 4 bytes for reqTime.
            return 24;
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(reqTime);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        this.msgHead.Read(inByteArray, inLen, ref this.reqTime);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}
public class GCTransToIllusion : MsgBase
{
	public const ushort wCmd = 1172;
	public const bool isTCP = true;
	public int opRst;
    /// <summary>
    /// Declared second but written last; the wire order comes from GetBytes, not from declaration
    /// order.
    /// </summary>
    public TransTgtInfo tgtMonsterInfo;
    public uint playerInsID;
	public uint transLastTime;

	public MsgHead msgHead;
	
	public GCTransToIllusion()
	{
        // Created in the constructor so the nested Write and Read have an object to work with.
        this.tgtMonsterInfo = new TransTgtInfo();
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 12 bytes for the three 4-byte values opRst, playerInsID and transLastTime, plus the
            // nested structure's size, plus 20.
            return (ushort)(12 + TransTgtInfo.GetMsgLen() + 20);
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		// Wire order is opRst, playerInsID, transLastTime, then tgtMonsterInfo; FromByteArray
		// mirrors this order.
		msgHead.Write(opRst);
        msgHead.Write(playerInsID);
		msgHead.Write(transLastTime);
		msgHead.Write(tgtMonsterInfo);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        this.msgHead.Read(inByteArray, inLen, ref this.opRst);
        this.msgHead.Read(inByteArray, inLen, ref this.playerInsID);
        this.msgHead.Read(inByteArray, inLen, ref this.transLastTime);
        // The nested structure is read last, after the three 4-byte fields, matching GetBytes.
        this.msgHead.Read(inByteArray, inLen, ref this.tgtMonsterInfo);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}

public class CGTransInfoReq : MsgBase
{
	public const ushort wCmd = 1173;
	public const bool isTCP = true;
    /// <summary>
    /// Single 4-byte field that only gives the message a payload.
    /// </summary>
    public uint reservedInt;

	public MsgHead msgHead;
	
	public CGTransInfoReq()
	{
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 20 + 4 bytes.
            return 24;
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(reservedInt);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        this.msgHead.Read(inByteArray, inLen, ref this.reservedInt);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}
public class GCTransInfoRst : MsgBase
{
	public const ushort wCmd = 1174;
	public const bool isTCP = true;
	public int opRst;
	/// <summary>
	/// Allocated in the constructor so serialization never meets a null reference.
	/// </summary>
	public PlayerTransInfo playerTransInfo;

	public MsgHead msgHead;
	
	public GCTransInfoRst()
	{
        this.playerTransInfo = new PlayerTransInfo();
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 4 bytes for opRst + the nested structure's size + 20.
            return (ushort)(4 + PlayerTransInfo.GetMsgLen() + 20);
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(opRst);
		// Follows opRst, matching the read order in FromByteArray.
		msgHead.Write(playerTransInfo);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        this.msgHead.Read(inByteArray, inLen, ref this.opRst);
        this.msgHead.Read(inByteArray, inLen, ref this.playerTransInfo);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}

public class CGTransOpReq : MsgBase
{
	public const ushort wCmd = 1175;
	public const bool isTCP = true;
	/// <summary>
	/// The payload mixes 4-byte and 1-byte fields in the order GetBytes writes them.
	/// </summary>
	public int opType;
	public byte illustionIndex;
    public uint illustionTypeID;
	public byte illustionSkillIndex;
	public uint illustionSkillTypeID;
	public byte preOpValue;
	public byte postOpValue;
	public uint resTypeID;
	public uint resTypeNum;

	public MsgHead msgHead;
	
	public CGTransOpReq()
	{
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 4 (opType) + 1 + 4 + 1 + 4 + 1 + 1 + 4 + 4 = 24 payload bytes, plus 20 = 44; the
            // count assumes no padding between the mixed widths.
            return 44;
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		// The nine writes must keep this order and these types, since each field's offset depends
		// on the widths of all earlier ones.
		msgHead.Write(opType);
		msgHead.Write(illustionIndex);
		msgHead.Write(illustionTypeID);
		msgHead.Write(illustionSkillIndex);
		msgHead.Write(illustionSkillTypeID);
		msgHead.Write(preOpValue);
		msgHead.Write(postOpValue);
		msgHead.Write(resTypeID);
		msgHead.Write(resTypeNum);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Read order and types mirror GetBytes exactly; changing a field's type changes every
        // later offset and the length in GetMsgLen.
        this.msgHead.Read(inByteArray, inLen, ref this.opType);
        this.msgHead.Read(inByteArray, inLen, ref this.illustionIndex);
        this.msgHead.Read(inByteArray, inLen, ref this.illustionTypeID);
        this.msgHead.Read(inByteArray, inLen, ref this.illustionSkillIndex);
        this.msgHead.Read(inByteArray, inLen, ref this.illustionSkillTypeID);
        this.msgHead.Read(inByteArray, inLen, ref this.preOpValue);
        this.msgHead.Read(inByteArray, inLen, ref this.postOpValue);
        this.msgHead.Read(inByteArray, inLen, ref this.resTypeID);
        this.msgHead.Read(inByteArray, inLen, ref this.resTypeNum);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}
public class GCTransOpRst : MsgBase
{
	public const ushort wCmd = 1176;
	public const bool isTCP = true;
	/// <summary>
	/// Two 4-byte ints followed by eight single-byte fields.
	/// </summary>
	public int opType;
	public int opRst;
	public byte illustionIndex;
	/// <summary>
	/// A byte here, unlike the uint field of the same name in the 1175 message, so only 0 to 255
	/// fits.
	/// </summary>
	public byte illustionTypeID;
	public byte illustionSkillIndex;
	public byte illustionSkillTypeID;
	public byte preOpValue;
	public byte postOpValue;
	public byte resTypeID;
	public byte resTypeNum;

	public MsgHead msgHead;
	
	public GCTransOpRst()
	{
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 4 (opType) + 4 (opRst) + 8 single bytes = 16, plus 20 = 36.
            return 36;
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		// The write sequence fixes each field's offset; FromByteArray must read in the same
		// sequence.
		msgHead.Write(opType);
		msgHead.Write(opRst);
		msgHead.Write(illustionIndex);
		msgHead.Write(illustionTypeID);
		msgHead.Write(illustionSkillIndex);
		msgHead.Write(illustionSkillTypeID);
		msgHead.Write(preOpValue);
		msgHead.Write(postOpValue);
		msgHead.Write(resTypeID);
		msgHead.Write(resTypeNum);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Same order and widths as GetBytes.
        this.msgHead.Read(inByteArray, inLen, ref this.opType);
        this.msgHead.Read(inByteArray, inLen, ref this.opRst);
        this.msgHead.Read(inByteArray, inLen, ref this.illustionIndex);
        this.msgHead.Read(inByteArray, inLen, ref this.illustionTypeID);
        this.msgHead.Read(inByteArray, inLen, ref this.illustionSkillIndex);
        this.msgHead.Read(inByteArray, inLen, ref this.illustionSkillTypeID);
        this.msgHead.Read(inByteArray, inLen, ref this.preOpValue);
        this.msgHead.Read(inByteArray, inLen, ref this.postOpValue);
        this.msgHead.Read(inByteArray, inLen, ref this.resTypeID);
        this.msgHead.Read(inByteArray, inLen, ref this.resTypeNum);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}

public class GCCrossBattleHalidomNoti : MsgBase
{
	public const ushort wCmd = 3113;
	public const bool isTCP = true;
	/// <summary>
	/// The only payload: one nested structure, allocated in the constructor.
	/// </summary>
	public CrossBattleHalidomInfo halidomInfo;

	public MsgHead msgHead;
	
	public GCCrossBattleHalidomNoti()
	{
        this.halidomInfo = new CrossBattleHalidomInfo();
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // The nested structure's fixed size plus 20.
            return (ushort)(CrossBattleHalidomInfo.GetMsgLen() + 20);
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(halidomInfo);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // The head is parsed first, then the nested structure fills the rest.
        this.msgHead.Read(inByteArray, inLen, ref this.halidomInfo);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}
public class GCCrossBattlePlayerInfoNoti : MsgBase
{
	public const ushort wCmd = 3114;
	public const bool isTCP = true;
	/// <summary>
	/// Only payload field; created in the constructor so Write and Read receive a non-null object.
	/// </summary>
	public CrossBattlePlayerInfo playerInfo;

	public MsgHead msgHead;
	
	public GCCrossBattlePlayerInfoNoti()
	{
        this.playerInfo = new CrossBattlePlayerInfo();
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // The nested structure's fixed size plus 20.
            return (ushort)(CrossBattlePlayerInfo.GetMsgLen() + 20);
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(playerInfo);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        this.msgHead.Read(inByteArray, inLen, ref this.playerInfo);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}
public class GCCrossBattlePlaceItemInfoNoti : MsgBase
{
	public const ushort wCmd = 3117;
	public const bool isTCP = true;
	/// <summary>
	/// Always two entries on the wire, matching the factor 2 in GetMsgLen.
	/// </summary>
	public CrossBattlePlaceItemInfo[] placeItemList = new CrossBattlePlaceItemInfo[2];

	public MsgHead msgHead;
	
	public GCCrossBattlePlaceItemInfoNoti()
	{
	    // Fills both slots before any serialization uses them.
	    for (int i = 0; i < 2; i++)
	    {
	        placeItemList[i] = new CrossBattlePlaceItemInfo();
	    }
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 2 times one element's size, plus 20; for example 16-byte items give 32 + 20 = 52.
            return (ushort)((ushort)( 2 * CrossBattlePlaceItemInfo.GetMsgLen()) + 20);
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(placeItemList);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        this.msgHead.Read(inByteArray, inLen, ref this.placeItemList);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}
public class CGCrossBattlePlayerOpReq : MsgBase
{
	public const ushort wCmd = 3115;
	public const bool isTCP = true;
	/// <summary>
	/// Three 4-byte fields, written in declaration order.
	/// </summary>
	public int opType;
	public uint opArg;
	public uint opArg2;

	public MsgHead msgHead;
	
	public CGCrossBattlePlayerOpReq()
	{
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 4 + 4 + 4 = 12 payload bytes, plus 20 = 32.
            return 32;
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(opType);
		msgHead.Write(opArg);
		msgHead.Write(opArg2);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Read order matches the writes in GetBytes: opType, opArg, opArg2.
        this.msgHead.Read(inByteArray, inLen, ref this.opType);
        this.msgHead.Read(inByteArray, inLen, ref this.opArg);
        this.msgHead.Read(inByteArray, inLen, ref this.opArg2);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}
public class GCCrossBattlePlayerOpRst : MsgBase
{
	public const ushort wCmd = 3116;
	public const bool isTCP = true;
	/// <summary>
	/// Single 4-byte result field.
	/// </summary>
	public int errorCode;

	public MsgHead msgHead;
	
	public GCCrossBattlePlayerOpRst()
	{
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 20 + 4 bytes for errorCode.
            return 24;
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(errorCode);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        this.msgHead.Read(inByteArray, inLen, ref this.errorCode);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}
public class GCCrossBattleEndNoti : MsgBase
{
	public const ushort wCmd = 3119;
	public const bool isTCP = true;
	/// <summary>
	/// Written first, ahead of both reward arrays.
	/// </summary>
	public int selfGroupResult;
	/// <summary>
	/// Fixed four entries per array; both arrays are always sent in full.
	/// </summary>
	public CrossBattleEndRewardItem[] winRewards = new CrossBattleEndRewardItem[4];
	public CrossBattleEndRewardItem[] loseRewards = new CrossBattleEndRewardItem[4];

	public MsgHead msgHead;
	
	public GCCrossBattleEndNoti()
	{
	    // Both arrays are filled completely so every one of the eight entries exists before
	    // serialization.
	    for (int i = 0; i < 4; i++)
	    {
	        winRewards[i] = new CrossBattleEndRewardItem();
	    }
	    for (int i = 0; i < 4; i++)
        {
            loseRewards[i] = new CrossBattleEndRewardItem();
        }
		this.msgHead = new MsgHead();
		this.msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()
		{
            // 4 (selfGroupResult) + 4 items + 4 items + 20; for example 8-byte items give 4 + 32 +
            // 32 + 20 = 88.
            return (ushort)(4 + (ushort)(4 * CrossBattleEndRewardItem.GetMsgLen()) + (ushort)(4 * CrossBattleEndRewardItem.GetMsgLen()) + 20);
		}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		// Order is result, then winRewards, then loseRewards; the two arrays have the same type
		// and size, so swapping them would go unnoticed in the bytes.
		msgHead.Write(selfGroupResult);
		msgHead.Write(winRewards);
	    msgHead.Write(loseRewards);
		return msgHead.innerBuf ;
	}
	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        this.msgHead.Read(inByteArray, inLen, ref this.selfGroupResult);
        // winRewards is read before loseRewards, matching the write order.
        this.msgHead.Read(inByteArray, inLen, ref this.winRewards);
        this.msgHead.Read(inByteArray, inLen, ref this.loseRewards);
        return true;
    }
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
}
