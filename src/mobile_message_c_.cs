//背包

public class GCItemStoneCompositeRst : MsgBase
{
/// <summary>
/// Passed with GetMsgLen() to SetHead at the start of GetBytes, so this number is what marks the
/// message type in the header it builds.
/// </summary>
public const ushort wCmd=1340	;	//协议大类
/// <summary>
/// Every class in this file sets isTCP to true, and each IsTcp override returns this constant
/// unchanged.
/// </summary>
public const bool isTCP  = true ;
//base data
public int				itemRst			;	//合石结果
public int				region			;	//包裹类型
public byte				slot			;	//包裹位置
//union data
public ItemInMsg_CSharp			item = new ItemInMsg_CSharp()		;//新物品

	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();

	/// <summary>
	/// The constructor calls IncKeyMsgSeq on this instance's own head. Any object created here goes
	/// through that call once, including one made only to be filled by FromByteArray.
	/// </summary>
	public GCItemStoneCompositeRst()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	/// <summary>
	/// The 9 is the fixed fields: itemRst 4 + region 4 + slot 1. The item's static size and 20 are
	/// added to that. Every GetMsgLen in this file adds the same 20 to its field bytes, so a new
	/// field must also be added to this sum.
	/// </summary>
	public override ushort GetMsgLen()
	{
	return (ushort)(9+ItemInMsg_CSharp.GetMsgLen()+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	/// <summary>
	/// SetHead runs before any field write and takes the total length and the command. Fields then
	/// go out in the order itemRst, region, slot, item. FromByteArray must read in exactly this
	/// order, or every later field lands in the wrong place.
	/// </summary>
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( itemRst );
	msgHead.Write( region );
	msgHead.Write( slot );
	msgHead.Write( item );
	return msgHead.innerBuf;
	}
	
	/// <summary>
	/// The head is parsed first and is the only call given arrOffset. The four reads after it take
	/// only the array and inLen and mirror the write order. The method returns true in every case;
	/// no read result is inspected.
	/// </summary>
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  itemRst );
	msgHead.Read( inByteArray,inLen,ref  region );
	msgHead.Read( inByteArray,inLen,ref  slot );
	msgHead.Read( inByteArray,inLen,ref  item );
	return true;
	}
	
	/// <summary>
	/// Resending goes through the head's PrepareResendSeqID. The constructor's IncKeyMsgSeq call is
	/// not repeated here.
	/// </summary>
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
};



/// <summary>
/// The request sends a dress region and slot with an isOn flag under command 1341. The result class
/// below uses 1342 and carries the same three fields back.
/// </summary>
public class CGMobileDressOnoffReq : MsgBase
{
public const ushort wCmd=1341	;	//协议大类
public const bool isTCP  = true ;
//base data
public int				region			;	//扮装包裹类别
public byte				slot			;	//扮装位置
public bool				isOn				;	//true:穿上;false:脱下
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();

	public CGMobileDressOnoffReq()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	// This length is a literal rather than a sum. It is region 4 + slot 1 + isOn 1 = 6 field bytes
	// plus the usual 20, so it must be changed by hand if a field is added.
	return 26;
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	/// <summary>
	/// The write order region, slot, isOn must match both the 6 bytes counted in GetMsgLen and the
	/// read order in FromByteArray.
	/// </summary>
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( region );
	msgHead.Write( slot );
	msgHead.Write( isOn );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  region );
	msgHead.Read( inByteArray,inLen,ref  slot );
	msgHead.Read( inByteArray,inLen,ref  isOn );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
	};

	
	
