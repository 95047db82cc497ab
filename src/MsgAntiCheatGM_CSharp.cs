
//玩家基础数据
public class AW_QueryRoleInfoRst_Basic : MsgBase
{
	/// <summary>
	/// Command id that SetHead stamps into the header in GetBytes. The values in this file are all
	/// distinct: 32800 through 32815, then 32875, 32878 and 32879. A new message needs an unused
	/// value.
	/// </summary>
	public const ushort wCmd = 32800;	//typedef unsigned short WORD
	/// <summary>
	/// IsTcp returns this constant, and every class in this file sets it to true.
	/// </summary>
	public const bool isTCP = true;
	
	/// <summary>
	/// Fixed-width text field. Write and Read are both given 60 for it, and GetMsgLen also counts
	/// 60, so a width change must be made in all three places.
	/// </summary>
	public string		web_user;
	/// <summary>
	/// Created at construction so that Write and Read always get a live object. Its byte size comes
	/// from the static GMQryRoleInfoRst_BasicInfo.GetMsgLen, not from this instance.
	/// </summary>
	public GMQryRoleInfoRst_BasicInfo		basicInfo = new GMQryRoleInfoRst_BasicInfo();
	public string		sn_code;
	public int		response_code;
	/// <summary>
	/// Each message owns its own MsgHead. It carries the header and the innerBuf that GetBytes
	/// returns, and it holds the read and write position between calls.
	/// </summary>
	public MsgHead msgHead = new MsgHead(); // 消息头

	/// <summary>
	/// Runs IncKeyMsgSeq once per new instance. Sending the same object again goes through
	/// PrepareForResend instead, so the constructor step is not repeated.
	/// </summary>
	public AW_QueryRoleInfoRst_Basic() : base()	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// The wire size is the sum of the fixed field widths, in the same order that GetBytes writes
	/// them, plus a 20-byte message tail. No field in GetBytes writes that tail. The cast to ushort
	/// keeps only the low 16 bits, so a total above 65535 would wrap.
	/// </summary>
	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+GMQryRoleInfoRst_BasicInfo.GetMsgLen() 			//  玩家角色信息数据 
			+25																	// 25 SN
			+4																	// returncode for response
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		// SetHead must run before any Write, because it takes the full length from GetMsgLen and
		// the command id. The Write calls that follow take no offset, so they rely on msgHead to
		// advance its own position from one call to the next.
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		msgHead.Write (basicInfo);
		msgHead.Write (25,	sn_code);
		// The 4-byte result code comes after the 25-byte SN in every role-query result. The mail
		// and online results further down place it earlier.
		msgHead.Write (this.response_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		// HeadFromByte is the only call that receives arrOffset. Every later Read gets only the
		// array and inLen, so the field order here must mirror GetBytes exactly, or every later
		// field shifts.
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read(inByteArray, inLen, ref basicInfo);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		msgHead.Read(inByteArray, inLen, ref response_code);
		// The return value is true in every case. This method does no length check of its own and
		// only passes inLen along to each Read.
		return true;
	}

	/// <summary>
	/// Call this before sending this same object again. It delegates to msgHead.PrepareResendSeqID
	/// and leaves the payload fields untouched.
	/// </summary>
	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}

//玩家占星系统
public class AW_QueryRoleInfoRst_AstrologySys : MsgBase
{
	/// <summary>
	/// Same layout pattern as the basic-info result, with an 8-byte role id added before the
	/// payload.
	/// </summary>
	public const ushort wCmd = 32801;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	/// <summary>
	/// An 8-byte ulong, matching the +8 in GetMsgLen. It is written straight after the 60-byte
	/// account field.
	/// </summary>
	public ulong		roleUid;
	/// <summary>
	/// Allocated up front so that Read has an instance to fill. Its size comes from the static
	/// PlayerAstrologySys.GetMsgLen.
	/// </summary>
	public PlayerAstrologySys		astrologySys = new PlayerAstrologySys();
	public string		sn_code;
	public int		response_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public AW_QueryRoleInfoRst_AstrologySys() : base()	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Layout is 60 + 8 + astrology block + 25 + 4 + 20. The fixed part alone is 117 bytes, and the
	/// block adds its own static size on top.
	/// </summary>
	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+8																	// 8 玩家角色唯一ID
			+PlayerAstrologySys.GetMsgLen() 			//  玩家角色占星系统 
			+25																	// 25 SN
			+4																	// returncode for response
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		// roleUid sits between the account name and the payload on write. FromByteArray reads it
		// at the same point.
		msgHead.Write (roleUid);
		msgHead.Write (astrologySys);
		msgHead.Write (25,	sn_code);
		msgHead.Write (this.response_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read (inByteArray, inLen,			ref roleUid);
		msgHead.Read(inByteArray, inLen, ref astrologySys);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		msgHead.Read(inByteArray, inLen, ref response_code);
		return true;
	}

	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}

