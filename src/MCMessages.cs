/*
 * Defines fixed-layout network messages, each a MsgBase subclass that turns its public fields into
 * bytes through its own MsgHead and back again. Sending takes one path: set the fields and call
 * GetBytes, which gives SetHead the length from GetMsgLen and the wCmd, writes each field in a
 * fixed order, and returns the head's buffer. Receiving mirrors it: FromByteArray parses the head,
 * then reads the same fields in the same order, so within a class the write and read sequences
 * must stay identical. Each instance keeps its byte state in its own msgHead, and every
 * constructor calls IncKeyMsgSeq on it. Classes mostly come in pairs with neighbouring command
 * numbers, the second usually carrying a result.
 */
using System;
using UnityEngine;


/// <summary>
/// The pattern of this class repeats in every class below: a wCmd constant, an isTCP flag, a
/// private MsgHead, public payload fields, and the same five members that move those fields through
/// the head.
/// </summary>
public class CGEnterMyGuardAstrology : MsgBase
{
	/// <summary>
	/// Command number that GetBytes hands to SetHead along with the length. Each class in this file
	/// has its own value from 656 to 683, though they are not in file order: 679 and 680 appear
	/// before 674 to 678.
	/// </summary>
	public const UInt16 wCmd = 656; 
	/// <summary>
	/// Returned by IsTcp; every class in this file sets it to true.
	/// </summary>
	public const bool isTCP = true; 

	/// <summary>
	/// Per-instance head that holds the outgoing buffer; GetBytes returns its innerBuf itself
	/// rather than a separate array built in this class.
	/// </summary>
	public MsgHead msgHead = new MsgHead();

	/// <summary>
	/// The constructor always calls IncKeyMsgSeq, including for instances made only to be filled by
	/// FromByteArray.
	/// </summary>
	public CGEnterMyGuardAstrology()
	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Sole payload field; the length 21 is the 20-byte head implied by the single-uint messages'
	/// 24, plus 1 byte for this bool.
	/// </summary>
	public bool other; 


    public  override UInt16 GetMsgLen() 
    { 
		// Must equal the head plus the bytes the Write calls produce. Across this file the
		// constants fit 20 for the head, 4 per uint or int, and 1 per bool or byte; here 20 + 1 =
		// 21. Adding, removing or retyping a field means changing this constant in step.
		return 21;
    }
    public override bool IsTcp() { return isTCP; }

