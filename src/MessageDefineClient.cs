/// <summary>
/// Defines fixed-size request and result messages for golden boxes, a gold tree, crystal exchange,
/// supplication, red envelopes and title lists. Each class subclasses MsgBase and carries a command
/// number in wCmd and an isTCP flag that IsTcp returns. Every class owns one MsgHead. Its
/// constructor calls IncKeyMsgSeq, and GetBytes calls SetHead with GetMsgLen and wCmd, then writes
/// the payload fields in a fixed order into the head's innerBuf. FromByteArray calls HeadFromByte
/// and reads the same fields in the same order. GetMsgLen in each class is 20 plus the payload byte
/// count, so a field added to the write and read sequences must also be added to that sum.
/// </summary>
public class GCMobileGetGoldenBoxTimeRst : MsgBase
{
    /// <summary>
    /// The value SetHead stamps into the head. Command numbers in this file are not in ascending
    /// order (2033 to 2036 appear before 2020 to 2025), so find a message by its value, not its
    /// position.
    /// </summary>
    public const ushort wCmd = 2011;
    /// <summary>
    /// Constant true here and in every class below; IsTcp simply returns it.
    /// </summary>
    public const bool isTCP = true;
    /// <summary>
    /// Payload is startTime, endTime and isExpire, written and read in that order, 9 bytes in all.
    /// </summary>
    public uint startTime;
    public uint endTime;
    public bool isExpire;
    /// <summary>
    /// One head per instance, used both for building outgoing bytes and for parsing incoming ones,
    /// so a single instance shares its head state between both directions.
    /// </summary>
    public MsgHead msgHead = new MsgHead();

    public GCMobileGetGoldenBoxTimeRst()
    {
        // Runs once per new instance, including instances created only to decode a received
        // buffer.
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Worked sum: 20 + 4 × 2 + 1 = 29, because C# fixes sizeof(bool) at 1 and sizeof(uint) at
        // 4.
        return (ushort)(20 + (ushort)sizeof(uint) * 2 + (ushort)sizeof(bool));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        // SetHead must come before the field writes, since it receives the total length and
        // command for the buffer the writes go into.
        msgHead.SetHead(GetMsgLen(), wCmd);
        // These three writes must stay in the same order as the three reads in FromByteArray;
        // swapping them would put endTime's bytes into startTime on the other side.
        msgHead.Write(startTime);
        msgHead.Write(endTime);
        msgHead.Write(isExpire);
        // Returns the innerBuf reference held by msgHead, not an array built in this method.
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // Only HeadFromByte is given arrOffset. The following reads take no offset of their own,
        // so they depend on the position msgHead sets up, and HeadFromByte has to run first.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref startTime);
        msgHead.Read(inByteArray, inLen, ref endTime);
        msgHead.Read(inByteArray, inLen, ref isExpire);

        // Returns true unconditionally; any handling of input shorter than the payload rests with
        // the Read calls, which receive inLen.
        return true;
    }