//玩家宠物系统
public class AW_QueryRoleInfoRst_PetInfo : MsgBase
{
	/// <summary>
	/// The pet-system result follows the same shape as the astrology result, with a DBPetInfo
	/// payload.
	/// </summary>
	public const ushort wCmd = 32802;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	public ulong		roleUid;
	/// <summary>
	/// Its size enters GetMsgLen through DBPetInfo.GetMsgLen, so a change to that struct changes
	/// this message's length automatically.
	/// </summary>
	public DBPetInfo		petInfo = new DBPetInfo();
	public string		sn_code;
	public int		response_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public AW_QueryRoleInfoRst_PetInfo() : base()	{
		msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+8																	// 8 玩家角色唯一ID
			+DBPetInfo.GetMsgLen() 			//  玩家角色宠物系统 
			+25																	// 25 SN
			+4																	// returncode for response
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		msgHead.Write (roleUid);
		msgHead.Write (petInfo);
		msgHead.Write (25,	sn_code);
		msgHead.Write (this.response_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read (inByteArray, inLen,			ref roleUid);
		msgHead.Read(inByteArray, inLen, ref petInfo);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		msgHead.Read(inByteArray, inLen, ref response_code);
		return true;
	}

	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}

//玩家魔法系统
public class AW_QueryRoleInfoRst_MayaSys : MsgBase
{
	/// <summary>
	/// Differs from the other single-payload results by adding a 4-byte int, posType, between the
	/// role id and the payload.
	/// </summary>
	public const ushort wCmd = 32803;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	public ulong		roleUid;
	/// <summary>
	/// A 4-byte int counted as +4 in GetMsgLen. It must stay between roleUid and limb in both
	/// GetBytes and FromByteArray.
	/// </summary>
	public int		posType;
	public LimbGroupInMayaSys		limb = new LimbGroupInMayaSys();
	public string		sn_code;
	public int		response_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public AW_QueryRoleInfoRst_MayaSys() : base()	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Layout is 60 + 8 + 4 + LimbGroupInMayaSys size + 25 + 4 + 20, so the fixed part is 121
	/// bytes.
	/// </summary>
	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+8																	// 8 玩家角色唯一ID
			+4																	// 4 武友类型
			+LimbGroupInMayaSys.GetMsgLen() 			//  玩家角色魔法系统 
			+25																	// 25 SN
			+4																	// returncode for response
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		msgHead.Write (roleUid);
		msgHead.Write (posType);
		msgHead.Write (limb);
		msgHead.Write (25,	sn_code);
		msgHead.Write (this.response_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read (inByteArray, inLen,			ref roleUid);
		msgHead.Read (inByteArray, inLen,			ref posType);
		msgHead.Read(inByteArray, inLen, ref limb);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		msgHead.Read(inByteArray, inLen, ref response_code);
		return true;
	}

	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}

//玩家英雄等级
public class AW_QueryRoleInfoRst_LevelState : MsgBase
{
	/// <summary>
	/// One page of level-state records is sent per message. pageCount and pageIndex travel
	/// alongside a fixed block of 40 records.
	/// </summary>
	public const ushort wCmd = 32804;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	public ulong		roleUid;
	/// <summary>
	/// Written as a 4-byte uint. It is passed through unchanged, and nothing in this class checks
	/// it against pageIndex.
	/// </summary>
	public uint		pageCount;
	public uint		pageIndex;
	/// <summary>
	/// The array length, the constructor loop bound and the multiplier in GetMsgLen are all 40.
	/// They must stay equal, or the written bytes and the declared length disagree.
	/// </summary>
	public PlayerLevelStruct[]		arrayPlayerLevelState = new PlayerLevelStruct[40];
	public string		sn_code;
	public int		response_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public AW_QueryRoleInfoRst_LevelState() : base()	{
 // Fills every slot so that Write and Read never meet a null element. The full 40 records are
 // always written, even when fewer are meaningful.
 for (int i=0;i<40;i++)		{
			arrayPlayerLevelState[i] = new PlayerLevelStruct();
		}
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Example: with the 40 records taken as zero bytes, the fixed part is 60 + 8 + 4 + 4 + 25 + 4
	/// + 20 = 125. The total is therefore 125 + 40 × PlayerLevelStruct.GetMsgLen().
	/// </summary>
	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+8																	// 8 玩家角色唯一ID
			+4																	// 4 等级状态页面数
			+4																	// 4 等级状态索引
			+(40*PlayerLevelStruct.GetMsgLen())					// 40 * PlayerLevelStruct 单个等级状态数据大小
			+25																	// 25 SN
			+4																	// returncode for response
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		msgHead.Write (roleUid);
		// pageCount is written before pageIndex, and FromByteArray reads them back in that same
		// order.
		msgHead.Write (pageCount);
		msgHead.Write (pageIndex);
		msgHead.Write (arrayPlayerLevelState);
		msgHead.Write (25,	sn_code);
		msgHead.Write (this.response_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read (inByteArray, inLen,			ref roleUid);
		msgHead.Read (inByteArray, inLen,			ref pageCount);
		msgHead.Read (inByteArray, inLen,			ref pageIndex);
		msgHead.Read(inByteArray, inLen, ref arrayPlayerLevelState);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		msgHead.Read(inByteArray, inLen, ref response_code);
		return true;
	}

	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}

//玩家角斗数据
public class AW_QueryRoleInfoRst_Qualifying : MsgBase
{
	/// <summary>
	/// The duel-data result, with the same single-payload shape as the astrology message.
	/// </summary>
	public const ushort wCmd = 32805;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	public ulong		roleUid;
	public QualifyingData		qualifyingData = new QualifyingData();
	public string		sn_code;
	public int		response_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public AW_QueryRoleInfoRst_Qualifying() : base()	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// The fixed part is 117 bytes, plus QualifyingData.GetMsgLen().
	/// </summary>
	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+8																	// 8 玩家角色唯一ID
			+QualifyingData.GetMsgLen() 			//  玩家角斗数据 
			+25																	// 25 SN
			+4																	// returncode for response
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		msgHead.Write (roleUid);
		msgHead.Write (qualifyingData);
		msgHead.Write (25,	sn_code);
		msgHead.Write (this.response_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read (inByteArray, inLen,			ref roleUid);
		msgHead.Read(inByteArray, inLen, ref qualifyingData);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		msgHead.Read(inByteArray, inLen, ref response_code);
		return true;
	}

	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}

//玩家背包数据
public class AW_QueryRoleInfoRst_BagPage : MsgBase
{
	/// <summary>
	/// One bag page is sent per message. Like the level-state message, it has two paging ints and
	/// then a fixed array, here of 10 item slots.
	/// </summary>
	public const ushort wCmd = 32806;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	public ulong		roleUid;
	public uint		pageCount;
	public uint		pageIndex;
	/// <summary>
	/// The array length, the loop bound and the GetMsgLen multiplier are all 10, and they must
	/// change together.
	/// </summary>
	public ItemInMsg_CSharp[]		arrayItemInBag = new ItemInMsg_CSharp[10];
	public string		sn_code;
	public int		response_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public AW_QueryRoleInfoRst_BagPage() : base()	{
 // Pre-creates all 10 item objects, so an empty slot is still written as a full ItemInMsg_CSharp
 // record.
 for (int i=0;i<10;i++)		{
			arrayItemInBag[i] = new ItemInMsg_CSharp();
		}
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Example: the fixed part is 60 + 8 + 4 + 4 + 25 + 4 + 20 = 125, so the total is 125 + 10 ×
	/// ItemInMsg_CSharp.GetMsgLen().
	/// </summary>
	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+8																	// 8 玩家角色唯一ID
			+4																	// 4 背包页面数
			+4																	// 4 背包索引
			+(10*ItemInMsg_CSharp.GetMsgLen())					// 10 * ItemInMsg 单个道具数据大小
			+25																	// 25 SN
			+4																	// returncode for response
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		msgHead.Write (roleUid);
		msgHead.Write (pageCount);
		msgHead.Write (pageIndex);
		msgHead.Write (arrayItemInBag);
		msgHead.Write (25,	sn_code);
		msgHead.Write (this.response_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read (inByteArray, inLen,			ref roleUid);
		msgHead.Read (inByteArray, inLen,			ref pageCount);
		msgHead.Read (inByteArray, inLen,			ref pageIndex);
		msgHead.Read(inByteArray, inLen, ref arrayItemInBag);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		msgHead.Read(inByteArray, inLen, ref response_code);
		return true;
	}

	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}

//玩家装备列表
public class AW_QueryRoleInfoRst_EquipList : MsgBase
{
	/// <summary>
	/// The equipment list has no paging fields. It is simply 8 item slots after the role id.
	/// </summary>
	public const ushort wCmd = 32807;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	public ulong		roleUid;
	/// <summary>
	/// Eight slots, matched by the loop bound in the constructor and by the 8 × multiplier in
	/// GetMsgLen.
	/// </summary>
	public ItemInMsg_CSharp[]		arrayItemInEquip = new ItemInMsg_CSharp[8];
	public string		sn_code;
	public int		response_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public AW_QueryRoleInfoRst_EquipList() : base()	{
 for (int i=0;i<8;i++)		{
			arrayItemInEquip[i] = new ItemInMsg_CSharp();
		}
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// The total is 117 + 8 × ItemInMsg_CSharp.GetMsgLen(), where 117 is 60 + 8 + 25 + 4 + 20.
	/// </summary>
	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+8																	// 8 玩家角色唯一ID
			+(8*ItemInMsg_CSharp.GetMsgLen())					// 8 * ItemInMsg 每个装备的详细信息
			+25																	// 25 SN
			+4																	// returncode for response
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		msgHead.Write (roleUid);
		msgHead.Write (arrayItemInEquip);
		msgHead.Write (25,	sn_code);
		msgHead.Write (this.response_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read (inByteArray, inLen,			ref roleUid);
		msgHead.Read(inByteArray, inLen, ref arrayItemInEquip);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		msgHead.Read(inByteArray, inLen, ref response_code);
		return true;
	}

	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}

//玩家爬塔信息
public class AW_QueryRoleInfoRst_TowerInfo : MsgBase
{
	/// <summary>
	/// The tower result carries one PlayerTowerInfo after the role id, in the same order as the
	/// other single-payload results.
	/// </summary>
	public const ushort wCmd = 32808;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	public ulong		roleUid;
	/// <summary>
	/// Allocated here so that FromByteArray can read into it without a null check.
	/// </summary>
	public PlayerTowerInfo		towerInfo = new PlayerTowerInfo();
	public string		sn_code;
	public int		response_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public AW_QueryRoleInfoRst_TowerInfo() : base()	{
		msgHead.IncKeyMsgSeq();
	}

	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+8																	// 8 玩家角色唯一ID
			+PlayerTowerInfo.GetMsgLen() 			//  玩家爬塔信息 
			+25																	// 25 SN
			+4																	// returncode for response
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		msgHead.Write (roleUid);
		msgHead.Write (towerInfo);
		msgHead.Write (25,	sn_code);
		msgHead.Write (this.response_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read (inByteArray, inLen,			ref roleUid);
		msgHead.Read(inByteArray, inLen, ref towerInfo);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		msgHead.Read(inByteArray, inLen, ref response_code);
		return true;
	}

	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}

//玩家任务信息
public class AW_QueryRoleInfoRst_TaskInfo : MsgBase
{
	/// <summary>
	/// The task result has the same wire shape. GetMsgLen's note calls the 8 bytes a player number,
	/// but the field written there is roleUid, exactly as in the other classes.
	/// </summary>
	public const ushort wCmd = 32809;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	public ulong		roleUid;
	public MobilePlayerTaskInfo		taskInfo = new MobilePlayerTaskInfo();
	public string		sn_code;
	public int		response_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public AW_QueryRoleInfoRst_TaskInfo() : base()	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// The fixed part is 117 bytes, plus MobilePlayerTaskInfo.GetMsgLen().
	/// </summary>
	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+8																	// 8 玩家编号
			+MobilePlayerTaskInfo.GetMsgLen() 			//  玩家任务信息 
			+25																	// 25 SN
			+4																	// returncode for response
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		msgHead.Write (roleUid);
		msgHead.Write (taskInfo);
		msgHead.Write (25,	sn_code);
		msgHead.Write (this.response_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read (inByteArray, inLen,			ref roleUid);
		msgHead.Read(inByteArray, inLen, ref taskInfo);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		msgHead.Read(inByteArray, inLen, ref response_code);
		return true;
	}

	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}

//玩家公会信息
public class AW_QueryRoleInfoRst_UnionInfo : MsgBase
{
	/// <summary>
	/// The guild result carries one MobileUnionMemberDetailInfo record after the role id.
	/// </summary>
	public const ushort wCmd = 32810;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	public ulong		roleUid;
	public MobileUnionMemberDetailInfo		unionInfo = new MobileUnionMemberDetailInfo();
	public string		sn_code;
	public int		response_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public AW_QueryRoleInfoRst_UnionInfo() : base()	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// The fixed part is 117 bytes, plus MobileUnionMemberDetailInfo.GetMsgLen().
	/// </summary>
	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+8																	// 8 玩家编号
			+MobileUnionMemberDetailInfo.GetMsgLen() 			//  玩家公会信息 
			+25																	// 25 SN
			+4																	// returncode for response
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		msgHead.Write (roleUid);
		msgHead.Write (unionInfo);
		msgHead.Write (25,	sn_code);
		msgHead.Write (this.response_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read (inByteArray, inLen,			ref roleUid);
		msgHead.Read(inByteArray, inLen, ref unionInfo);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		msgHead.Read(inByteArray, inLen, ref response_code);
		return true;
	}

	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}

//玩家神器信息
public class AW_QueryRoleInfoRst_ArtifactInfo : MsgBase
{
	/// <summary>
	/// Its command id sits outside the 32800–32815 run used by most classes in this file. It is
	/// still distinct from every other value here.
	/// </summary>
	public const ushort wCmd = 32875;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	public ulong		roleUid;
	/// <summary>
	/// A 2-byte ushort, counted as +2 in GetMsgLen. Widening it would require matching changes in
	/// the length sum and in both directions of serialization.
	/// </summary>
	public ushort		artifactID;
	public ushort		artifactRank;
	/// <summary>
	/// Fixed at 15 signet records. The loop bound and the 15 × multiplier in GetMsgLen must stay
	/// the same as this length.
	/// </summary>
	public ArtifactSignetStruct[]		signetList = new ArtifactSignetStruct[15];
	public string		sn_code;
	public int		response_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public AW_QueryRoleInfoRst_ArtifactInfo() : base()	{
 for (int i=0;i<15;i++)		{
			signetList[i] = new ArtifactSignetStruct();
		}
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Example: 60 + 8 + 2 + 2 + 25 + 4 + 20 = 121, so the total is 121 + 15 ×
	/// ArtifactSignetStruct.GetMsgLen().
	/// </summary>
	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+8																	// 8 玩家角色唯一ID
			+2																	// 2 UINT16 当前玩家佩带神器ID
			+2																	// 2 UINT16 当前的妖神录的等阶
			+(15*ArtifactSignetStruct.GetMsgLen())					// 15 * ArtifactSignetStruct 数量所有印记的数据结构
			+25																	// 25 SN
			+4																	// returncode for response
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		msgHead.Write (roleUid);
		// artifactID goes first, then artifactRank, each as 2 bytes, before the signet array.
		msgHead.Write (artifactID);
		msgHead.Write (artifactRank);
		msgHead.Write (signetList);
		msgHead.Write (25,	sn_code);
		msgHead.Write (this.response_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read (inByteArray, inLen,			ref roleUid);
		msgHead.Read (inByteArray, inLen,			ref artifactID);
		msgHead.Read (inByteArray, inLen,			ref artifactRank);
		msgHead.Read(inByteArray, inLen, ref signetList);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		msgHead.Read(inByteArray, inLen, ref response_code);
		return true;
	}

	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}
/// <summary>
/// The element-bag result is a role id followed by 60 fixed grid records. It has the largest
/// element count in this file, so its length depends most on the per-record size.
/// </summary>
public class AW_QueryRoleInfoRst_ElementBag : MsgBase
{
	public const ushort wCmd = 32878;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	public ulong		roleUid;
	/// <summary>
	/// Sixty slots, kept equal to the constructor loop bound and to the 60 × multiplier in
	/// GetMsgLen.
	/// </summary>
	public ElementGridStruct[]		elementList = new ElementGridStruct[60];
	public string		sn_code;
	public int		response_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public AW_QueryRoleInfoRst_ElementBag() : base()	{
 for (int i=0;i<60;i++)		{
			elementList[i] = new ElementGridStruct();
		}
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// The total is 117 + 60 × ElementGridStruct.GetMsgLen(). Because of the ushort cast, this must
	/// stay at or below 65535, so each record can be at most 1090 bytes.
	/// </summary>
	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+8																	// 8 玩家角色唯一ID
			+(60*ElementGridStruct.GetMsgLen())					// 60 * ElementGridStruct  阵法背包的数据
			+25																	// 25 SN
			+4																	// returncode for response
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		msgHead.Write (roleUid);
		msgHead.Write (elementList);
		msgHead.Write (25,	sn_code);
		msgHead.Write (this.response_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read (inByteArray, inLen,			ref roleUid);
		msgHead.Read(inByteArray, inLen, ref elementList);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		msgHead.Read(inByteArray, inLen, ref response_code);
		return true;
	}

	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}

//充值积分
public class AW_QueryRoleInfoRst_RechargePoint : MsgBase
{
	/// <summary>
	/// The recharge-point result carries one RechargePointPlayerInfo after the role id.
	/// </summary>
	public const ushort wCmd = 32879;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	public ulong		roleUid;
	public RechargePointPlayerInfo		rechargePointInfo = new RechargePointPlayerInfo();
	public string		sn_code;
	public int		response_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public AW_QueryRoleInfoRst_RechargePoint() : base()	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// The fixed part is 117 bytes, plus RechargePointPlayerInfo.GetMsgLen().
	/// </summary>
	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+8																	// 8 玩家角色唯一ID
			+RechargePointPlayerInfo.GetMsgLen() 			//  充值积分 玩家个人的消息数据信息 
			+25																	// 25 SN
			+4																	// returncode for response
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		msgHead.Write (roleUid);
		msgHead.Write (rechargePointInfo);
		msgHead.Write (25,	sn_code);
		msgHead.Write (this.response_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read (inByteArray, inLen,			ref roleUid);
		msgHead.Read(inByteArray, inLen, ref rechargePointInfo);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		msgHead.Read(inByteArray, inLen, ref response_code);
		return true;
	}

	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}

//查询角色返回结束
public class AW_QueryRoleInfoRst_End : MsgBase
{
	/// <summary>
	/// This result carries no payload, only the account, the role id, the SN and the result code.
	/// Its id, 32811, follows the guild result's 32810.
	/// </summary>
	public const ushort wCmd = 32811;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	public ulong		roleUid;
	public string		sn_code;
	public int		response_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public AW_QueryRoleInfoRst_End() : base()	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// The fixed size is 60 + 8 + 25 + 4 + 20 = 117 bytes, with nothing variable added.
	/// </summary>
	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+8																	// 8 玩家角色唯一ID
			+25																	// 25 SN
			+4																	// returncode for response
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		msgHead.Write (roleUid);
		msgHead.Write (25,	sn_code);
		msgHead.Write (this.response_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read (inByteArray, inLen,			ref roleUid);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		msgHead.Read(inByteArray, inLen, ref response_code);
		return true;
	}

	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}
/// <summary>
/// The system-mail request has no role id and no result code. Its payload is a single
/// MuxMail_CSharp between the 60-byte account and the 25-byte SN.
/// </summary>
public class WA_SendSysMailReq : MsgBase
{
	public const ushort wCmd = 32812;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	/// <summary>
	/// Created at construction so that both Write and Read can use it directly. Its size comes from
	/// MuxMail_CSharp.GetMsgLen.
	/// </summary>
	public MuxMail_CSharp		stMail = new MuxMail_CSharp();
	public string		sn_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public WA_SendSysMailReq() : base()	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// The total is 60 + mail size + 25 + 20, which is 105 fixed bytes plus the mail block.
	/// </summary>
	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+MuxMail_CSharp.GetMsgLen() 			//  系统邮件信息 
			+25																	// 25 SN
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		msgHead.Write (stMail);
		msgHead.Write (25,	sn_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read(inByteArray, inLen, ref stMail);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		return true;
	}

	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}
/// <summary>
/// The mail result puts the 4-byte result code directly after the account and before the SN. This
/// is the reverse of the role-query results, so the two layouts cannot share parsing code.
/// </summary>
public class AW_SendSysMailRst : MsgBase
{
	public const ushort wCmd = 32813;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	public int		response_code;
	public string		sn_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public AW_SendSysMailRst() : base()	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// The fixed size is 60 + 4 + 25 + 20 = 109 bytes.
	/// </summary>
	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+4																	// returncode for response
			+25																	// 25 SN
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		// The order written here is web_user, then response_code, then sn_code. FromByteArray
		// reads in exactly this order.
		msgHead.Write (this.response_code);
		msgHead.Write (25,	sn_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read(inByteArray, inLen, ref response_code);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		return true;
	}

	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}

//玩家是否在线
public class WA_QueryPlayerOnlineReq : MsgBase
{
	/// <summary>
	/// The online-status request carries a 60-byte account name alongside the 60-byte web account,
	/// and has no role id.
	/// </summary>
	public const ushort wCmd = 32814;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	public string		accountName;
	public string		sn_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public WA_QueryPlayerOnlineReq() : base()	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// The fixed size is 60 + 60 + 25 + 20 = 165 bytes.
	/// </summary>
	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+60																	// 60 帐户名(平台唯一ID 帐户ID, 平台统一账号名 去掉平台信息 )
			+25																	// 25 SN
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		// accountName uses the same 60-byte width as web_user. The second 60 in GetMsgLen is its
		// slot.
		msgHead.Write (60,	accountName);
		msgHead.Write (25,	sn_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read (inByteArray, inLen,60,		ref accountName);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		return true;
	}

	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}
/// <summary>
/// The online-status result places the result code second, then account name, role name, and two
/// gate-side uints, with the SN last.
/// </summary>
public class AW_QueryPlayerOnlineRst : MsgBase
{
	public const ushort wCmd = 32815;	//typedef unsigned short WORD
	public const bool isTCP = true;
	