/// <summary>
/// The result echoes region, slot and isOn, then adds an int result and the updated item. That
/// gives 10 fixed bytes before the item.
/// </summary>
public class GCMobileDressOnoffRst : MsgBase
{
public const ushort wCmd=1342	;	//协议大类
public const bool isTCP  = true ;
//base data
public int				region			;	//扮装包裹类别
public byte				slot			;	//扮装位置
public bool				isOn				;	//true:穿上;false:脱下
public int				rst			;	//卸装的结果，只有isOn为false的时候有意义！
//union data
public ItemInMsg_CSharp			item = new ItemInMsg_CSharp()		;//扮装 最新的物品信息。
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public GCMobileDressOnoffRst()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	// The 10 is region 4 + slot 1 + isOn 1 + rst 4. With the item's static size and 20 added, the
	// total grows whenever ItemInMsg_CSharp.GetMsgLen() does.
	return (ushort)(10+ItemInMsg_CSharp.GetMsgLen()+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( region );
	msgHead.Write( slot );
	msgHead.Write( isOn );
	// rst is written whatever isOn holds, so the byte layout stays the same for putting on and
	// taking off.
	msgHead.Write( rst );
	msgHead.Write( item );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  region );
	msgHead.Read( inByteArray,inLen,ref  slot );
	msgHead.Read( inByteArray,inLen,ref  isOn );
	msgHead.Read( inByteArray,inLen,ref  rst );
	msgHead.Read( inByteArray,inLen,ref  item );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
}
	

	
/// <summary>
/// The notification has no isOn field. Its fixed part is therefore region 4 + slot 1 + rst 4 = 9
/// bytes, one less than the on/off result.
/// </summary>
public class GCMobileDressChangeNtf : MsgBase
{
public const ushort wCmd=1343	;	//协议大类
public const bool isTCP  = true ;
//base data
public int				region			;	//扮装包裹类别
public byte				slot			;	//扮装位置
//改变结果
public int				rst			;	//改变的结果
//union data

public ItemInMsg_CSharp item = new ItemInMsg_CSharp()		;//扮装 最新的物品信息。
  
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();

	public GCMobileDressChangeNtf()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	// 9 + item size + 20. For example, an item size of 50 would give 79 bytes in total.
	return (ushort)(9+ItemInMsg_CSharp.GetMsgLen()+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( region );
	msgHead.Write( slot );
	msgHead.Write( rst );
	msgHead.Write( item );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  region );
	msgHead.Read( inByteArray,inLen,ref  slot );
	msgHead.Read( inByteArray,inLen,ref  rst );
	msgHead.Read( inByteArray,inLen,ref  item );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
	
};

//人物

public class CGMobileModifyRoleNameReq : MsgBase
{
/// <summary>
/// The role messages use commands 913–917, apart from the item, mail and shop ranges used elsewhere
/// in this file.
/// </summary>
public const ushort wCmd=913	;	//协议大类
public const bool isTCP  = true ;
//base data
public string			newName		;	//修改为新的名字
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public CGMobileModifyRoleNameReq()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	// The name always takes a fixed 26 bytes, whatever its string length, so the total is always
	// 26 + 20 = 46.
	return (ushort)(26+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	// The width 26 passed to Write must equal the 26 in GetMsgLen and in the Read call in
	// FromByteArray. Changing only one of them would shift the layout.
	msgHead.Write( 26,newName );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,26,ref  newName );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
};



/// <summary>
/// The name is written before the 4-byte result here. The shop rename result later in the file
/// writes the result first, so the two layouts are not interchangeable.
/// </summary>
public class GCMobileModifyRoleNameRst : MsgBase
{
public const ushort wCmd=914	;	//协议大类
public const bool isTCP  = true ;
//base data
public string			newName		;	//修改为新的名字
public int				rst;	//修改结果
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public GCMobileModifyRoleNameRst()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	// The fixed 26-byte name + rst 4 + 20 = 50 bytes.
	return (ushort)(26+4+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( 26,newName );
	msgHead.Write( rst );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,26,ref  newName );
	msgHead.Read( inByteArray,inLen,ref  rst );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
};