    public override void PrepareForResend()
    {
        // Lets the same instance be sent again through PrepareResendSeqID, rather than through a
        // new construction that would call IncKeyMsgSeq again.
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Request with a single ushort payload, itemType.
/// </summary>
public class CGMobileDelGoldenBoxReq : MsgBase
{
    public const ushort wCmd = 2012;
    public const bool isTCP = true;
    public ushort itemType;
    public MsgHead msgHead = new MsgHead();

    public CGMobileDelGoldenBoxReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 22 = 20 + 2 bytes for the ushort itemType.
        return 22;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // itemType is the only field written, so the buffer holds exactly the two bytes counted in
        // GetMsgLen after the head.
        msgHead.Write(itemType);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref itemType);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Result carrying one uint errorCode.
/// </summary>
public class GCMobileDelGoldenBoxRst : MsgBase
{
    public const ushort wCmd = 2013;
    public const bool isTCP = true;
    /// <summary>
    /// Declared uint here, while GCMobileGoldTreeBuyRst and GCOpenGoldenBoxRst use int. Both types
    /// are 4 bytes, so the length is 24 either way, but the Write and Read overloads chosen follow
    /// this declared type.
    /// </summary>
    public uint errorCode;
    public MsgHead msgHead = new MsgHead();

    public GCMobileDelGoldenBoxRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 24 = 20 + 4 bytes for errorCode.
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
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref errorCode);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 取得搖錢樹部份資料
public class CGMobileGetGoldTreeInfoReq : MsgBase
{
    public const ushort wCmd = 2014;
    public const bool isTCP = true;
    /// <summary>
    /// nouse is still written and read, so its 2 bytes are part of the 22 that GetMsgLen reports;
    /// dropping it would require changing that constant too.
    /// </summary>
    public ushort nouse;
    public MsgHead msgHead = new MsgHead();

    public CGMobileGetGoldTreeInfoReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 22 = 20 + 2 for the ushort nouse.
        return 22;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(nouse);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref nouse);

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 取得搖錢樹部份資料
public class GCMobileGetGoldTreeInfoRst : MsgBase
{
    public const ushort wCmd = 2015;
    public const bool isTCP = true;
    public uint startTime;      // 開始時間
    public uint endTime;        // 結束時間
    /// <summary>
    /// Eight uint fields from startTime to getItemNumMax make up the 32 fixed payload bytes counted
    /// in GetMsgLen.
    /// </summary>
    public uint goldTreeID;   // 搖錢樹編號
    public uint costItemID;     // 消耗物品
    public uint costItemNum;    // 消耗物品數量
    public uint getItemID;      // 獲得物品
    public uint getItemNumMin;  // 固定獎勵最小值
    public uint getItemNumMax;  // 固定獎勵最大值
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// Six slots, matched by the loop bound in the constructor and the multiplier 6 in GetMsgLen;
    /// all three must change together.
    /// </summary>
    public GoldTreeRecordStruct[] records = new GoldTreeRecordStruct[6];      // 固定獎勵獲得紀錄

    public GCMobileGetGoldTreeInfoRst()
    {
        // Fills every slot with a new GoldTreeRecordStruct before anything else touches the array,
        // so Write and Read are never handed an empty slot.
        for (int i = 0; i < 6; i++)
        {
            records[i] = new GoldTreeRecordStruct();
        }
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 32 is the eight uints at 4 bytes each. For example, a record length of 10 gives 32 + 60
        // + 20 = 112. The casts to ushort wrap silently in an unchecked context if the product
        // grows past 65535.
        return (ushort)(32 + (ushort)(6 * GoldTreeRecordStruct.GetMsgLen()) + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The eight scalar writes follow declaration order, and the record array comes last; the
        // reads below mirror this exactly.
        msgHead.Write(startTime);
        msgHead.Write(endTime);
        msgHead.Write(goldTreeID);
        msgHead.Write(costItemID);
        msgHead.Write(costItemNum);
        msgHead.Write(getItemID);
        msgHead.Write(getItemNumMin);
        msgHead.Write(getItemNumMax);
        // The whole six-element array is written in one call after the scalars, so the records
        // always sit at the end of the payload.
        msgHead.Write(records);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref startTime);
        msgHead.Read(inByteArray, inLen, ref endTime);
        msgHead.Read(inByteArray, inLen, ref goldTreeID);
        msgHead.Read(inByteArray, inLen, ref costItemID);
        msgHead.Read(inByteArray, inLen, ref costItemNum);
        msgHead.Read(inByteArray, inLen, ref getItemID);
        msgHead.Read(inByteArray, inLen, ref getItemNumMin);
        msgHead.Read(inByteArray, inLen, ref getItemNumMax);
        // Reads into the array field by ref, after the eight scalars, matching the write order.
        msgHead.Read(inByteArray, inLen, ref records);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 搖錢樹購買要求
public class CGMobileGoldTreeBuyReq : MsgBase
{
    public const ushort wCmd = 2016;
    public const bool isTCP = true;
    /// <summary>
    /// Single uint payload, hence the fixed length of 24 = 20 + 4.
    /// </summary>
    public uint goldTreeID;   // 搖錢樹編號
    public MsgHead msgHead = new MsgHead();

    public CGMobileGoldTreeBuyReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // goldTreeID is the only payload field.
        msgHead.Write(goldTreeID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref goldTreeID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 搖錢樹購買結果
public class GCMobileGoldTreeBuyRst : MsgBase
{
    public const ushort wCmd = 2017;
    public const bool isTCP = true;
    /// <summary>
    /// Signed int result code, 4 bytes.
    /// </summary>
    public int errorCode;
    public MsgHead msgHead = new MsgHead();

    public GCMobileGoldTreeBuyRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 24 = 20 + 4 for the int errorCode.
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
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref errorCode);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 取得藍晶換紅晶資訊要求
public class CGGetBlueBuyRedCrystalInfoReq : MsgBase
{
    public const ushort wCmd = 2033;
    public const bool isTCP = true;
    /// <summary>
    /// Placeholder ushort, still serialized, so the message length is 22.
    /// </summary>
    public ushort nouse;
    public MsgHead msgHead = new MsgHead();

    public CGGetBlueBuyRedCrystalInfoReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 22 = 20 + 2.
        return 22;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(nouse);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref nouse);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 取得藍晶換紅晶資訊結果
public class GCGetBlueBuyRedCrystalInfoRst : MsgBase
{
    public const ushort wCmd = 2034;
    public const bool isTCP = true;
    /// <summary>
    /// Three 4-byte fields in the order attID, costBlueCrystal, willGetRedCrystal.
    /// </summary>
    public uint attID;
    public uint costBlueCrystal;      // 消耗藍晶量
    public uint willGetRedCrystal;      // 可以購買的紅晶量
    public MsgHead msgHead = new MsgHead();

    public GCGetBlueBuyRedCrystalInfoRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 32 = 20 + 3 × 4.
        return 32;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // attID leads the payload; the read order below depends on that.
        msgHead.Write(attID);
        msgHead.Write(costBlueCrystal);
        msgHead.Write(willGetRedCrystal);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref attID);
        msgHead.Read(inByteArray, inLen, ref costBlueCrystal);
        msgHead.Read(inByteArray, inLen, ref willGetRedCrystal);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 藍晶換紅晶要求
public class CGBlueBuyRedCrystalReq : MsgBase
{
    public const ushort wCmd = 2035;
    public const bool isTCP = true;
    /// <summary>
    /// Only attID is sent with this request.
    /// </summary>
    public uint attID;
    public MsgHead msgHead = new MsgHead();

    public CGBlueBuyRedCrystalReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 24 = 20 + 4 for attID.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(attID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref attID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 藍晶換紅晶結果
public class GCBlueBuyRedCrystalRst : MsgBase
{
    public const ushort wCmd = 2036;
    public const bool isTCP = true;
    /// <summary>
    /// errorCode is signed, unlike the two uint amounts that follow it; all three are 4 bytes.
    /// </summary>
    public int errorCode;
    public uint costBlueCrystal;      // 消耗藍晶量
    public uint getRedCrystal;        // 實際得到的紅晶量
    public MsgHead msgHead = new MsgHead();

    public GCBlueBuyRedCrystalRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 32 = 20 + 4 (int) + 4 + 4 (two uints).
        return 32;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // errorCode first, then the two amounts; FromByteArray reads in this same sequence.
        msgHead.Write(errorCode);
        msgHead.Write(costBlueCrystal);
        msgHead.Write(getRedCrystal);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref errorCode);
        msgHead.Read(inByteArray, inLen, ref costBlueCrystal);
        msgHead.Read(inByteArray, inLen, ref getRedCrystal);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 神殿祝禱界面打開請求
public class CGMobileGetSupplicationReq : MsgBase
{
    public const ushort wCmd = 2020;
    public const bool isTCP = true;
    /// <summary>
    /// One-byte bool placeholder, kept so the payload has a byte to write and read.
    /// </summary>
    public bool unusedArg; // 无用占位，保持兼容
    public MsgHead msgHead = new MsgHead();

    public CGMobileGetSupplicationReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 21 = 20 + 1 for the bool.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(unusedArg);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref unusedArg);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 神殿祝禱界面打开
public class GCMobileGetSupplicationRst : MsgBase
{
    public const ushort wCmd = 2021;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// A single nested SupplicationInfo, created with the instance so GetBytes always has an object
    /// to write.
    /// </summary>
    public SupplicationInfo supplicateInfo = new SupplicationInfo();

    public GCMobileGetSupplicationRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The payload size comes from the static SupplicationInfo.GetMsgLen, so changes to that
        // struct's layout carry into this length automatically.
        return (ushort)(SupplicationInfo.GetMsgLen() + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // Writes the nested struct as one unit; its internal field order is defined by
        // SupplicationInfo, not here.
        msgHead.Write(supplicateInfo);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Reads into supplicateInfo by ref, in the same position the write used.
        msgHead.Read(inByteArray, inLen, ref supplicateInfo);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 神殿祝禱請求
public class CGMobileSupplicateReq : MsgBase
{
    public const ushort wCmd = 2022;
    public const bool isTCP = true;
    /// <summary>
    /// Payload is a bool followed by a uint, written in that order.
    /// </summary>
    public bool useGold;
    public uint SupplicationCost;//每祝禱消耗值
    public MsgHead msgHead = new MsgHead();

    public CGMobileSupplicateReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 20 + 1 + 4 = 25; sizeof(bool) contributes the single byte.
        return (ushort)(20 + sizeof(bool) + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // useGold goes first; reversing these two writes would change the byte layout the reader
        // expects.
        msgHead.Write(useGold);
        msgHead.Write(SupplicationCost);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref useGold);
        msgHead.Read(inByteArray, inLen, ref SupplicationCost);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 神殿祝禱结果
public class GCMobileSupplicateRst : MsgBase
{
    public const ushort wCmd = 2023;
    public const bool isTCP = true;
    /// <summary>
    /// Ten payload fields; two are bytes (attrType and supplicationGrade) and the rest are 4-byte
    /// int or uint.
    /// </summary>
    public int rst;
    public byte attrType;
    public uint addAttrValue;
    public uint totalAttrValue;
    public uint extraAttrType;
    public uint addExtraAttrValue;
    public uint TotalExtraAttrValue;
    public byte supplicationGrade;
    public uint supplicationGradeProgress;
    public uint supplicationCount;

    public MsgHead msgHead = new MsgHead();

    public GCMobileSupplicateRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Worked sum in field order: 4 + 1 + 4 + 4 + 4 + 4 + 4 + 1 + 4 + 4 = 34, plus 20 gives 54.
        // Any field added to GetBytes needs its size added here as well.
        return (ushort)(sizeof(int) + sizeof(byte) + sizeof(uint) + sizeof(uint)
            + sizeof(uint) + sizeof(uint) + sizeof(uint) + sizeof(byte) + sizeof(uint)
            + sizeof(uint) + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // Write order follows the field declarations exactly and must stay aligned with the ten
        // reads in FromByteArray.
        msgHead.Write(rst);
        msgHead.Write(attrType);
        msgHead.Write(addAttrValue);
        msgHead.Write(totalAttrValue);
        msgHead.Write(extraAttrType);
        msgHead.Write(addExtraAttrValue);
        msgHead.Write(TotalExtraAttrValue);
        msgHead.Write(supplicationGrade);
        msgHead.Write(supplicationGradeProgress);
        msgHead.Write(supplicationCount);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        // Ten reads mirroring the ten writes; a mismatch in any one shifts every field after it.
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref attrType);
        msgHead.Read(inByteArray, inLen, ref addAttrValue);
        msgHead.Read(inByteArray, inLen, ref totalAttrValue);
        msgHead.Read(inByteArray, inLen, ref extraAttrType);
        msgHead.Read(inByteArray, inLen, ref addExtraAttrValue);
        msgHead.Read(inByteArray, inLen, ref TotalExtraAttrValue);
        msgHead.Read(inByteArray, inLen, ref supplicationGrade);
        msgHead.Read(inByteArray, inLen, ref supplicationGradeProgress);
        msgHead.Read(inByteArray, inLen, ref supplicationCount);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 神殿祝禱重置請求
public class CGMobileReopenSupplicationReq : MsgBase
{
    public const ushort wCmd = 2024;
    public const bool isTCP = true;
    /// <summary>
    /// One-byte placeholder, same shape as the request for command 2020.
    /// </summary>
    public bool unusedArg; // 无用占位，保持兼容
    public MsgHead msgHead = new MsgHead();

    public CGMobileReopenSupplicationReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 21 = 20 + 1.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(unusedArg);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref unusedArg);

        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 神殿祝禱重置结果
public class GCMobileReopenSupplicationRst : MsgBase
{
    public const ushort wCmd = 2025;
    public const bool isTCP = true;
    /// <summary>
    /// Signed int result; it is the only payload.
    /// </summary>
    public int rst;
    public MsgHead msgHead = new MsgHead();

    public GCMobileReopenSupplicationRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 0x00000004 is just 4, the size of rst, giving 24.
        return 20 + 0x00000004;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(rst);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref rst);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 进入红包，发放普通红包主配置
public class GCMobileNormalRedEnvelopeRes : MsgBase
{
    public const ushort wCmd = 2026;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// Fixed at 20 slots, matched by the constructor loop and the multiplier in GetMsgLen.
    /// </summary>
    public RedEnvelopeConfigBaseInfo[] baseInfo = new RedEnvelopeConfigBaseInfo[20];

    public GCMobileNormalRedEnvelopeRes()
    {
        // Every slot is filled before use, so all 20 entries exist even when fewer carry
        // meaningful data.
        for (int i = 0; i < 20; i++)
        {
            baseInfo[i] = new RedEnvelopeConfigBaseInfo();
        }
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The first 20 is the slot count and the trailing 20 is the same fixed amount added in
        // every class. For example, an entry length of 12 gives 240 + 20 = 260.
        return (ushort)((ushort)(20 * RedEnvelopeConfigBaseInfo.GetMsgLen()) + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The whole array is written in one call, so all 20 entries are always sent.
        msgHead.Write(baseInfo);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref baseInfo);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// GM红包
public class GCMobileRedEnvelopeGMRes : MsgBase
{
    public const ushort wCmd = 2027;
    public const bool isTCP = true;
    /// <summary>
    /// Placeholder bool; the message has no other payload.
    /// </summary>
    public bool unusedArg; // 无用占位，保持兼容
    public MsgHead msgHead = new MsgHead();

    public GCMobileRedEnvelopeGMRes()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 21 = 20 + 1.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(unusedArg);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref unusedArg);

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 玩家信息产生的红包
public class GCMobileRedEnvelopeInfoInPlayerRes : MsgBase
{
    public const ushort wCmd = 2028;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// Forty slots, tied to the constructor loop and the multiplier 40 in GetMsgLen.
    /// </summary>
    public RedEnvelopeStructInPlayerInfo[] redEnvelopeInfo = new RedEnvelopeStructInPlayerInfo[40];

    public GCMobileRedEnvelopeInfoInPlayerRes()
    {
        // Populates all 40 entries so the array has no empty slot at write or read time.
        for (int i = 0; i < 40; i++)
        {
            redEnvelopeInfo[i] = new RedEnvelopeStructInPlayerInfo();
        }
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The ushort result only holds while RedEnvelopeStructInPlayerInfo.GetMsgLen() is at most
        // 1637: 40 × 1637 + 20 = 65500. At 1638 the sum is 65540, and in an unchecked context the
        // outer cast wraps it to 4.
        return (ushort)((ushort)(40 * RedEnvelopeStructInPlayerInfo.GetMsgLen()) + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(redEnvelopeInfo);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref redEnvelopeInfo);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 保存红包信息 - 请求
public class CGSaveMobileRedEnvelopeReq : MsgBase
{
    public const ushort wCmd = 2029;
    public const bool isTCP = true;
    /// <summary>
    /// ushort tagID followed by an int status, 6 payload bytes.
    /// </summary>
    public ushort tagID;//红包ID
    public int redEnvelopeStatusType;
    public MsgHead msgHead = new MsgHead();

    public CGSaveMobileRedEnvelopeReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 26 = 20 + 2 + 4.
        return 26;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // tagID before redEnvelopeStatusType, which is the order FromByteArray reads back.
        msgHead.Write(tagID);
        msgHead.Write(redEnvelopeStatusType);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref tagID);
        msgHead.Read(inByteArray, inLen, ref redEnvelopeStatusType);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 保存红包信息 - 结果
public class GCSaveMobileRedEnvelopeRes : MsgBase
{
    public const ushort wCmd = 2030;
    public const bool isTCP = true;
    public ushort tagID;//红包ID
    public int redEnvelopeStatusType;
    /// <summary>
    /// result is the third field, written after tagID and status.
    /// </summary>
    public int result;//保存结果
    public MsgHead msgHead = new MsgHead();

    public GCSaveMobileRedEnvelopeRes()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The 24 already includes result's 4 bytes, so the total is 20 + 4 + 2 + 4 = 30.
        return (ushort)(24 + sizeof(ushort) + sizeof(int));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // Three writes in declaration order: ushort, int, int.
        msgHead.Write(tagID);
        msgHead.Write(redEnvelopeStatusType);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref tagID);
        msgHead.Read(inByteArray, inLen, ref redEnvelopeStatusType);
        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 领取红包奖励 - 请求
public class CGGetMobileRedEnvelopeRewardReq : MsgBase
{
    public const ushort wCmd = 2031;
    public const bool isTCP = true;
    /// <summary>
    /// Same 6-byte payload layout as the save request for command 2029.
    /// </summary>
    public ushort tagID;//红包ID
    public int redEnvelopeStatusType;
    public MsgHead msgHead = new MsgHead();

    public CGGetMobileRedEnvelopeRewardReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 26 = 20 + 2 + 4.
        return 26;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(tagID);
        msgHead.Write(redEnvelopeStatusType);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref tagID);
        msgHead.Read(inByteArray, inLen, ref redEnvelopeStatusType);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 领取红包奖励 - 结果
public class GCGetMobileRedEnvelopeRewardRes : MsgBase
{
    public const ushort wCmd = 2032;
    public const bool isTCP = true;
    public ushort tagID;//红包ID
    public int redEnvelopeStatusType;
    /// <summary>
    /// result sits after tagID and redEnvelopeStatusType in the byte order.
    /// </summary>
    public int result;//领取结果
    public MsgHead msgHead = new MsgHead();

    public GCGetMobileRedEnvelopeRewardRes()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Same arithmetic as the save result: 24 folds in result's 4 bytes, for a total of 30.
        return (ushort)(24 + sizeof(ushort) + sizeof(int));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // Write sequence ushort, int, int must mirror the three reads below.
        msgHead.Write(tagID);
        msgHead.Write(redEnvelopeStatusType);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref tagID);
        msgHead.Read(inByteArray, inLen, ref redEnvelopeStatusType);
        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 开启手机黄金宝箱的结果
public class GCOpenGoldenBoxRst : MsgBase
{
    public const ushort wCmd = 2037;
    public const bool isTCP = true;
    /// <summary>
    /// Signed int, the only payload field.
    /// </summary>
    public int errorCode;
    public MsgHead msgHead = new MsgHead();

    public GCOpenGoldenBoxRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 24 = 20 + 4.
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
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref errorCode);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 请求称号名单
public class CGMobileRoleTitleListReq : MsgBase
{
    public const ushort wCmd = 2038;
    public const bool isTCP = true;
    /// <summary>
    /// One-byte placeholder that is still serialized.
    /// </summary>
    public byte unuse;
    public MsgHead msgHead = new MsgHead();

    public CGMobileRoleTitleListReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 21 = 20 + 1 for the byte.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(unuse);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref unuse);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 称号名单开始
public class GCMobileRoleTitleListRstBegin : MsgBase
{
    public const ushort wCmd = 2039;
    public const bool isTCP = true;
    /// <summary>
    /// Carries only the one placeholder byte, so the message length is 21.
    /// </summary>
    public byte unuse;
    public MsgHead msgHead = new MsgHead();

    public GCMobileRoleTitleListRstBegin()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 21 = 20 + 1.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(unuse);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref unuse);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 称号名单
public class GCMobileRoleTitleListRst : MsgBase
{
    public const ushort wCmd = 2040;
    public const bool isTCP = true;
    /// <summary>
    /// One-byte count written ahead of the list. GetMsgLen and GetBytes still cover all 36 slots
    /// whatever value it holds.
    /// </summary>
    public byte validNum;
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// Thirty-six slots, tied to the constructor loop and the multiplier 36 in GetMsgLen.
    /// </summary>
    public TitleInMsg[] titleList = new TitleInMsg[36];
    public GCMobileRoleTitleListRst()
    {
        // Fills all 36 slots so the full array can be written and read.
        for (int i = 0; i < 36; i++)
        {
            titleList[i] = new TitleInMsg();
        }
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 1 for validNum plus 36 entries plus 20. For example, an entry length of 8 gives 1 + 288
        // + 20 = 309.
        return (ushort)(1 + (ushort)(36 * TitleInMsg.GetMsgLen()) + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // validNum precedes titleList, so a reader obtains the count before the entries.
        msgHead.Write(validNum);
        msgHead.Write(titleList);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref validNum);
        // Reads validNum and then the whole 36-slot array, in the same order as GetBytes.
        msgHead.Read(inByteArray, inLen, ref titleList);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