	public string		web_user;
	public int		response_code;
	public string		accountName;
	/// <summary>
	/// A 26-byte text field. This is the only width of 26 in this file, and it is matched in
	/// GetMsgLen, GetBytes and FromByteArray.
	/// </summary>
	public string		roleName;
	/// <summary>
	/// A 4-byte uint, followed immediately by gateSrvIndex with the same width. Swapping the two
	/// would go unnoticed by the length check but would mix up the values.
	/// </summary>
	public uint		gatePlayerId;
	public uint		gateSrvIndex;
	public string		sn_code;
	public MsgHead msgHead = new MsgHead(); // 消息头

	public AW_QueryPlayerOnlineRst() : base()	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Example: 60 + 4 + 60 + 26 + 4 + 4 + 25 + 20 = 203 bytes, all fixed.
	/// </summary>
	public override ushort GetMsgLen()	{
		return (ushort)(0
			+60																	// 60 WEB帐号
			+4																	// returncode for response
			+60																	// 60 帐户名(平台唯一ID 帐户ID, 平台统一账号名 去掉平台信息 )
			+26																	// 26 角色名
			+4																	// 4 角色 在网关上的ID
			+4																	// 4 网关 游戏服务器索引号
			+25																	// 25 SN
			+20);												// 消息尾整个大小
	}
	public override bool IsTcp()	{
		return isTCP; 
	}