/// <summary>
/// The notification is a single int result: 4 + 20 = 24 bytes. No request class in this file
/// carries command 915.
/// </summary>
public class GCMobileBindPlatformAccountNtf : MsgBase
{
public const ushort wCmd=915	;	//协议大类
public const bool isTCP  = true ;
//base data
public int				rst;	//绑定结果
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public GCMobileBindPlatformAccountNtf()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	return (ushort)(4+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( rst );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  rst );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
};



/// <summary>
/// The only payload is one bool that is still serialized, so the message is 1 + 20 = 21 bytes.
/// </summary>
public class CGMobileAbandonRolesReq : MsgBase
{
public const ushort wCmd=916	;	//协议大类
public const bool isTCP  = true ;
//base data
public bool				unusedArg			;	//没什么作用
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public CGMobileAbandonRolesReq()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	// One byte for the bool field.
	return (ushort)(1+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( unusedArg );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  unusedArg );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
};



/// <summary>
/// The result is a bool, so it takes 1 byte, not the 4-byte int used by most other results here.
/// </summary>
public class GCMobileAbandonRolesRst : MsgBase
{
public const ushort wCmd=917	;	//协议大类
public const bool isTCP  = true ;
//base data
public bool				abandonSucc		;	//是否放弃成功
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public GCMobileAbandonRolesRst()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	return (ushort)(1+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( abandonSucc );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  abandonSucc );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
};
	
	
//邮件
	
public class CGMobileGetMailListReq : MsgBase
{
/// <summary>
/// The mail messages use commands 1536–1544.
/// </summary>
public const ushort wCmd=1536	;	//协议大类
public const bool isTCP  = true ;
//base data
public byte				nullArg			;	//没什么作用
	
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	/// <summary>
	/// Nothing but the sequence call runs here; the byte field keeps its default of 0 unless the
	/// caller sets it.
	/// </summary>
	public CGMobileGetMailListReq()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	// The placeholder byte counts as 1, giving 21 bytes.
	return (ushort)(1+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( nullArg );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  nullArg );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
};


/// <summary>
/// The mail list result always carries a fixed block of 25 brief entries plus a page index and a
/// last-page flag.
/// </summary>
public class GCMobileGetMailListRst : MsgBase
{
public const ushort wCmd=1537	;	//协议大类
public const bool isTCP  = true ;
//base data
public byte				pageIndex			;	//邮件分页，一页25封邮件
public bool				isLastPage		;	//是否是最后一页
/// <summary>
/// The 25 here must agree with the constructor's loop bound and the 25 in GetMsgLen. If any one
/// changes alone, the counted size and the serialized array stop matching.
/// </summary>
public MuxMailBriefInfo[]	mails =new MuxMailBriefInfo[25]		;	//邮件详情
    //以下是框架代码了
    //head
    public MsgHead msgHead = new MsgHead();
	
	/// <summary>
	/// All 25 slots are filled with new objects before IncKeyMsgSeq. After construction no element
	/// is null, whether the message is being sent or filled from bytes.
	/// </summary>
	public GCMobileGetMailListRst()
	{
	for(int i=0;i<25;i++)
		{
		//无法构造对象init向量
		mails[i] = new MuxMailBriefInfo();	//邮件详情.自动初始化{}
		}
		
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	// Each brief entry is counted 25 times, even for a page with fewer mails. With a brief size of
	// 40 the total would be 1 + 1000 + 1 + 20 = 1022. The inner ushort cast cuts the product to 16
	// bits before it is added.
	return (ushort)(1+(ushort)(25*MuxMailBriefInfo.GetMsgLen())+1+20)	;
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	/// <summary>
	/// The wire order is pageIndex, then the whole mails array, then isLastPage. The flag follows
	/// the array, unlike the declaration order, and FromByteArray reads the same way.
	/// </summary>
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( pageIndex );
	msgHead.Write( mails );
	msgHead.Write( isLastPage );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  pageIndex );
	msgHead.Read( inByteArray,inLen,ref  mails );
	msgHead.Read( inByteArray,inLen,ref  isLastPage );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
};



