/*
 * Defines the network messages for pet, pet soul, wing and shop actions, each a MsgBase subclass
 * with a command number, a TCP flag and its own MsgHead. To send, a caller fills the public fields
 * and calls GetBytes, which stamps the head with GetMsgLen and the command, writes the fields in a
 * fixed order and returns the head's buffer. To receive, FromByteArray parses the head, then reads
 * the same fields back in the same order. Each constructor calls IncKeyMsgSeq on its head, and
 * PrepareForResend asks the head for a resend sequence ID. Every length is 20 plus the payload
 * bytes: a constant for flat messages, and a sum of nested GetMsgLen values for messages that
 * carry records.
 */
#region Namespaces

using UnityEngine;

#endregion


/******************
 * CGMobilePetBaseReq
 ******************/
public class CGMobilePetBaseReq : MsgBase
{
	/// <summary>
	/// Command number that GetBytes passes to SetHead. The result class GCMobilePetBaseRst uses
	/// 1697, one higher, and most request and result pairs below follow this pattern.
	/// </summary>
	public const ushort wCmd = 1696;
	/// <summary>
	/// Returned by IsTcp. Every class in this set sets it to true.
	/// </summary>
	public const bool isTCP = true;
    //////////////
    public int operateType;
    public byte petIndex;
    public byte fightingIndex;
    /// <summary>
    /// Each message owns its own head. GetBytes returns this head's innerBuf, and FromByteArray
    /// parses into it.
    /// </summary>
    public MsgHead msgHead = new MsgHead();
    //////////////
	public CGMobilePetBaseReq()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
    //////////////
	public override ushort GetMsgLen()
	{
		// 20 + operateType 4 + petIndex 1 + fightingIndex 1 = 26. If a field is added or its type
		// changes, this constant must change too.
		return 26;
	}
    //////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		// Runs before any field write, so the head gets the total length and the command ahead of
		// the payload.
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(operateType);
		msgHead.Write(petIndex);
		msgHead.Write(fightingIndex);
		// The head's innerBuf is what goes out. This class keeps no buffer of its own.
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        // The head is parsed first, from arrOffset. The field reads after it take only the array
        // and inLen.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Fields come back in exactly the order GetBytes writes them, so the two methods must
        // always be changed together.
        msgHead.Read(inByteArray, inLen, ref operateType);
        msgHead.Read(inByteArray, inLen, ref petIndex);
        msgHead.Read(inByteArray, inLen, ref fightingIndex);
        return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        // Passes the work to the head. The field values are left as they are.
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * GCMobilePetBaseRst
 ******************/
public class GCMobilePetBaseRst : MsgBase
{
	/// <summary>
	/// One above CGMobilePetBaseReq's 1696.
	/// </summary>
	public const ushort wCmd = 1697;
	public const bool isTCP = true;
	//////////////
    public int operateType;
	public byte petIndex;
	public byte fightingIndex;
    /// <summary>
    /// Follows the same three leading fields as the request, in the same order.
    /// </summary>
    public int rst;
    public byte newEvolutionLevel;
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// Exactly three bytes long, and GetMsgLen counts 3 for it. A different array length would make
    /// the written size disagree with the declared length.
    /// </summary>
    public byte[] newFightingPet = new byte[3];
	//////////////
	public GCMobilePetBaseRst()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + operateType 4 + petIndex 1 + fightingIndex 1 + rst 4 + newEvolutionLevel 1 +
		// newFightingPet 3 = 34.
		return 34;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(operateType);
		msgHead.Write(petIndex);
		msgHead.Write(fightingIndex);
		msgHead.Write(rst);
		msgHead.Write(newEvolutionLevel);
		// The whole byte array goes in one call, after the single-byte level.
		msgHead.Write(newFightingPet);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref operateType);
        msgHead.Read(inByteArray, inLen, ref petIndex);
        msgHead.Read(inByteArray, inLen, ref fightingIndex);
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref newEvolutionLevel);
        // The array is passed by ref, so this read may fill or replace the three-byte array
        // created in the field initializer.
        msgHead.Read(inByteArray, inLen, ref newFightingPet);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * CGMobilePetLevelupReq
 ******************/