	public override byte[] GetBytes()	{
		msgHead.SetHead(GetMsgLen(), wCmd);		// header
		msgHead.Write (60,	web_user);
		// The result code is written right after web_user, ahead of the account and role names.
		// FromByteArray mirrors this order.
		msgHead.Write (this.response_code);
		msgHead.Write (60,	accountName);
		msgHead.Write (26,	roleName);
		msgHead.Write (gatePlayerId);
		msgHead.Write (gateSrvIndex);
		msgHead.Write (25,	sn_code);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read (inByteArray, inLen,60,		ref web_user);
		msgHead.Read(inByteArray, inLen, ref response_code);
		msgHead.Read (inByteArray, inLen,60,		ref accountName);
		msgHead.Read (inByteArray, inLen,26,		ref roleName);
		msgHead.Read (inByteArray, inLen,			ref gatePlayerId);
		msgHead.Read (inByteArray, inLen,			ref gateSrvIndex);
		msgHead.Read (inByteArray, inLen,25,		ref sn_code);
		// As in every class here, the method returns true once the last field is read, with no
		// check on the result of any Read.
		return true;
	}

	/// <summary>
	/// Delegates to msgHead so that the same object can be sent again without running the
	/// constructor's IncKeyMsgSeq a second time.
	/// </summary>
	public override void PrepareForResend()	{
		msgHead.PrepareResendSeqID();
	}
}