/// <summary>
/// The request carries just the 4-byte uint mail id.
/// </summary>
public class CGMobileReadMailReq : MsgBase
{
public const ushort wCmd=1538	;	//协议大类
public const bool isTCP  = true ;
//base data
public uint				mailId			;	//邮件id
	
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public CGMobileReadMailReq()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	// uint mailId 4 + 20 = 24 bytes.
	return (ushort)(4+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( mailId );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  mailId );
	return true;
	}

	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
};


/// <summary>
/// The read result carries the id, the full mail body and a bool result.
/// </summary>
public class GCMobileReadMailRst : MsgBase
{
public const ushort wCmd=1539	;	//协议大类
public const bool isTCP  = true ;
//base data
public uint				mailId			;	//邮件id
public bool				rst			;	//是否拉取邮件成功
//union data
public MuxMail_CSharp				mail = new MuxMail_CSharp()		;	//邮件内容
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public GCMobileReadMailRst()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	// mailId 4 + mail body size + rst 1 + 20.
	return (ushort)(4+MuxMail_CSharp.GetMsgLen()+1+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	/// <summary>
	/// rst is written after the mail body even though it is declared before it. A reader has to
	/// skip the whole body to reach the flag.
	/// </summary>
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( mailId );
	msgHead.Write( mail );
	msgHead.Write( rst );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  mailId );
	msgHead.Read( inByteArray,inLen,ref  mail );
	msgHead.Read( inByteArray,inLen,ref  rst );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
}



/// <summary>
/// The attachment request is laid out byte for byte like the read and delete requests; only the
/// command number differs.
/// </summary>
public class CGMobilePickMailAttachmentReq : MsgBase
{
public const ushort wCmd=1540	;	//协议大类
public const bool isTCP  = true ;
//base data
public uint				mailId			;	//邮件id
	
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public CGMobilePickMailAttachmentReq()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	return (ushort)(4+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( mailId );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  mailId );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
	};



	
	
/// <summary>
/// The result int comes before the mail id here. The delete result below uses the opposite order,
/// mailId first.
/// </summary>
public class GCMobilePickMailAttachmentRst : MsgBase
{
public const ushort wCmd=1541	;	//协议大类
public const bool isTCP  = true ;
//base data
public int				rst			;	//邮件点领取后的结果
public uint				mailId			;	//邮件id
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public GCMobilePickMailAttachmentRst()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	/// <summary>
	/// rst 4 + mailId 4 + 20 = 28 bytes.
	/// </summary>
	public override ushort GetMsgLen()
	{
	return (ushort)(4+4+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( rst );
	msgHead.Write( mailId );
	return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  rst );
	msgHead.Read( inByteArray,inLen,ref  mailId );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
};



public class CGMobileDeleteMailReq : MsgBase
{
public const ushort wCmd=1542	;	//协议大类
public const bool isTCP  = true ;
//base data
public uint				mailId			;	//邮件id
	//以下是框架代码了
 //head
 public MsgHead msgHead = new MsgHead();
	