public class CGMobilePetLevelupReq : MsgBase
{
	public const ushort wCmd = 1698;
	public const bool isTCP = true;
	//////////////
	public byte petIndex;
    public int soulType;
    public MsgHead msgHead = new MsgHead();
	//////////////
	public CGMobilePetLevelupReq()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + petIndex 1 + soulType 4 = 25.
		return 25;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(petIndex);
        msgHead.Write(soulType);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        // Reads petIndex and soulType in the same byte-then-int order that GetBytes writes them.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref petIndex);
        msgHead.Read(inByteArray, inLen, ref soulType);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * GCMobilePetLevelupRst
 ******************/
public class GCMobilePetLevelupRst : MsgBase
{
	public const ushort wCmd = 1699;
	public const bool isTCP = true;
	//////////////
	public byte petIndex;
    public int soulType;
    public int rst;
    /// <summary>
    /// The fields after rst mix widths: this ushort is 2 bytes, and the two uints after it are 4
    /// each.
    /// </summary>
    public ushort newPetType;
    public uint newSoul;
    public uint newExp;
    public MsgHead msgHead = new MsgHead();
	//////////////
	public GCMobilePetLevelupRst()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + petIndex 1 + soulType 4 + rst 4 + newPetType 2 + newSoul 4 + newExp 4 = 39.
		return 39;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		// The first two writes repeat the request's layout. The result fields follow them.
		msgHead.Write(petIndex);
        msgHead.Write(soulType);
        msgHead.Write(rst);
        msgHead.Write(newPetType);
        msgHead.Write(newSoul);
        msgHead.Write(newExp);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref petIndex);
        msgHead.Read(inByteArray, inLen, ref soulType);
        msgHead.Read(inByteArray, inLen, ref rst);
        // newPetType is the only two-byte value in this message, and it accounts for the 2 in the
        // 39 above.
        msgHead.Read(inByteArray, inLen, ref newPetType);
        msgHead.Read(inByteArray, inLen, ref newSoul);
        msgHead.Read(inByteArray, inLen, ref newExp);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * CGMobilePetSoulStartReq
 ******************/
public class CGMobilePetSoulStartReq : MsgBase
{
	public const ushort wCmd = 1700;
	public const bool isTCP = true;
	//////////////
    public int soulType;
    public MsgHead msgHead = new MsgHead();
	//////////////
	public CGMobilePetSoulStartReq()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + soulType 4 = 24. The draw, plunder-match and composite requests carry only soulType
		// too, and have the same size.
		return 24;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(soulType);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref soulType);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * GCMobilePetSoulStartRst
 ******************/
public class GCMobilePetSoulStartRst : MsgBase
{
	public const ushort wCmd = 1701;
	public const bool isTCP = true;
	//////////////
    public int rst;
    public int soulType;
    public MsgHead msgHead = new MsgHead();
	//////////////
	public GCMobilePetSoulStartRst()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + rst 4 + soulType 4 = 28.
		return 28;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(rst);
        msgHead.Write(soulType);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Matches the write order in GetBytes: rst first, then soulType.
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref soulType);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * CGMobilePetSoulDrawReq
 ******************/
public class CGMobilePetSoulDrawReq : MsgBase
{
	public const ushort wCmd = 1702;
	public const bool isTCP = true;
	//////////////
    public int soulType;
    public MsgHead msgHead = new MsgHead();
	//////////////
	public CGMobilePetSoulDrawReq()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + soulType 4 = 24.
		return 24;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(soulType);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref soulType);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * GCMobilePetSoulDrawRst
 ******************/
public class GCMobilePetSoulDrawRst : MsgBase
{
	public const ushort wCmd = 1703;
	public const bool isTCP = true;
	//////////////
    public int rst;
    public int soulType;
    /// <summary>
    /// A single byte, so it can hold values from 0 to 255.
    /// </summary>
    public byte leftDrawCount;
    public MsgHead msgHead = new MsgHead();
	//////////////
	public GCMobilePetSoulDrawRst()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + rst 4 + soulType 4 + leftDrawCount 1 = 29.
		return 29;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(rst);
        msgHead.Write(soulType);
        msgHead.Write(leftDrawCount);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref soulType);
        // The last read is the one-byte count, matching the last write in GetBytes.
        msgHead.Read(inByteArray, inLen, ref leftDrawCount);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * CGMobilePetSoulPlunderMatchReq
 ******************/
public class CGMobilePetSoulPlunderMatchReq : MsgBase
{
	public const ushort wCmd = 1704;
	public const bool isTCP = true;
	//////////////
    public int soulType;
    public MsgHead msgHead = new MsgHead();
	//////////////
	public CGMobilePetSoulPlunderMatchReq()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + soulType 4 = 24. The result class uses 1705.
		return 24;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(soulType);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref soulType);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * GCMobilePetSoulPlunderMatchRst
 ******************/
public class GCMobilePetSoulPlunderMatchRst : MsgBase
{
	public const ushort wCmd = 1705;
	public const bool isTCP = true;
	//////////////
    public int soulType;
	public int rst;
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// Holds three entries. That count is shared with the constructor loop and with GetMsgLen, and
    /// all three entries are written and read whatever they contain.
    /// </summary>
    public PetSoulPlunderTargetInfo[] roleList = new PetSoulPlunderTargetInfo[3];
	//////////////
	public GCMobilePetSoulPlunderMatchRst()
	{
        // Gives each slot its own instance before any write or ref read uses the array. The bound
        // 3 must stay equal to the array length.
        for (int i = 0; i < 3; ++i) roleList[i] = new PetSoulPlunderTargetInfo();
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 8 covers soulType and rst. Then come three entries of
		// PetSoulPlunderTargetInfo.GetMsgLen() bytes each, plus 20. With n-byte entries that is 28
		// + 3n, and the inner ushort cast wraps if 3n exceeds 65535.
		return (ushort)(8 + (ushort)(3 * PetSoulPlunderTargetInfo.GetMsgLen()) + 20);
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(soulType);
        msgHead.Write(rst);
        // The whole array is handed to the head in a single call, after the two ints.
        msgHead.Write(roleList);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref soulType);
        msgHead.Read(inByteArray, inLen, ref rst);
        // The array is passed by ref, so the read may fill or replace the array of three built in
        // the constructor.
        msgHead.Read(inByteArray, inLen, ref roleList);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * CGMobilePetSoulPlunderReq
 ******************/
public class CGMobilePetSoulPlunderReq : MsgBase
{
	public const ushort wCmd = 1706;
	public const bool isTCP = true;
	//////////////
    public int soulType;
	/// <summary>
	/// One byte written after soulType, giving 20 + 4 + 1 bytes in total.
	/// </summary>
	public byte roleIndex;
    public MsgHead msgHead = new MsgHead();
	//////////////
	public CGMobilePetSoulPlunderReq()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + soulType 4 + roleIndex 1 = 25.
		return 25;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(soulType);
		msgHead.Write(roleIndex);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref soulType);
        msgHead.Read(inByteArray, inLen, ref roleIndex);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * GCMobilePetSoulPlunderRst
 ******************/
public class GCMobilePetSoulPlunderRst : MsgBase
{
	public const ushort wCmd = 1707;
	public const bool isTCP = true;
	//////////////
	public int rst;
    /// <summary>
    /// One byte, sitting between the two four-byte fields rst and soulType.
    /// </summary>
    public byte plunderCount;
    public int soulType;
    public byte roleIndex;
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// This record and the two after it are created by their initializers, so they start non-null.
    /// Each one's size comes from its type's static GetMsgLen.
    /// </summary>
    public RemotePlayerInfo remotePlayerInfo = new RemotePlayerInfo();
    public RobotRoleExtraAttr robotExtraAttr = new RobotRoleExtraAttr();
    public PetData fightingPet = new PetData();
	//////////////
	public GCMobilePetSoulPlunderRst()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 10 = rst 4 + plunderCount 1 + soulType 4 + roleIndex 1. The three nested sizes and the
		// 20 are added to it.
		return (ushort)(10 + RemotePlayerInfo.GetMsgLen() + RobotRoleExtraAttr.GetMsgLen() + PetData.GetMsgLen() + 20);
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(rst);
        msgHead.Write(plunderCount);
        msgHead.Write(soulType);
        msgHead.Write(roleIndex);
        // The nested records follow the four flat fields in this order, and FromByteArray repeats
        // that order.
        msgHead.Write(remotePlayerInfo);
        msgHead.Write(robotExtraAttr);
        msgHead.Write(fightingPet);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref plunderCount);
        msgHead.Read(inByteArray, inLen, ref soulType);
        msgHead.Read(inByteArray, inLen, ref roleIndex);
        // Each nested record is passed by ref, so the read may fill or replace the instance made
        // by the field initializer.
        msgHead.Read(inByteArray, inLen, ref remotePlayerInfo);
        msgHead.Read(inByteArray, inLen, ref robotExtraAttr);
        msgHead.Read(inByteArray, inLen, ref fightingPet);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * CGMobilePetSoulPlunderEnd
 ******************/
public class CGMobilePetSoulPlunderEnd : MsgBase
{
	/// <summary>
	/// Uses 1783, outside the 1696 to 1715 run used by the other pet messages.
	/// </summary>
	public const ushort wCmd = 1783;
	public const bool isTCP = true;
	//////////////
	public int soulType;
	/// <summary>
	/// A bool, counted as one byte in GetMsgLen.
	/// </summary>
	public bool plunderSucc;
    public MsgHead msgHead = new MsgHead();
	//////////////
	public CGMobilePetSoulPlunderEnd()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + soulType 4 + plunderSucc 1 = 25.
		return 25;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(soulType);
        // The bool goes after the int, matching the read order in FromByteArray.
        msgHead.Write(plunderSucc);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref soulType);
        msgHead.Read(inByteArray, inLen, ref plunderSucc);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 *  GCMobilePetNewFightingNtf
 ******************/
public class GCMobilePetNewFightingNtf : MsgBase
{
    /// <summary>
    /// Notification command 1784, directly after CGMobilePetSoulPlunderEnd's 1783. No request class
    /// in this set pairs with it.
    /// </summary>
    public const ushort wCmd = 1784;
    public const bool isTCP = true;
    //////////////
    public bool petDieFlag;   // 是否上一次宠物五行攻击把宠物打死，Ntf仍然包含宠物出战数据，只为保证结算时可以统一处理，实际并无该宠物，同时petCurHp参数为0
    /// <summary>
    /// Has no field initializer. The constructor assigns it, so it is non-null before GetBytes or
    /// the ref read uses it.
    /// </summary>
    public PetData newPetData;   // 新宠物数据 
    public uint petCurHp;    // 当前HP (只限于客户端模拟Buff吸收效应即DBPetBSeal.petSealBufType为BUF_YUANSUFU时。为新宠Hp实际值，一次性Buff)
    public uint playerPetId;  // 出战宠物是由哪个角色的哪个宠物记录的( 最大9位数，角色的playerId唯一识别)，playerId有的时候会超过4字节
    public uint petOwnerInsId;  // 多人模式下需要记录宠物由哪个InsId拥有
    public MsgHead msgHead = new MsgHead();
    //////////////
    public GCMobilePetNewFightingNtf()
    {
        // Gives the nested pet record an instance that GetBytes can write and FromByteArray's ref
        // read can fill.
        newPetData = new PetData();
        // for init msgHead
        msgHead.IncKeyMsgSeq();
    }
    //////////////
    public override ushort GetMsgLen()
    {
        // 1 for petDieFlag, then PetData's own length, then 4 each for petCurHp, playerPetId and
        // petOwnerInsId, then 20.
        return (ushort)(1 + PetData.GetMsgLen() + 4 + 4 + 4 + 20);
    }
    //////////////
    public override bool IsTcp()
    {
        return isTCP;
    }
    //////////////
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The flag goes first, then the nested record, then the three uints. FromByteArray reads
        // them back in that sequence.
        msgHead.Write(petDieFlag);
        msgHead.Write(newPetData);
        msgHead.Write(petCurHp);
        msgHead.Write(playerPetId);
        msgHead.Write(petOwnerInsId);
        return msgHead.innerBuf;
    }
    //////////////	
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref petDieFlag);
        msgHead.Read(inByteArray, inLen, ref newPetData);
        msgHead.Read(inByteArray, inLen, ref petCurHp);
        msgHead.Read(inByteArray, inLen, ref playerPetId);