	/// <summary>
	/// SetHead runs first, so the length and command are set before any field is appended; the
	/// field writes then follow in exactly the order FromByteArray reads them.
	/// </summary>
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(other);
		return msgHead.innerBuf;
	}

	/// <summary>
	/// HeadFromByte takes arrOffset but the Read calls take no offset, so the position inside
	/// inByteArray is carried by msgHead from the head parse onward, with inLen passed to every
	/// read. The method returns true whatever the reads find.
	/// </summary>
	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref other);
		return true;
	}

	/// <summary>
	/// Only the head's sequence id is touched through PrepareResendSeqID; the payload fields are
	/// left unchanged.
	/// </summary>
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class GCEnterMyGuardAstrology : MsgBase
{
	public const UInt16 wCmd = 657; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public GCEnterMyGuardAstrology()
	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// The four fields here are all 4 bytes wide, giving 20 + 4 × 4 = 36 for GetMsgLen.
	/// </summary>
	public uint decNum; 
	public uint equipAstrologyLimitGridNum; 
	public uint alreadyEquipAstrologyGridNum; 
	/// <summary>
	/// Signed, while the three fields before it are unsigned; the declared type picks which Write
	/// and Read overloads are used, so changing it changes how the same 4 bytes are interpreted.
	/// </summary>
	public int  result; 


    public  override UInt16 GetMsgLen() 
    { 
		return 36;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		// The order is decNum, limit, already-equipped count, result. Since all four are 4 bytes,
		// swapping two writes without swapping the matching reads would exchange the values with
		// no length mismatch to reveal it.
		msgHead.Write(decNum);
		msgHead.Write(equipAstrologyLimitGridNum);
		msgHead.Write(alreadyEquipAstrologyGridNum);
		msgHead.Write(result);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref decNum);
		msgHead.Read(inByteArray,inLen,ref equipAstrologyLimitGridNum);
		msgHead.Read(inByteArray,inLen,ref alreadyEquipAstrologyGridNum);
		msgHead.Read(inByteArray,inLen,ref result);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class CGAddAstrologyFloor : MsgBase
{
	public const UInt16 wCmd = 658; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public CGAddAstrologyFloor()
	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Single uint payload: 20 + 4 = 24.
	/// </summary>
	public uint curFloor; 


    public  override UInt16 GetMsgLen() 
    { 
		return 24;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(curFloor);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref curFloor);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class GCAddAstrologyFloor : MsgBase
{
	public const UInt16 wCmd = 659; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public GCAddAstrologyFloor()
	{
		msgHead.IncKeyMsgSeq();
	}

	public uint fromFloor; 
	public uint toFloor; 
	public uint curGetAstrology; 
	public uint curDecNum; 
	public int result; 


    public  override UInt16 GetMsgLen() 
    { 
		// Five 4-byte fields: 20 + 5 × 4 = 40.
		return 40;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		// The two floor values go first, then the astrology and count values, and result is last;
		// FromByteArray below keeps the same sequence.
		msgHead.Write(fromFloor);
		msgHead.Write(toFloor);
		msgHead.Write(curGetAstrology);
		msgHead.Write(curDecNum);
		msgHead.Write(result);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref fromFloor);
		msgHead.Read(inByteArray,inLen,ref toFloor);
		msgHead.Read(inByteArray,inLen,ref curGetAstrology);
		msgHead.Read(inByteArray,inLen,ref curDecNum);
		msgHead.Read(inByteArray,inLen,ref result);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/// <summary>
/// Byte layout identical to CGAddAstrologyFloor, one uint after the head and 24 bytes in all; only
/// wCmd 660 against 658 tells the two apart.
/// </summary>
public class CGGetAstrologyCurFloor : MsgBase
{
	public const UInt16 wCmd = 660; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public CGGetAstrologyCurFloor()
	{
		msgHead.IncKeyMsgSeq();
	}

	public uint curFloor; 


    public  override UInt16 GetMsgLen() 
    { 
		return 24;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(curFloor);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref curFloor);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class GCGetAstrologyCurFloor : MsgBase
{
	public const UInt16 wCmd = 661; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public GCGetAstrologyCurFloor()
	{
		msgHead.IncKeyMsgSeq();
	}

	public uint curFloor; 
	public uint astrologyID; 
	/// <summary>
	/// An int among uints; both are 4 bytes, so the total stays 20 + 16 = 36.
	/// </summary>
	public int gridNumInCache; 
	public int  result; 


    public  override UInt16 GetMsgLen() 
    { 
		return 36;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(curFloor);
		msgHead.Write(astrologyID);
		msgHead.Write(gridNumInCache);
		msgHead.Write(result);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref curFloor);
		msgHead.Read(inByteArray,inLen,ref astrologyID);
		msgHead.Read(inByteArray,inLen,ref gridNumInCache);
		msgHead.Read(inByteArray,inLen,ref result);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class CGEquipMyAstrology : MsgBase
{
	public const UInt16 wCmd = 662; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public CGEquipMyAstrology()
	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Four uints naming a source slot and item and a target slot and item, written in this order;
	/// the response class below repeats them in the same order.
	/// </summary>
	public uint from_Grid_Bag; 
	public uint from_Astrology_Bag; 
	public uint to_Grid_EuqipList; 
	public uint to_Astrology_EquipList; 


    public  override UInt16 GetMsgLen() 
    { 
		return 36;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(from_Grid_Bag);
		msgHead.Write(from_Astrology_Bag);
		msgHead.Write(to_Grid_EuqipList);
		msgHead.Write(to_Astrology_EquipList);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref from_Grid_Bag);
		msgHead.Read(inByteArray,inLen,ref from_Astrology_Bag);
		msgHead.Read(inByteArray,inLen,ref to_Grid_EuqipList);
		msgHead.Read(inByteArray,inLen,ref to_Astrology_EquipList);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class GCEquipMyAstrology : MsgBase
{
	public const UInt16 wCmd = 663; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public GCEquipMyAstrology()
	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Same four fields as the request, in the same order, with result appended, so the length
	/// grows from 36 to 36 + 4 = 40.
	/// </summary>
	public uint from_Grid_Bag; 
	public uint from_Astrology_Bag; 
	public uint to_Grid_EuqipList; 
	public uint to_Astrology_EquipList; 
	public int  result; 


    public  override UInt16 GetMsgLen() 
    { 
		return 40;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(from_Grid_Bag);
		msgHead.Write(from_Astrology_Bag);
		msgHead.Write(to_Grid_EuqipList);
		msgHead.Write(to_Astrology_EquipList);
		msgHead.Write(result);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref from_Grid_Bag);
		msgHead.Read(inByteArray,inLen,ref from_Astrology_Bag);
		msgHead.Read(inByteArray,inLen,ref to_Grid_EuqipList);
		msgHead.Read(inByteArray,inLen,ref to_Astrology_EquipList);
		msgHead.Read(inByteArray,inLen,ref result);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class CGDecMyAstrology : MsgBase
{
	public const UInt16 wCmd = 664; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public CGDecMyAstrology()
	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Fixed at 30 slots, and GetMsgLen counts all of them: 30 × 4 = 120 bytes per array. Assigning
	/// an array of another length would no longer match the stated total.
	/// </summary>
	public uint[] Dec_Grid = new uint[30]; 
	public uint[] Dec_AstrologyID = new uint[30]; 
	/// <summary>
	/// Sent alongside the arrays, but nothing in this class ties it to them; both arrays are always
	/// written in full at 30 entries, whatever decNum holds.
	/// </summary>
	public uint decNum; 
	public int decArea; 


    public  override UInt16 GetMsgLen() 
    { 
		// 268 = 20 for the head + 120 + 120 for the two arrays + 4 for decNum + 4 for decArea.
		return 268;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		// Whole arrays are written one after the other, all of Dec_Grid before any of
		// Dec_AstrologyID, then the two scalars.
		msgHead.Write(Dec_Grid);
		msgHead.Write(Dec_AstrologyID);
		msgHead.Write(decNum);
		msgHead.Write(decArea);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		// The arrays are passed by ref, so the read may assign a new array to the field; reading
		// follows the write order, arrays first.
		msgHead.Read(inByteArray,inLen,ref Dec_Grid);
		msgHead.Read(inByteArray,inLen,ref Dec_AstrologyID);
		msgHead.Read(inByteArray,inLen,ref decNum);
		msgHead.Read(inByteArray,inLen,ref decArea);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class GCDecMyAstrology : MsgBase
{
	public const UInt16 wCmd = 665; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public GCDecMyAstrology()
	{
		msgHead.IncKeyMsgSeq();
	}

	public uint decNum; 
	public int result; 


    public  override UInt16 GetMsgLen() 
    { 
		// A uint and an int after the head: 20 + 4 + 4 = 28.
		return 28;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(decNum);
		msgHead.Write(result);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref decNum);
		msgHead.Read(inByteArray,inLen,ref result);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class CGUpgradeMyAstrology : MsgBase
{
	public const UInt16 wCmd = 666; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public CGUpgradeMyAstrology()
	{
		msgHead.IncKeyMsgSeq();
	}

	public uint Upgrade_Grid; 
	public uint Upgrade_AstrologyID; 
	/// <summary>
	/// decArea is also the last field of CGDecMyAstrology, an int in both classes.
	/// </summary>
	public int decArea; 


    public  override UInt16 GetMsgLen() 
    { 
		// Three 4-byte fields: 20 + 12 = 32.
		return 32;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(Upgrade_Grid);
		msgHead.Write(Upgrade_AstrologyID);
		msgHead.Write(decArea);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref Upgrade_Grid);
		msgHead.Read(inByteArray,inLen,ref Upgrade_AstrologyID);
		msgHead.Read(inByteArray,inLen,ref decArea);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/// <summary>
/// Same layout as GCDecMyAstrology, a uint then an int for 28 bytes; only wCmd 667 differs.
/// </summary>
public class GCUpgradeMyAstrology : MsgBase
{
	public const UInt16 wCmd = 667; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public GCUpgradeMyAstrology()
	{
		msgHead.IncKeyMsgSeq();
	}

	public uint curDecNum; 
	public int result; 


    public  override UInt16 GetMsgLen() 
    { 
		return 28;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(curDecNum);
		msgHead.Write(result);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref curDecNum);
		msgHead.Read(inByteArray,inLen,ref result);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/// <summary>
/// Same 21-byte single-bool layout as CGEnterMyGuardAstrology, told apart only by wCmd 668.
/// </summary>
public class CGAddEquipGridNumInAstrology : MsgBase
{
	public const UInt16 wCmd = 668; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public CGAddEquipGridNumInAstrology()
	{
		msgHead.IncKeyMsgSeq();
	}

	public bool other; 


    public  override UInt16 GetMsgLen() 
    { 
		return 21;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(other);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref other);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class GCAddEquipGridNumInAstrology : MsgBase
{
	public const UInt16 wCmd = 669; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public GCAddEquipGridNumInAstrology()
	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// newLimit is written before result, giving 20 + 4 + 4 = 28.
	/// </summary>
	public uint newLimit; 
	public int  result; 


    public  override UInt16 GetMsgLen() 
    { 
		return 28;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(newLimit);
		msgHead.Write(result);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref newLimit);
		msgHead.Read(inByteArray,inLen,ref result);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class CGFromCacheToBagInAstrology : MsgBase
{
	public const UInt16 wCmd = 670; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public CGFromCacheToBagInAstrology()
	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Three 12-slot arrays written as whole blocks one after another rather than interleaved: all
	/// cacheGridNum values, then all cacheAstrologyId values, then all bagGridNum values, then
	/// storeNum.
	/// </summary>
	public uint[] cacheGridNum = new uint[12]; 
	public uint[] cacheAstrologyId = new uint[12]; 
	public uint[] bagGridNum = new uint[12]; 
	/// <summary>
	/// storeNum travels after the arrays; the arrays are still sent with all 12 entries whatever
	/// its value.
	/// </summary>
	public uint storeNum; 


    public  override UInt16 GetMsgLen() 
    { 
		// 168 = 20 + 3 × 12 × 4 (144) + 4 for storeNum.
		return 168;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(cacheGridNum);
		msgHead.Write(cacheAstrologyId);
		msgHead.Write(bagGridNum);
		msgHead.Write(storeNum);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref cacheGridNum);
		msgHead.Read(inByteArray,inLen,ref cacheAstrologyId);
		msgHead.Read(inByteArray,inLen,ref bagGridNum);
		msgHead.Read(inByteArray,inLen,ref storeNum);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class GCFromCacheToBagInAstrology : MsgBase
{
	public const UInt16 wCmd = 671; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public GCFromCacheToBagInAstrology()
	{
		msgHead.IncKeyMsgSeq();
	}

	public int  result; 


    public  override UInt16 GetMsgLen() 
    { 
		// Only result follows the head: 20 + 4 = 24.
		return 24;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(result);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref result);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/// <summary>
/// Another single-bool request of 21 bytes, distinguished by wCmd 672.
/// </summary>
public class CGGetEquipAstrology : MsgBase
{
	public const UInt16 wCmd = 672; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public CGGetEquipAstrology()
	{
		msgHead.IncKeyMsgSeq();
	}

	public bool other; 


    public  override UInt16 GetMsgLen() 
    { 
		return 21;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(other);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref other);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class GCGetEquipAstrology : MsgBase
{
	public const UInt16 wCmd = 673; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public GCGetEquipAstrology()
	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Fixed at 12 entries, all of which are counted in the length.
	/// </summary>
	public uint[] equipAstrologyList = new uint[12]; 
	public int  result; 


    public  override UInt16 GetMsgLen() 
    { 
		// 72 = 20 + 12 × 4 (48) + 4 for result.
		return 72;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(equipAstrologyList);
		msgHead.Write(result);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref equipAstrologyList);
		msgHead.Read(inByteArray,inLen,ref result);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
/// <summary>
/// Single-bool layout again, 21 bytes, under wCmd 679.
/// </summary>
public class CGAddAstrologyFloorVIPReq : MsgBase
{
	public const UInt16 wCmd = 679; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public CGAddAstrologyFloorVIPReq()
	{
		msgHead.IncKeyMsgSeq();
	}

	public bool other; 


    public  override UInt16 GetMsgLen() 
    { 
		return 21;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(other);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref other);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class GCAddAstrologyFloorVIPRes : MsgBase
{
	public const UInt16 wCmd = 680; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public GCAddAstrologyFloorVIPRes()
	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Same kinds of values as GCAddAstrologyFloor but in a different order: curGetAstrology,
	/// curDecNum, curFloor, then result. Code handling both responses must go through each class's
	/// own fields, not shared positions.
	/// </summary>
	public uint curGetAstrology; 
	public uint curDecNum; 
	public uint curFloor; 
	public int  result; 


    public  override UInt16 GetMsgLen() 
    { 
		// Four 4-byte fields: 20 + 16 = 36.
		return 36;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(curGetAstrology);
		msgHead.Write(curDecNum);
		msgHead.Write(curFloor);
		msgHead.Write(result);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref curGetAstrology);
		msgHead.Read(inByteArray,inLen,ref curDecNum);
		msgHead.Read(inByteArray,inLen,ref curFloor);
		msgHead.Read(inByteArray,inLen,ref result);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class CGGetOtherPlayerInfoInMC : MsgBase
{
	public const UInt16 wCmd = 674; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public CGGetOtherPlayerInfoInMC()
	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Single uint payload, 24 bytes.
	/// </summary>
	public uint playerLevel; 


    public  override UInt16 GetMsgLen() 
    { 
		return 24;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(playerLevel);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref playerLevel);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class GCGetOtherPlayerInfoInMC : MsgBase
{
	public const UInt16 wCmd = 675; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public GCGetOtherPlayerInfoInMC()
	{
		// Fills all 4 slots so that every element holds an object before GetBytes or FromByteArray
		// touches the array; the field initializer has already created the array by the time this
		// body runs.
		for (int i=0; i<4; ++i)
		{
			remotePlayerInfoList[i] = new RemotePlayerInfoForMC();
		}
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Both arrays hold 4 entries, and the length formula assumes exactly that count for each.
	/// </summary>
	public RemotePlayerInfoForMC[] remotePlayerInfoList = new RemotePlayerInfoForMC[4]; 
	public int[] relationship = new int[4]; 


    public  override UInt16 GetMsgLen() 
    { 
		// Length is computed rather than fixed: 4 times each entry's length, 16 for the four
		// relationship ints, and 20 for the head. If each entry were 100 bytes the total would be
		// 400 + 16 + 20 = 436. In C#'s default unchecked context a total above 65535 would wrap in
		// the casts instead of throwing.
		return (UInt16)((UInt16)(4 * RemotePlayerInfoForMC.GetMsgLen()) + 16 + 20);
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		// All four entries are written before any relationship value, and FromByteArray reads them
		// in the same order.
		msgHead.Write(remotePlayerInfoList);
		msgHead.Write(relationship);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref remotePlayerInfoList);
		msgHead.Read(inByteArray,inLen,ref relationship);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class GCGetOtherPlayerInfoInMCEnd : MsgBase
{
	public const UInt16 wCmd = 676; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public GCGetOtherPlayerInfoInMCEnd()
	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Lone bool after the head, 21 bytes; its command 676 directly follows
	/// GCGetOtherPlayerInfoInMC's 675.
	/// </summary>
	public bool end; 


    public  override UInt16 GetMsgLen() 
    { 
		return 21;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(end);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref end);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}

public class CGGetWorldMapAwardReq : MsgBase
{
	public const UInt16 wCmd = 677; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public CGGetWorldMapAwardReq()
	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	///世界地图Id
	/// </summary>
	public uint worldMapId; 
	/// <summary>
	///取得第几个宝箱的奖励
	/// </summary>
	public uint rewardLevel; 


    public  override UInt16 GetMsgLen() 
    { 
		// Two uints: 20 + 8 = 28.
		return 28;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(worldMapId);
		msgHead.Write(rewardLevel);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref worldMapId);
		msgHead.Read(inByteArray,inLen,ref rewardLevel);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class GCGetWorldMapAwardRes : MsgBase
{
	public const UInt16 wCmd = 678; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public GCGetWorldMapAwardRes()
	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	///世界地图Id
	/// </summary>
	public uint worldMapId; 
	/// <summary>
	///已领到第几个宝箱的奖励
	/// </summary>
	public uint awardLevel; 
	/// <summary>
	///领取成功或失败
	/// </summary>
	public bool result; 


    public  override UInt16 GetMsgLen() 
    { 
		return 29;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(worldMapId);
		msgHead.Write(awardLevel);
		msgHead.Write(result);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref worldMapId);
		msgHead.Read(inByteArray,inLen,ref awardLevel);
		msgHead.Read(inByteArray,inLen,ref result);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class CGUnequipSkillReq : MsgBase
{
	public const UInt16 wCmd = 681; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public CGUnequipSkillReq()
	{
		msgHead.IncKeyMsgSeq();
	}

	public uint skillID; 
	public uint position; 
	/// <summary>
	/// A byte, adding 1 to the total: 20 + 4 + 4 + 1 = 29, the same count as GCGetWorldMapAwardRes
	/// though the layouts differ.
	/// </summary>
	public byte skillPage; 


    public  override UInt16 GetMsgLen() 
    { 
		return 29;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(skillID);
		msgHead.Write(position);
		// skillPage is written last, after the two uints, and FromByteArray reads it last as well.
		msgHead.Write(skillPage);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref skillID);
		msgHead.Read(inByteArray,inLen,ref position);
		msgHead.Read(inByteArray,inLen,ref skillPage);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class GCUnequipSkillRes : MsgBase
{
	public const UInt16 wCmd = 682; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public GCUnequipSkillRes()
	{
		msgHead.IncKeyMsgSeq();
	}

	/// <summary>
	/// Single int result: 20 + 4 = 24.
	/// </summary>
	public int  result; 


    public  override UInt16 GetMsgLen() 
    { 
		return 24;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(result);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref result);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
public class CGSwapSkillReq : MsgBase
{
	public const UInt16 wCmd = 683; 
	public const bool isTCP = true; 

	public MsgHead msgHead = new MsgHead();

	public CGSwapSkillReq()
	{
		msgHead.IncKeyMsgSeq();
	}

	public uint skillID_from; 
	public uint position_from; 
	public uint skillID_to; 
	public uint position_to; 
	/// <summary>
	/// Byte-sized, unlike the four uint fields before it.
	/// </summary>
	public byte skillPage; 


    public  override UInt16 GetMsgLen() 
    { 
		// 37 = 20 + 4 × 4 for the two id and position pairs + 1 for skillPage.
		return 37;
    }
    public override bool IsTcp() { return isTCP; }

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(skillID_from);
		msgHead.Write(position_from);
		msgHead.Write(skillID_to);
		msgHead.Write(position_to);
		// The from pair is written before the to pair and skillPage comes last; reversing the
		// pairs on one side only would swap source and target with no change in length.
		msgHead.Write(skillPage);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray , int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref skillID_from);
		msgHead.Read(inByteArray,inLen,ref position_from);
		msgHead.Read(inByteArray,inLen,ref skillID_to);
		msgHead.Read(inByteArray,inLen,ref position_to);
		msgHead.Read(inByteArray,inLen,ref skillPage);
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