	public CGMobileDeleteMailReq()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	return (ushort)(4+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( mailId );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  mailId );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
	};



	
	
/// <summary>
/// The delete result has the id first, then the int result; the total is also 28 bytes.
/// </summary>
public class GCMobileDeleteMailRst : MsgBase
{
public const ushort wCmd=1543	;	//协议大类
public const bool isTCP  = true ;
//base data
public uint				mailId			;	//邮件id
public int				deleteRst		;	//是否删除成功
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public GCMobileDeleteMailRst()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	return (ushort)(4+4+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( mailId );
	msgHead.Write( deleteRst );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  mailId );
	msgHead.Read( inByteArray,inLen,ref  deleteRst );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
	}



	
	
/// <summary>
/// The notification is one brief entry with no other fields. It uses the same
/// MuxMailBriefInfo.GetMsgLen as each of the 25 slots in the mail list.
/// </summary>
public class GCMobileNewMailNtf : MsgBase
{
public const ushort wCmd=1544	;	//协议大类
public const bool isTCP  = true ;
//base data
public MuxMailBriefInfo				newMail = new MuxMailBriefInfo()		;	//新邮件信息
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public GCMobileNewMailNtf()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	return (ushort)(MuxMailBriefInfo.GetMsgLen()+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( newMail );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  newMail );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
};

	
	
//寄售
public class CGMobileOpenConsignmentReq : MsgBase
{
/// <summary>
/// The consignment shop messages use commands 1548–1557.
/// </summary>
public const ushort wCmd=1548	;	//协议大类
public const bool isTCP  = true ;
//base data
public uint				nullArg			;	//没什么作用；
	//以下是框架代码了
//head
	public MsgHead msgHead = new MsgHead();
	
