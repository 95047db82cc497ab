/// <summary>
/// Defines fixed-layout TCP messages, each of which serializes to and from a byte buffer owned by
/// its own MsgHead. Every constructor calls IncKeyMsgSeq on the head. GetBytes stamps the head with
/// the total length from GetMsgLen and the command id, writes the payload fields in a fixed order,
/// and returns the head's innerBuf. FromByteArray parses the head and then reads the same fields in
/// the same order. The lengths are 20 head bytes plus packed payload bytes, as the computed lengths
/// for nested records show, so each constant must track its field list exactly.
/// </summary>
public class GCBuyMonthCardRst : MsgBase
{
	public GCBuyMonthCardRst()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 21 is 20 head bytes plus one byte for the bool result. That matches a single one-byte
		// bool and the one Write in GetBytes, so adding a field means raising this constant.
		return 21;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		// SetHead receives the length before any field is written, so GetMsgLen must already be
		// exact. The literal 1975 must stay equal to wCmd, because nothing ties the two together.
		this.msgHead.SetHead(this.GetMsgLen(), 1975);
		this.msgHead.Write(this.result);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		// Reads must mirror the Write order in GetBytes field for field. Swapping two reads shifts
		// every later field to the wrong offset. The method returns true on every path.
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.result);
		return true;
	}
	
	public override void PrepareForResend()
	{
		// Only the sequence id is prepared again. No payload field is touched, so a resent
		// instance carries the values it held when it was first built.
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1975;
	public const bool isTCP = true;
	public bool result;
	public MsgHead msgHead = new MsgHead();
}
public class CGGetSelfEscortInfoReq : MsgBase
{
	public CGGetSelfEscortInfoReq()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 21 = 20 head bytes + 1 for the bool unable, which is the only payload field.
		return 21;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1976);
		// unable is written even though it is the sole field, so the body is one byte long and
		// matches the length of 21.
		this.msgHead.Write(this.unable);
		return this.msgHead.innerBuf;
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
	
	public const ushort wCmd = 1976;
	public const bool isTCP = true;
	public bool unable;
	public MsgHead msgHead = new MsgHead();
}
public class GCGetSelfEscortInfoRst : MsgBase
{
	public GCGetSelfEscortInfoRst()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// The length comes from EscortData's static GetMsgLen plus the 20 head bytes, so a change
		// to EscortData's layout resizes this message without editing this line. The cast to
		// ushort drops any bits above 65535.
		return (ushort)(EscortData.GetMsgLen() + 20);
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1977);
		// The whole nested record goes out in one call to the MsgHead overload for EscortData. Its
		// internal order is set by that overload, not here.
		this.msgHead.Write(this.selfEscortData);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		// selfEscortData is passed by ref, so the read may fill the existing instance or replace
		// the reference.
		this.msgHead.Read(inByteArray, inLen, ref this.selfEscortData);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1977;
	public const bool isTCP = true;
	public MsgHead msgHead = new MsgHead();
	/// <summary>
	/// It is allocated at construction, so GetBytes has an instance to write even if the field was
	/// never assigned.
	/// </summary>
	public EscortData selfEscortData = new EscortData();
}
public class CGSelectEscortReq : MsgBase
{
	public CGSelectEscortReq()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 21 = 20 head bytes + 1 for isCrystalEscort.
		return 21;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1978);
		this.msgHead.Write(this.isCrystalEscort);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.isCrystalEscort);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1978;
	public const bool isTCP = true;
	public bool isCrystalEscort;
	public MsgHead msgHead = new MsgHead();
}
public class GCSelectEscortRst : MsgBase
{
	public GCSelectEscortRst()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 29 = 20 head bytes + 1 (bool isCrystalEscort) + 4 (uint escortId) + 4 (int rst).
		return 29;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1979);
		// The bool, uint, int order fixes the payload offsets. escortId starts at byte 1 and rst
		// at byte 5, with no padding, which is why the total is 29 rather than a rounded size.
		this.msgHead.Write(this.isCrystalEscort);
		this.msgHead.Write(this.escortId);
		this.msgHead.Write(this.rst);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.isCrystalEscort);
		this.msgHead.Read(inByteArray, inLen, ref this.escortId);
		this.msgHead.Read(inByteArray, inLen, ref this.rst);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1979;
	public const bool isTCP = true;
	public bool isCrystalEscort;
	public uint escortId;
	public int rst;
	public MsgHead msgHead = new MsgHead();
}
public class CGCancelSelectEscortReq : MsgBase
{
	public CGCancelSelectEscortReq()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 24 = 20 head bytes + 4 for the uint escortId.
		return 24;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1980);
		this.msgHead.Write(this.escortId);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.escortId);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1980;
	public const bool isTCP = true;
	public uint escortId;
	public MsgHead msgHead = new MsgHead();
}
public class GCCancelSelectEscortRst : MsgBase
{
	public GCCancelSelectEscortRst()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 28 = 20 head bytes + 4 (uint escortId) + 4 (int rst).
		return 28;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1981);
		// escortId sits at payload offset 0 and rst at offset 4. FromByteArray reads them in that
		// same order.
		this.msgHead.Write(this.escortId);
		this.msgHead.Write(this.rst);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.escortId);
		this.msgHead.Read(inByteArray, inLen, ref this.rst);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1981;
	public const bool isTCP = true;
	public uint escortId;
	public int rst;
	public MsgHead msgHead = new MsgHead();
}
public class CGGetCanBePlunderListReq : MsgBase
{
	public CGGetCanBePlunderListReq()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 21 = 20 head bytes + 1 for the bool unable, the only payload.
		return 21;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1982);
		this.msgHead.Write(this.unable);
		return this.msgHead.innerBuf;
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
	
	public const ushort wCmd = 1982;
	public const bool isTCP = true;
	public bool unable;
	public MsgHead msgHead = new MsgHead();
}
public class GCGetCanBePlunderListRst : MsgBase
{
	public GCGetCanBePlunderListRst()
	{
		// All five slots get fresh instances, so the array holds no null element after
		// construction. The loop bound, the array size on the field and the multiplier in
		// GetMsgLen are all 5 and must change together.
		for (int i = 0; i < 5; i++)
		{
			this.canBePlunderList[i] = new CanBePlunderEscort();
		}
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// With records of n bytes the total is 5n + 20. For example, n = 30 gives 170.
		return (ushort)(5 * CanBePlunderEscort.GetMsgLen() + 20);
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1983);
		// No count precedes the array, and the length always budgets for five records. All five
		// slots are written whether or not they hold meaningful data.
		this.msgHead.Write(this.canBePlunderList);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.canBePlunderList);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1983;
	public const bool isTCP = true;
	public MsgHead msgHead = new MsgHead();
	public CanBePlunderEscort[] canBePlunderList = new CanBePlunderEscort[5];
}
public class CGGetPlunderEscortInfoReq : MsgBase
{
	public CGGetPlunderEscortInfoReq()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 54 = 20 head bytes + 8 (ulong escortOwnerId) + 26 reserved for the name.
		return 54;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1984);
		this.msgHead.Write(this.escortOwnerId);
		// The name takes a fixed 26-byte slot regardless of its own length. The same 26 must be
		// passed to Read, and changing it also changes the 54 in GetMsgLen.
		this.msgHead.Write(26, this.escortOwnerName);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.escortOwnerId);
		this.msgHead.Read(inByteArray, inLen, 26, ref this.escortOwnerName);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1984;
	public const bool isTCP = true;
	public ulong escortOwnerId;
	/// <summary>
	/// escortOwnerName has no initializer, so it is null until it is assigned or filled by
	/// FromByteArray.
	/// </summary>
	public string escortOwnerName;
	public MsgHead msgHead = new MsgHead();
}
public class GCGetPlunderEscortInfoRst : MsgBase
{
	public GCGetPlunderEscortInfoRst()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 44 = 20 head bytes + six 4-byte fields: rst, escortId, escortDurationTime, escortState,
		// goblingsTotalHurt and carrierTotalHurt.
		return 44;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1985);
		// rst comes first here, at offset 0, while the select and cancel results put it last.
		// Payload offsets are specific to each type and cannot be shared. Here goblingsTotalHurt
		// is at 16 and carrierTotalHurt at 20.
		this.msgHead.Write(this.rst);
		this.msgHead.Write(this.escortId);
		this.msgHead.Write(this.escortDurationTime);
		this.msgHead.Write(this.escortState);
		this.msgHead.Write(this.goblingsTotalHurt);
		this.msgHead.Write(this.carrierTotalHurt);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.rst);
		this.msgHead.Read(inByteArray, inLen, ref this.escortId);
		this.msgHead.Read(inByteArray, inLen, ref this.escortDurationTime);
		this.msgHead.Read(inByteArray, inLen, ref this.escortState);
		this.msgHead.Read(inByteArray, inLen, ref this.goblingsTotalHurt);
		this.msgHead.Read(inByteArray, inLen, ref this.carrierTotalHurt);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1985;
	public const bool isTCP = true;
	public int rst;
	public uint escortId;
	public uint escortDurationTime;
	public int escortState;
	public uint goblingsTotalHurt;
	public uint carrierTotalHurt;
	public MsgHead msgHead = new MsgHead();
}
public class GCEscortObjChangeNtf : MsgBase
{
	public GCEscortObjChangeNtf()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 36 = 20 head bytes + four uints of 4 bytes each.
		return 36;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1986);
		// gateSrvTick leads the payload, so escortDurationTime, goblingsTotalHurt and
		// carrierTotalHurt sit at offsets 4, 8 and 12. In GCGetPlunderEscortInfoRst the same three
		// names sit at 8, 16 and 20.
		this.msgHead.Write(this.gateSrvTick);
		this.msgHead.Write(this.escortDurationTime);
		this.msgHead.Write(this.goblingsTotalHurt);
		this.msgHead.Write(this.carrierTotalHurt);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.gateSrvTick);
		this.msgHead.Read(inByteArray, inLen, ref this.escortDurationTime);
		this.msgHead.Read(inByteArray, inLen, ref this.goblingsTotalHurt);
		this.msgHead.Read(inByteArray, inLen, ref this.carrierTotalHurt);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1986;
	public const bool isTCP = true;
	public uint gateSrvTick;
	public uint escortDurationTime;
	public uint goblingsTotalHurt;
	public uint carrierTotalHurt;
	public MsgHead msgHead = new MsgHead();
}
public class GCEscortResultNtf : MsgBase
{
	public GCEscortResultNtf()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 32 = 20 head bytes + 4 (int result) + 4 (uint exp) + 4 (uint gold).
		return 32;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1987);
		// The signed result is written before the two unsigned amounts. Reading exp or gold as the
		// first field would misinterpret result's bytes.
		this.msgHead.Write(this.result);
		this.msgHead.Write(this.exp);
		this.msgHead.Write(this.gold);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.result);
		this.msgHead.Read(inByteArray, inLen, ref this.exp);
		this.msgHead.Read(inByteArray, inLen, ref this.gold);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1987;
	public const bool isTCP = true;
	public int result;
	public uint exp;
	public uint gold;
	public MsgHead msgHead = new MsgHead();
}
public class CGPickEscortProgressRewardReq : MsgBase
{
	public CGPickEscortProgressRewardReq()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 21 = 20 head bytes + 1, because progressId is a byte. Widening its type would require
		// raising this constant and the reply's 25 as well.
		return 21;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1988);
		this.msgHead.Write(this.progressId);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.progressId);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1988;
	public const bool isTCP = true;
	/// <summary>
	/// As a byte, progressId can hold only 0 to 255.
	/// </summary>
	public byte progressId;
	public MsgHead msgHead = new MsgHead();
}
public class GCPickEscortProgressRewardRst : MsgBase
{
	public GCPickEscortProgressRewardRst()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 25 = 20 head bytes + 1 (byte progressId) + 4 (int rst).
		return 25;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1989);
		// rst starts at payload offset 1, not 4. Fields are packed with no alignment padding, as
		// the 25-byte total shows.
		this.msgHead.Write(this.progressId);
		this.msgHead.Write(this.rst);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.progressId);
		this.msgHead.Read(inByteArray, inLen, ref this.rst);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1989;
	public const bool isTCP = true;
	public byte progressId;
	public int rst;
	public MsgHead msgHead = new MsgHead();
}
public class CGStartEscortOrPlunderReq : MsgBase
{
	public CGStartEscortOrPlunderReq()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 30 = 20 head bytes + 1 (isEscort) + 1 (crystalEscort) + 8 (ulong escortOwnerId).
		return 30;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1990);
		// The two bools come first, so escortOwnerId begins at payload offset 2. Reversing this
		// order would change nothing in the length but would break every reader.
		this.msgHead.Write(this.isEscort);
		this.msgHead.Write(this.crystalEscort);
		this.msgHead.Write(this.escortOwnerId);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.isEscort);
		this.msgHead.Read(inByteArray, inLen, ref this.crystalEscort);
		this.msgHead.Read(inByteArray, inLen, ref this.escortOwnerId);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1990;
	public const bool isTCP = true;
	public bool isEscort;
	public bool crystalEscort;
	public ulong escortOwnerId;
	public MsgHead msgHead = new MsgHead();
}
public class GCStartEscortOrPlunderRst : MsgBase
{
	public GCStartEscortOrPlunderRst()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 26 = 20 head bytes + 1 + 1 for the two bools + 4 for rst. escortOwnerId from the request
		// is not part of this layout.
		return 26;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1991);
		this.msgHead.Write(this.isEscort);
		this.msgHead.Write(this.crystalEscort);
		this.msgHead.Write(this.rst);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.isEscort);
		this.msgHead.Read(inByteArray, inLen, ref this.crystalEscort);
		this.msgHead.Read(inByteArray, inLen, ref this.rst);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1991;
	public const bool isTCP = true;
	public bool isEscort;
	public bool crystalEscort;
	public int rst;
	public MsgHead msgHead = new MsgHead();
}
public class CGPetSoulQuickPlunderReq : MsgBase
{
	public CGPetSoulQuickPlunderReq()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 24 = 20 head bytes + 4 for the int soulType.
		return 24;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1992);
		this.msgHead.Write(this.soulType);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.soulType);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1992;
	public const bool isTCP = true;
	public int soulType;
	public MsgHead msgHead = new MsgHead();
}
public class GCPetSoulQuickPlunderRst : MsgBase
{
	public GCPetSoulQuickPlunderRst()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 25 = 20 head bytes + 4 (int rst) + 1 (byte plunderCount). Here the byte trails the int,
		// the reverse of the progress reward result.
		return 25;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1993);
		this.msgHead.Write(this.rst);
		this.msgHead.Write(this.plunderCount);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.rst);
		this.msgHead.Read(inByteArray, inLen, ref this.plunderCount);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1993;
	public const bool isTCP = true;
	public int rst;
	/// <summary>
	/// plunderCount is a byte, so counts above 255 cannot be represented in this message.
	/// </summary>
	public byte plunderCount;
	public MsgHead msgHead = new MsgHead();
}
public class CGEscortUseInvincibleReq : MsgBase
{
	public CGEscortUseInvincibleReq()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 21 = 20 head bytes + 1. unusedArg is still written and read so the body keeps its one
		// byte.
		return 21;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1994);
		this.msgHead.Write(this.unusedArg);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.unusedArg);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1994;
	public const bool isTCP = true;
	public byte unusedArg;
	public MsgHead msgHead = new MsgHead();
}
public class GCEscortUseInvincibleRst : MsgBase
{
	public GCEscortUseInvincibleRst()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 24 = 20 head bytes + 4 for the int rst.
		return 24;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 1995);
		this.msgHead.Write(this.rst);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.rst);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 1995;
	public const bool isTCP = true;
	public int rst;
	public MsgHead msgHead = new MsgHead();
}
public class GCMobileDevilSquareAddTimeNoti : MsgBase
{
	public GCMobileDevilSquareAddTimeNoti()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 24 = 20 head bytes + 4 for the uint addTimeSec.
		return 24;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		// Command ids resume at 2001 after 1995. As in every class, this literal and wCmd must
		// match.
		this.msgHead.SetHead(this.GetMsgLen(), 2001);
		this.msgHead.Write(this.addTimeSec);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.addTimeSec);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 2001;
	public const bool isTCP = true;
	public uint addTimeSec;
	public MsgHead msgHead = new MsgHead();
}
public class CGMobileExchangeItemReq : MsgBase
{
	public CGMobileExchangeItemReq()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 21 = 20 head bytes + 1 for the bool unable.
		return 21;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 2002);
		this.msgHead.Write(this.unable);
		return this.msgHead.innerBuf;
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
	
	public const ushort wCmd = 2002;
	public const bool isTCP = true;
	public bool unable;
	public MsgHead msgHead = new MsgHead();
}
public class GCMobileExchangeItemRes : MsgBase
{
	public GCMobileExchangeItemRes()
	{
		// All twenty slots are filled before any Write or Read uses the array. The 20 here, in the
		// array size on the field and in GetMsgLen must stay equal.
		for (int i = 0; i < 20; i++)
		{
			this.baseInfo[i] = new ExchangeItemConfigBaseInfo();
		}
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// The terms are twenty records, one byte for the end flag and the 20 head bytes. With
		// records of n bytes this gives 20n + 21; for example, n = 10 yields 221.
		return (ushort)(20 * ExchangeItemConfigBaseInfo.GetMsgLen() + 1 + 20);
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		// The id 2004 belongs to this class even though the next class uses the lower 2003. Ids
		// follow wCmd, not declaration order.
		this.msgHead.SetHead(this.GetMsgLen(), 2004);
		this.msgHead.Write(this.baseInfo);
		// end trails the array, so it sits at payload offset 20n for records of n bytes.
		// FromByteArray can reach it only after reading all twenty records.
		this.msgHead.Write(this.end);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.baseInfo);
		this.msgHead.Read(inByteArray, inLen, ref this.end);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 2004;
	public const bool isTCP = true;
	public bool end;
	public MsgHead msgHead = new MsgHead();
	public ExchangeItemConfigBaseInfo[] baseInfo = new ExchangeItemConfigBaseInfo[20];
}
public class GCMobileExchangeItemGMRes : MsgBase
{
	public GCMobileExchangeItemGMRes()
	{
		// Only four slots exist here, and the multiplier in GetMsgLen and the field's array size
		// are also 4.
		for (int i = 0; i < 4; i++)
		{
			this.transitionItemConfigInfo[i] = new MobileExchangeItemConfigInfo();
		}
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// The length is 4n + 1 + 20 for records of n bytes, where the 1 is the trailing end flag.
		return (ushort)(4 * MobileExchangeItemConfigInfo.GetMsgLen() + 1 + 20);
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 2003);
		this.msgHead.Write(this.transitionItemConfigInfo);
		// As in GCMobileExchangeItemRes, end follows the whole array, at payload offset 4n.
		this.msgHead.Write(this.end);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.transitionItemConfigInfo);
		this.msgHead.Read(inByteArray, inLen, ref this.end);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 2003;
	public const bool isTCP = true;
	public bool end;
	public MsgHead msgHead = new MsgHead();
	public MobileExchangeItemConfigInfo[] transitionItemConfigInfo = new MobileExchangeItemConfigInfo[4];
}
public class GCMobileExchangeInfoInPlayerRes : MsgBase
{
	public GCMobileExchangeInfoInPlayerRes()
	{
		// A hundred fresh instances are created per message object, so the array is fully
		// populated even when only a few records matter.
		for (int i = 0; i < 100; i++)
		{
			this.transitionItemInfoInPlayer[i] = new ExchangeItemBaseInfoInPlayer();
		}
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// With a multiplier of 100, this is the largest length in the set. 100n + 20 fits a ushort
		// only while n is at most 655; above that the cast wraps and the head receives a wrong
		// length.
		return (ushort)(100 * ExchangeItemBaseInfoInPlayer.GetMsgLen() + 20);
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 2005);
		this.msgHead.Write(this.transitionItemInfoInPlayer);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.transitionItemInfoInPlayer);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 2005;
	public const bool isTCP = true;
	public MsgHead msgHead = new MsgHead();
	public ExchangeItemBaseInfoInPlayer[] transitionItemInfoInPlayer = new ExchangeItemBaseInfoInPlayer[100];
}
public class CGExeMobileExchangeItemReq : MsgBase
{
	public CGExeMobileExchangeItemReq()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 22 = 20 head bytes + 2 for the ushort activityID.
		return 22;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 2008);
		this.msgHead.Write(this.activityID);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.activityID);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 2008;
	public const bool isTCP = true;
	public ushort activityID;
	public MsgHead msgHead = new MsgHead();
}
public class GCExeMobileExchangeItemRes : MsgBase
{
	public GCExeMobileExchangeItemRes()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 28 = 20 head bytes + 2 (ushort activityID) + 2 (ushort alreadyRevNum) + 4 (int result).
		return 28;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 2009);
		// The payload offsets are 0, 2 and 4. Both ushorts precede the int, and FromByteArray
		// reads them in that order.
		this.msgHead.Write(this.activityID);
		this.msgHead.Write(this.alreadyRevNum);
		this.msgHead.Write(this.result);
		return this.msgHead.innerBuf;
	}
	
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		this.msgHead.Read(inByteArray, inLen, ref this.activityID);
		this.msgHead.Read(inByteArray, inLen, ref this.alreadyRevNum);
		this.msgHead.Read(inByteArray, inLen, ref this.result);
		return true;
	}
	
	public override void PrepareForResend()
	{
		this.msgHead.PrepareResendSeqID();
	}
	
	public const ushort wCmd = 2009;
	public const bool isTCP = true;
	public ushort activityID;
	public ushort alreadyRevNum;
	public int result;
	public MsgHead msgHead = new MsgHead();
}
public class CGMobileGetGoldenBoxTimeReq : MsgBase
{
	public CGMobileGetGoldenBoxTimeReq()
	{
		this.msgHead.IncKeyMsgSeq();
	}
	
	public override ushort GetMsgLen()
	{
		// 21 = 20 head bytes + 1 for the bool unable, the only payload field.
		return 21;
	}
	
	public override bool IsTcp()
	{
		return true;
	}
	
	public override byte[] GetBytes()
	{
		this.msgHead.SetHead(this.GetMsgLen(), 2010);
		// As in the other requests with only unable, the flag is sent so the body is not empty.
		this.msgHead.Write(this.unable);
		return this.msgHead.innerBuf;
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
	
	public const ushort wCmd = 2010;
	public const bool isTCP = true;
	public bool unable;
	public MsgHead msgHead = new MsgHead();
}