        // petOwnerInsId is the last field read, matching the last write in GetBytes.
        msgHead.Read(inByteArray, inLen, ref petOwnerInsId);

        return true;
    }
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * CGMobilePetSoulCompositeReq
 ******************/
public class CGMobilePetSoulCompositeReq : MsgBase
{
	/// <summary>
	/// Paired with GCMobilePetSoulCompositeRst at 1709.
	/// </summary>
	public const ushort wCmd = 1708;
	public const bool isTCP = true;
	//////////////
    public int soulType;
    public MsgHead msgHead = new MsgHead();
	//////////////
	public CGMobilePetSoulCompositeReq()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + soulType 4 = 24.
		return 24;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(soulType);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref soulType);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * GCMobilePetSoulCompositeRst
 ******************/
public class GCMobilePetSoulCompositeRst : MsgBase
{
	public const ushort wCmd = 1709;
	public const bool isTCP = true;
	//////////////
	public int rst;
    public int soulType;
    public MsgHead msgHead = new MsgHead();
	//////////////
	public GCMobilePetSoulCompositeRst()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + rst 4 + soulType 4 = 28.
		return 28;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(rst);
        msgHead.Write(soulType);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref soulType);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * GCMobilePetSoulChangeNtf
 ******************/
public class GCMobilePetSoulChangeNtf : MsgBase
{
	public const ushort wCmd = 1710;
	public const bool isTCP = true;
	//////////////
	public int soulType;
	/// <summary>
	/// A four-byte int, followed by a two-byte ushort.
	/// </summary>
	public ushort soul;
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// Five ushorts, ten bytes in all, written as one array after soul. GetMsgLen assumes exactly
    /// this length.
    /// </summary>
    public ushort[] soulFragment = new ushort[5];
	//////////////
	public GCMobilePetSoulChangeNtf()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + soulType 4 + soul 2 + soulFragment 5 × 2 = 36.
		return 36;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(soulType);
        msgHead.Write(soul);
        msgHead.Write(soulFragment);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref soulType);
        msgHead.Read(inByteArray, inLen, ref soul);
        // A ref read into the five-element array created by the field initializer.
        msgHead.Read(inByteArray, inLen, ref soulFragment);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * CGMobilePetInfoReq
 ******************/