	public CGMobileOpenConsignmentReq()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	// This placeholder is a uint, so it counts as 4 bytes, unlike the 1-byte placeholder in the
	// mail list request.
	return (ushort)(4+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( nullArg );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  nullArg );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
	};



	
	
/// <summary>
/// A single int result of 4 + 20 = 24 bytes.
/// </summary>
public class GCMobileOpenConsignmentRst : MsgBase
{
public const ushort wCmd=1549	;	//协议大类
public const bool isTCP  = true ;
//base data
public int				rst;	//开张的结果
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public GCMobileOpenConsignmentRst()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	return (ushort)(4+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( rst );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  rst );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
}



//获取专卖店物品的内容
public class CGMobileGetShopDetailInfoReq : MsgBase
{
/// <summary>
/// The request names one shop by id and also carries a fixed list of 8 ids and a bool, always
/// sending all of them.
/// </summary>
public const ushort wCmd=1550	;	//协议大类
public const bool isTCP  = true ;
//base data
public uint				nShopId	;//某个专卖店的ID
//shoplist大小8
public uint[]			shopList=new uint[8]		;//专卖店的列表ID，为nShopId==0的时候有效，一次性拉取全部专卖店内容
public bool				singleShop	;//是否是单个店铺的内容，默认为false
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public CGMobileGetShopDetailInfoReq()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	// nShopId 4 + 8 uints × 4 = 32 + singleShop 1 + 20 = 57 bytes.
	return (ushort)(4+4*8+1+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( nShopId );
	// The whole array is written. shopList has to keep exactly 8 entries for the bytes to match
	// the 32 counted in GetMsgLen.
	msgHead.Write( shopList );
	msgHead.Write( singleShop );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  nShopId );
	msgHead.Read( inByteArray,inLen,ref  shopList);
	msgHead.Read( inByteArray,inLen,ref  singleShop );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
};



	
	
		
/// <summary>
/// The shop detail result may be one of several messages; isEnd is the last field read and marks
/// whether the content is complete.
/// </summary>
public class GCMobileGetShopDetailInfoRst : MsgBase
{
public const ushort wCmd=1551	;	//协议大类
public const bool isTCP  = true ;
//base data
public bool				success		;//请求是否成功
public uint				nShopId	;//某个专卖店的ID
public string			shopName	;//某个专卖店的名字
//union data
public ConsignmentShopDetailInfo				detailInfo = new ConsignmentShopDetailInfo()		;//结果集（摊位主人、是否宠物专卖店、全部摊位上架物品的详细内容）
public bool				singleShop	;//是否是单个店铺的内容，默认为false
public bool				isEnd		;	//是否传输完全部内容
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public GCMobileGetShopDetailInfoRst()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	// success 1 + nShopId 4 + name 26 + detail size + singleShop 1 + isEnd 1 + 20, which is 53
	// plus the detail size.
	return (ushort)(1+4+26+ConsignmentShopDetailInfo.GetMsgLen()+1+1+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( success);
	msgHead.Write( nShopId );
	// The shop name uses the same fixed 26-byte width as the role and shop rename messages.
	msgHead.Write( 26,shopName);
	msgHead.Write( detailInfo );
	msgHead.Write( singleShop );
	msgHead.Write( isEnd );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  success );
	msgHead.Read( inByteArray,inLen,ref  nShopId );
	msgHead.Read( inByteArray,inLen,26,ref  shopName);
	msgHead.Read( inByteArray,inLen,ref  detailInfo );
	msgHead.Read( inByteArray,inLen,ref  singleShop );
	msgHead.Read( inByteArray,inLen,ref  isEnd );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
}



//改名字
public class CGMobileModifyShopNameReq : MsgBase
{
/// <summary>
/// The shop rename request has the same layout as the role rename request: one 26-byte name, 46
/// bytes in total.
/// </summary>
public const ushort wCmd=1552	;	//协议大类
public const bool isTCP  = true ;
//base data
public string			newName		;	//修改为新的名字
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public CGMobileModifyShopNameReq()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	return (ushort)(26+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( 26,newName );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,26,ref  newName );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
};



	
	
/// <summary>
/// The result int comes before the name here, the reverse of the role rename result.
/// </summary>
public class GCMobileModifyShopNameRst : MsgBase
{
public const ushort wCmd=1553	;	//协议大类
public const bool isTCP  = true ;
//base data
public int				rst;	//修改结果
public string			newName		;	//修改为新的名字
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public GCMobileModifyShopNameRst()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	// rst 4 + name 26 + 20 = 50 bytes.
	return (ushort)(4+26+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	// The written order rst, then name, must match the read order in FromByteArray below.
	msgHead.Write( rst );
	msgHead.Write( 26,newName );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  rst );
	msgHead.Read( inByteArray,inLen,26,ref  newName );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
};



	
	
//获取8个专卖店的名字和id
public class CGMobileGetOtherShopListReq : MsgBase
{
/// <summary>
/// A 1-byte flag is the only payload. The result class echoes the same flag back under command
/// 1555.
/// </summary>
public const ushort wCmd=1554	;	//协议大类
public const bool isTCP  = true ;
//base data
public bool				clientFlag		;	//true:从buy中调用;外部调用为false;
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public CGMobileGetOtherShopListReq()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	return (ushort)(1+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( clientFlag );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  clientFlag );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
};



	
	
public class GCMobileGetOtherShopListRst : MsgBase
{
public const ushort wCmd=1555	;	//协议大类
public const bool isTCP  = true ;
//base data
public bool				clientFlag		;	//true:从buy中调用;外部调用为false;
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	//shoplist大小8
	public ConsignmentShopBriefInfo[]			shopList =new ConsignmentShopBriefInfo[8]		;//其他8个专卖店的简单信息
	/// <summary>
	/// All 8 shopList slots are created before IncKeyMsgSeq, so none is null when the array is
	/// written or read.
	/// </summary>
	public GCMobileGetOtherShopListRst()
	{
	for(int i=0;i<8;i++)
		{
		//无法构造对象init向量
		shopList[i] = new ConsignmentShopBriefInfo();	//其他8个专卖店的简单信息.自动初始化{}
		}
		
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	// 1 + 8 × brief size + 20. The inner ushort cast cuts the product to 16 bits, as in the mail
	// list.
	return (ushort)(1+(ushort)(8*ConsignmentShopBriefInfo.GetMsgLen())+20)	;
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( clientFlag );
	// The wire order is clientFlag, then shopList, whatever order the fields are declared in.
	msgHead.Write( shopList );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  clientFlag );
	msgHead.Read( inByteArray,inLen,ref  shopList );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
}



//物品上架下架
public class CGMobileShopItemOnOffReq : MsgBase
{
/// <summary>
/// The request moves an item between a bag slot and one of the shops, with a count and a price.
/// </summary>
public const ushort wCmd=1556	;	//协议大类
public const bool isTCP  = true ;
//base data
public bool				isOn			;	//是否上架本物品
public int				bagType		;	//来源
public byte				slot			;	//需要上架或者下架的物品槽位
/// <summary>
/// This is the only ushort field serialized in this file, so it adds 2 bytes to the size sum.
/// </summary>
public ushort				itemCount		;	//多叠物品的数量 默认为1
public byte				shopIdx		;	//指定物品放到哪个专卖店处上架0~7
public uint				price			;	//上架价格:100铜钱一注
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public CGMobileShopItemOnOffReq()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	// Each term follows the write order: isOn 1 + bagType 4 + slot 1 + itemCount 2 + shopIdx 1 +
	// price 4 = 13, plus 20 = 33 bytes.
	return (ushort)(1+4+1+2+1+4+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( isOn );
	msgHead.Write( bagType );
	msgHead.Write( slot );
	msgHead.Write( itemCount );
	msgHead.Write( shopIdx );
	msgHead.Write( price );
	return msgHead.innerBuf;
	}
	/// <summary>
	/// The reads follow GetBytes field for field. A field added to one method and not the other
	/// would misplace every field after it.
	/// </summary>
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  isOn );
	msgHead.Read( inByteArray,inLen,ref  bagType );
	msgHead.Read( inByteArray,inLen,ref  slot );
	msgHead.Read( inByteArray,inLen,ref  itemCount);
	msgHead.Read( inByteArray,inLen,ref  shopIdx );
	msgHead.Read( inByteArray,inLen,ref  price );
	return true;
	}
	
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
};



	
	