public class CGMobilePetInfoReq : MsgBase
{
	public const ushort wCmd = 1711;
	public const bool isTCP = true;
	//////////////
	public byte nullArg;
    public MsgHead msgHead = new MsgHead();
	//////////////
	public CGMobilePetInfoReq()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + nullArg 1 = 21, the same size as CGMobileWingActivateReq and
		// CGMobileWingShowOnOffReq.
		return 21;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(nullArg);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref nullArg);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * GCMobilePetInfo
 ******************/
public class GCMobilePetInfo : MsgBase
{
	public const ushort wCmd = 1712;
	public const bool isTCP = true;
	//////////////
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// The whole payload. Its size comes from DBPetInfo.GetMsgLen, not from a constant.
    /// </summary>
    public DBPetInfo petInfo = new DBPetInfo();
	//////////////
	public GCMobilePetInfo()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// Nothing but petInfo is written, so the length is DBPetInfo's size plus 20.
		return (ushort)(DBPetInfo.GetMsgLen() + 20);
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(petInfo);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // petInfo is passed by ref, so the read may fill or replace the record made by the
        // initializer.
        msgHead.Read(inByteArray, inLen, ref petInfo);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * CGMobileWingActivateReq
 ******************/
public class CGMobileWingActivateReq : MsgBase
{
	public const ushort wCmd = 1713;
	public const bool isTCP = true;
	//////////////
	public byte nullArg;
    public MsgHead msgHead = new MsgHead();
	//////////////
	public CGMobileWingActivateReq()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + nullArg 1 = 21.
		return 21;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(nullArg);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref nullArg);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * GCMobileWingActivateRst
 ******************/
public class GCMobileWingActivateRst : MsgBase
{
	public const ushort wCmd = 1714;
	public const bool isTCP = true;
	//////////////
	public int rst;
    /// <summary>
    /// A signed four-byte int, written after rst.
    /// </summary>
    public int wingCountDown;
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// A nested record whose size comes from WingData.GetMsgLen. It starts non-null because of this
    /// initializer.
    /// </summary>
    public WingData wingData = new WingData();
	//////////////
	public GCMobileWingActivateRst()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 8 = rst 4 + wingCountDown 4. WingData's size and the 20 are added to it.
		return (ushort)(8 + WingData.GetMsgLen() + 20);
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(rst);
        msgHead.Write(wingCountDown);
        // The nested record goes last, after the two ints, and FromByteArray reads it last.
        msgHead.Write(wingData);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref wingCountDown);
        msgHead.Read(inByteArray, inLen, ref wingData);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * CGMobileWingShowOnOffReq
 ******************/
public class CGMobileWingShowOnOffReq : MsgBase
{
	public const ushort wCmd = 1715;
	public const bool isTCP = true;
	//////////////
	public bool isOn;
    public MsgHead msgHead = new MsgHead();
	//////////////
	public CGMobileWingShowOnOffReq()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + isOn 1 = 21.
		return 21;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(isOn);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref isOn);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * CGMobileShopItemRestartReq
 ******************/
public class CGMobileShopItemRestartReq : MsgBase
{
	/// <summary>
	/// The shop commands sit at 1558 to 1562, apart from the pet range. The matching result uses
	/// 1559.
	/// </summary>
	public const ushort wCmd = 1558;
	public const bool isTCP = true;
	//////////////
	public byte itemIndex;
	public uint price;
	public MsgHead msgHead = new MsgHead();
	//////////////
	public CGMobileShopItemRestartReq()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + itemIndex 1 + price 4 = 25.
		return 25;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(itemIndex);
		msgHead.Write(price);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // The byte index is read before the four-byte price, the same order GetBytes uses.
        msgHead.Read(inByteArray, inLen, ref itemIndex);
        msgHead.Read(inByteArray, inLen, ref price);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * GCMobileShopItemRestartRst
 ******************/
public class GCMobileShopItemRestartRst : MsgBase
{
	public const ushort wCmd = 1559;
	public const bool isTCP = true;
	//////////////
	public int rst;
	public byte itemIndex;
	/// <summary>
	/// A four-byte uint written after the one-byte itemIndex.
	/// </summary>
	public uint leftTime;
	public MsgHead msgHead = new MsgHead();
	//////////////
	public GCMobileShopItemRestartRst()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + rst 4 + itemIndex 1 + leftTime 4 = 29.
		return 29;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(rst);
		msgHead.Write(itemIndex);
		msgHead.Write(leftTime);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref itemIndex);
        msgHead.Read(inByteArray, inLen, ref leftTime);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * CGMobileShopBuyItemReq
 ******************/
public class CGMobileShopBuyItemReq : MsgBase
{
	public const ushort wCmd = 1560;
	public const bool isTCP = true;
	//////////////
	public uint shopId;
	public byte itemIndex;
	public ushort itemType;
	public ushort itemNum;
	public uint totalCrystal;
	public MsgHead msgHead = new MsgHead();
	//////////////
	public CGMobileShopBuyItemReq()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + shopId 4 + itemIndex 1 + itemType 2 + itemNum 2 + totalCrystal 4 = 33.
		return 33;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(shopId);
		msgHead.Write(itemIndex);
		msgHead.Write(itemType);
		msgHead.Write(itemNum);
		msgHead.Write(totalCrystal);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // The read order must match GetBytes exactly, because the mixed widths leave no slack if
        // two reads are swapped.
        msgHead.Read(inByteArray, inLen, ref shopId);
        msgHead.Read(inByteArray, inLen, ref itemIndex);
        msgHead.Read(inByteArray, inLen, ref itemType);
        msgHead.Read(inByteArray, inLen, ref itemNum);
        msgHead.Read(inByteArray, inLen, ref totalCrystal);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * GCMobileShopBuyItemRst
 ******************/
public class GCMobileShopBuyItemRst : MsgBase
{
	public const ushort wCmd = 1561;
	public const bool isTCP = true;
	//////////////
	public int rst;
	public uint shopId;
	public byte itemIndex;
	public ushort itemType;
	public ushort itemNum;
	public uint totalCrystal;
	public ushort itemNewNum;
	public MsgHead msgHead = new MsgHead();
	//////////////
	public GCMobileShopBuyItemRst()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + rst 4 + shopId 4 + itemIndex 1 + itemType 2 + itemNum 2 + totalCrystal 4 +
		// itemNewNum 2 = 39.
		return 39;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(rst);
		msgHead.Write(shopId);
		msgHead.Write(itemIndex);
		msgHead.Write(itemType);
		msgHead.Write(itemNum);
		msgHead.Write(totalCrystal);
		// The trailing ushort is the last write, and FromByteArray reads it last.
		msgHead.Write(itemNewNum);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref shopId);
        msgHead.Read(inByteArray, inLen, ref itemIndex);
        msgHead.Read(inByteArray, inLen, ref itemType);
        msgHead.Read(inByteArray, inLen, ref itemNum);
        msgHead.Read(inByteArray, inLen, ref totalCrystal);
        msgHead.Read(inByteArray, inLen, ref itemNewNum);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/******************
 * GCMobileShopTotalSaleNtf
 ******************/
public class GCMobileShopTotalSaleNtf : MsgBase
{
	public const ushort wCmd = 1562;
	public const bool isTCP = true;
	//////////////
	public uint lastSaleTime;
	public uint currentTotalSale;
	public MsgHead msgHead = new MsgHead();
	//////////////
	public GCMobileShopTotalSaleNtf()
	{
        // for init msgHead
        msgHead.IncKeyMsgSeq();
	}
	//////////////
	public override ushort GetMsgLen()
	{
		// 20 + lastSaleTime 4 + currentTotalSale 4 = 28.
		return 28;
	}
	//////////////
	public override bool IsTcp()
	{
		return isTCP;
	}
	//////////////
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(lastSaleTime);
		msgHead.Write(currentTotalSale);
		return msgHead.innerBuf;
	}
	//////////////	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Reads lastSaleTime and then currentTotalSale, the same order GetBytes writes them.
        msgHead.Read(inByteArray, inLen, ref lastSaleTime);
        msgHead.Read(inByteArray, inLen, ref currentTotalSale);
		return true;
	}
    //////////////
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