/// <summary>
/// The result echoes the bag type, slot and shop index and adds rst and a time value.
/// </summary>
public class GCMobileShopItemOnOffRst : MsgBase
{
public const ushort wCmd=1557	;	//协议大类
public const bool isTCP  = true ;
//base data
public int				rst;	//上架或者下架的结果
public bool				isOn			;	//上架还是下架
public int				bagType		;	//来源
public byte				slot			;	//槽位
public byte				shopIdx		;	//仓库位置0~7
/// <summary>
/// leftTime is written and read whatever isOn holds, so the layout is the same for both directions.
/// </summary>
public uint				leftTime		;	//如果是上架，返回上架的剩余时间
	//以下是框架代码了
	//head
	public MsgHead msgHead = new MsgHead();
	
	public GCMobileShopItemOnOffRst()
	{
	msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
	// rst 4 + isOn 1 + bagType 4 + slot 1 + shopIdx 1 + leftTime 4 = 15, plus 20 = 35 bytes.
	return (ushort)(4+1+4+1+1+4+20);
	}
	
	public override bool IsTcp()
	{
	return isTCP;
	}
	
	public override byte[] GetBytes()
	{
	msgHead.SetHead(GetMsgLen(), wCmd);
	msgHead.Write( rst );
	msgHead.Write( isOn );
	msgHead.Write( bagType );
	msgHead.Write( slot );
	msgHead.Write( shopIdx );
	msgHead.Write( leftTime );
	return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
	msgHead.HeadFromByte (inByteArray,arrOffset,inLen);
	msgHead.Read( inByteArray,inLen,ref  rst );
	msgHead.Read( inByteArray,inLen,ref  isOn );
	msgHead.Read( inByteArray,inLen,ref  bagType );
	msgHead.Read( inByteArray,inLen,ref  slot );
	msgHead.Read( inByteArray,inLen,ref  shopIdx );
	msgHead.Read( inByteArray,inLen,ref  leftTime );
	return true;
	}
	
	/// <summary>
	/// Like every class here, resending only calls the head's PrepareResendSeqID and leaves the
	/// payload fields untouched.
	/// </summary>
	public override void PrepareForResend()
	{
	msgHead.PrepareResendSeqID();
	}
}
