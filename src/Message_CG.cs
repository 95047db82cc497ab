/*
 * Defines one message class per command code, each with a fixed-layout payload sent over TCP. Each
 * class owns a MsgHead and uses it in both directions. GetBytes stamps the head with the total
 * length from GetMsgLen and the class's wCmd, writes the fields in a fixed order, and returns the
 * head's inner buffer. FromByteArray parses the head from the incoming array, then reads the same
 * fields back in the same order. So for any class, GetMsgLen, GetBytes and FromByteArray must list
 * the same fields with the same sizes. Arrays of nested structs have a fixed slot count and are
 * always sent in full.
 */
using System;
using UnityEngine;


		/// <summary>
		/// Carries two UInt32 amounts, so the payload is 4 + 4 = 8 bytes after the header. The same
		/// instance can be serialized with GetBytes or filled from received bytes with
		/// FromByteArray.
		/// </summary>
		public class CGIncopyMoneyExpGainReq : MsgBase
		{
		/// <summary>
		/// GetBytes stamps this command code into the head on every call. Each class in this file
		/// uses a distinct value, from 626 up to 1433.
		/// </summary>
		public const UInt16 wCmd = 1431;
		/// <summary>
		/// This constant only mirrors IsTcp(), which returns the literal true. Changing the
		/// constant alone does not change what IsTcp reports.
		/// </summary>
		public const Boolean isTCP = true;

		public UInt32 moneyNum = 0;	//获得的金钱数
		public UInt32 expNum = 0;	//获得的经验值数

		public MsgHead msgHead = new MsgHead();

		/// <summary>
		/// IncKeyMsgSeq runs once per instance, at construction. Resending an existing object goes
		/// through PrepareForResend and PrepareResendSeqID instead, so building a message and
		/// resending one touch the head's sequence through different calls.
		/// </summary>
		public CGIncopyMoneyExpGainReq() : base()
		{
			msgHead.IncKeyMsgSeq();
		}

		/// <summary>
		/// Adds each payload field's byte size to the header size: here header + 4 + 4. SetHead
		/// stores this value in the head before any field is written, so it must equal the bytes
		/// the Writes below actually append.
		/// </summary>
		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //uint32Value

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			// The length is computed and set first, so the head is complete before any payload
			// Write runs.
			msgHead.SetHead(GetMsgLen(), wCmd);

			// These writes fix the wire layout: moneyNum first, then expNum. FromByteArray must
			// read them in this same order, or each value lands in the other field.
			msgHead.Write(moneyNum);
			msgHead.Write(expNum);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			// The head is parsed at arrOffset first. The field Reads that follow get no offset of
			// their own, so they rely on HeadFromByte having run first on this same msgHead.
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			// Read takes each field by ref, so the decoded value is stored straight into the
			// field.
			msgHead.Read(inByteArray, inLen, ref moneyNum);
			msgHead.Read(inByteArray, inLen, ref expNum);

			// Returns true in every case. This method neither checks the Read calls nor compares
			// inLen against GetMsgLen.
			return true;
		}

		/// <summary>
		/// Only the head's sequence ID is refreshed; the payload fields keep their values. A later
		/// GetBytes therefore sends the same moneyNum and expNum again.
		/// </summary>
		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}
		/// <summary>
		/// Carries three UInt32 IDs, 12 bytes of payload. They are written and read as task type,
		/// monster instance ID, then monster type ID.
		/// </summary>
		public class CGIncopyKillTaskMonsterReq : MsgBase
		{
		public const UInt16 wCmd = 1433;
		public const Boolean isTCP = true;

		public UInt32 taskTypeID = 0;	//额外击杀任务类型
		public UInt32 monsterInsID = 0;	//额外击杀任务第一个怪物的实例ID
		public UInt32 monsterTypeID = 0;	//额外击杀任务第一个怪物的类型ID

		public MsgHead msgHead = new MsgHead();

		public CGIncopyKillTaskMonsterReq() : base()
		{
			msgHead.IncKeyMsgSeq();
		}

		/// <summary>
		/// Header + 4 + 4 + 4. The three additions correspond to the three fields that GetBytes
		/// writes.
		/// </summary>
		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //uint32Value
			len += (UInt16)sizeof(UInt32);     //uint32Value

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			// If these three Writes are reordered, the Reads in FromByteArray must be reordered
			// too. All three are UInt32, so a mismatch still parses without any size error, but it
			// swaps the IDs.
			msgHead.Write(taskTypeID);
			msgHead.Write(monsterInsID);
			msgHead.Write(monsterTypeID);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref taskTypeID);
			msgHead.Read(inByteArray, inLen, ref monsterInsID);
			msgHead.Read(inByteArray, inLen, ref monsterTypeID);

			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}

		/// <summary>
		/// The payload is a single byte, so GetMsgLen is header + 1. The byte is written and read
		/// as is.
		/// </summary>
		public class CGGetPlayerLevelState : MsgBase
		{
		public const UInt16 wCmd = 626;
		public const Boolean isTCP = true;

		/// <summary>
		/// This byte is the entire payload. It stays at 0 unless a caller sets it before GetBytes.
		/// </summary>
		public Byte other = 0;	//无意义数据

		public MsgHead msgHead = new MsgHead();

		public CGGetPlayerLevelState() : base()
		{
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(Byte);     //byteValue

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			msgHead.Write(other);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref other);

			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}
		/// <summary>
		/// Sends a pack number followed by a fixed block of 50 PlayerLevelStruct entries. All 50
		/// are always written and read, so the payload is 4 + 50 × PlayerLevelStruct.GetMsgLen()
		/// bytes.
		/// </summary>
		public class GCGetPlayerLevelState : MsgBase
		{
		public const UInt16 wCmd = 627;
		public const Boolean isTCP = true;

		public UInt32 packNo = 0;	//分包编号
		/// <summary>
		/// This size, the constructor's loop bound and the multiplier in GetMsgLen all use 50. If
		/// only one of them changes, slots are left null or the head's length no longer matches the
		/// written bytes.
		/// </summary>
		public PlayerLevelStruct[] playerLevelState = new PlayerLevelStruct[50];

		public MsgHead msgHead = new MsgHead();

		public GCGetPlayerLevelState() : base()
		{
		// Each slot gets its own instance, so the array Write and Read find an object at every
		// index instead of null.
		for (Int32 i = 0;i < 50;i++)
		{
			playerLevelState[i] = new PlayerLevelStruct();
		}
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(UInt32);     //wordType
			// The cast keeps only the low 16 bits of the total. The whole message, header
			// included, must fit in 65535 bytes for the stored length to be exact.
			len += (UInt16)(50 * PlayerLevelStruct.GetMsgLen());     //SPlayerLevelState

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			msgHead.Write(packNo);
			// packNo precedes the array, and the whole 50-entry array is written in one call.
			// FromByteArray reads packNo then the array in the same order.
			msgHead.Write(playerLevelState);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref packNo);
			msgHead.Read(inByteArray, inLen, ref playerLevelState);

			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}
		/// <summary>
		/// Sends two arrays of 20 UInt16 values each. The payload is 20 × 2 + 20 × 2 = 80 bytes
		/// after the header.
		/// </summary>
		public class GCGetPlayerLevelRewardRes : MsgBase
		{
		public const UInt16 wCmd = 804;
		public const Boolean isTCP = true;

		/// <summary>
		/// The arrays are created with the field, and UInt16 elements default to 0, so the
		/// constructor needs no fill loop here. Both arrays must keep 20 elements to match
		/// GetMsgLen.
		/// </summary>
		public UInt16[] wroldMapRewardRecord = new UInt16[20];
		public UInt16[] worldMapLevelStarNum = new UInt16[20];

		public MsgHead msgHead = new MsgHead();

		public GCGetPlayerLevelRewardRes() : base()
		{

			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			// Each array contributes its element count times sizeof(UInt16), which is 2 bytes.
			len += (UInt16)(20 * sizeof(UInt16));     //wroldMapRewardRecord
			len += (UInt16)(20 * sizeof(UInt16));     //worldMapLevelStarNum

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			// The record array goes first and the star-count array second. Both are 40 bytes, so
			// swapping them on one side parses without error but exchanges their contents.
			msgHead.Write(wroldMapRewardRecord);
			msgHead.Write(worldMapLevelStarNum);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref wroldMapRewardRecord);
			msgHead.Read(inByteArray, inLen, ref worldMapLevelStarNum);

			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}
		/// <summary>
		/// The payload is 4 + 1 + 4 = 9 bytes: the grid position, a one-byte Boolean, and a count.
		/// </summary>
		public class CGUnlockBagGrid : MsgBase
		{
		public const UInt16 wCmd = 628;
		public const Boolean isTCP = true;

		public UInt32 gridPosition = 0;	//将要解锁的背包位置
		/// <summary>
		/// sizeof(Boolean) is 1 in C#, and GetMsgLen counts it as one byte. The following UInt32
		/// therefore sits right after it, with no padding counted.
		/// </summary>
		public Boolean byRuby = false;	//是否通过钻石解锁
		public UInt32 rubyNum = 0;	//使用的钻石个数（保留字段）

		public MsgHead msgHead = new MsgHead();

		public CGUnlockBagGrid() : base()
		{

			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(UInt32);     //wordType
			// The Boolean is counted between the two UInt32 sizes, matching where GetBytes writes
			// it.
			len += (UInt16)sizeof(Boolean);     //boolValue
			len += (UInt16)sizeof(UInt32);     //uint32Value

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			msgHead.Write(gridPosition);
			// byRuby sits between the two UInt32 fields. Moving it on one side shifts where
			// rubyNum is read on the other side by a byte.
			msgHead.Write(byRuby);
			msgHead.Write(rubyNum);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref gridPosition);
			msgHead.Read(inByteArray, inLen, ref byRuby);
			msgHead.Read(inByteArray, inLen, ref rubyNum);

			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}
		/// <summary>
		/// A single Int32 result makes up the whole payload, 4 bytes after the header.
		/// </summary>
		public class GCUnlockBagGrid : MsgBase
		{
		public const UInt16 wCmd = 629;
		public const Boolean isTCP = true;

		/// <summary>
		/// Because this is a signed Int32, negative values survive the write and read, handled
		/// through the Int32 overloads of Write and Read.
		/// </summary>
		public Int32 result = 0;	//解锁结果

		public MsgHead msgHead = new MsgHead();

		public GCUnlockBagGrid() : base()
		{
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(Int32);     //intValue

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			msgHead.Write(result);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref result);

			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}

		/// <summary>
		/// Carries two UInt32 values, 8 bytes of payload: timeLimit first, then copyLeftTime.
		/// </summary>
		public class GCMobileCopyCopyFightTimeLimit : MsgBase
		{
		public const UInt16 wCmd = 702;
		public const Boolean isTCP = true;

		public UInt32 timeLimit = 0;	//当前副本拥有的战斗总时间
		public UInt32 copyLeftTime = 0;	//当前副本剩余的战斗时间

		public MsgHead msgHead = new MsgHead();

		public GCMobileCopyCopyFightTimeLimit() : base()
		{
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //uint32Value

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			// timeLimit is written before copyLeftTime. Both are UInt32, so reading them in the
			// wrong order would still parse but would swap the two times.
			msgHead.Write(timeLimit);
			msgHead.Write(copyLeftTime);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref timeLimit);
			msgHead.Read(inByteArray, inLen, ref copyLeftTime);

			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}
		/// <summary>
		/// Carries only timeLimit, so the payload is 4 bytes. It uses its own command code, 703.
		/// </summary>
		public class GCMobileCopyCopyFightTimeOut : MsgBase
		{
		public const UInt16 wCmd = 703;
		public const Boolean isTCP = true;

		public UInt32 timeLimit = 0;	//当前副本总共允许的战斗时间

		public MsgHead msgHead = new MsgHead();

		public GCMobileCopyCopyFightTimeOut() : base()
		{
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(UInt32);     //wordType

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			msgHead.Write(timeLimit);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref timeLimit);

			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}
		/// <summary>
		/// Carries a signed option value followed by an unsigned count, 8 bytes of payload. The
		/// option comes first on the wire.
		/// </summary>
		public class GCSoloCopyFightReportReq : MsgBase
		{
		public const UInt16 wCmd = 704;
		public const Boolean isTCP = true;

		/// <summary>
		/// This is Int32, while the count after it is UInt32. The two sizes are equal, but the
		/// matching signed and unsigned overloads must be used on both sides.
		/// </summary>
		public Int32 reportOption = 0;	//表明客户端期望的上报内容
		public UInt32 needHurtInfoNum = 0;	//表明客户端期望的上报员工被攻击的详细信息的条数

		public MsgHead msgHead = new MsgHead();

		public GCSoloCopyFightReportReq() : base()
		{
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(Int32);     //intValue
			len += (UInt16)sizeof(UInt32);     //wordType

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			msgHead.Write(reportOption);
			msgHead.Write(needHurtInfoNum);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref reportOption);
			msgHead.Read(inByteArray, inLen, ref needHurtInfoNum);

			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}

		/// <summary>
		/// Sends ten UInt32 counters, then 3 SkillCDInfo and 16 ReportHurtInfo entries. The payload
		/// is 40 + 3 × SkillCDInfo.GetMsgLen() + 16 × ReportHurtInfo.GetMsgLen() bytes.
		/// </summary>
		public class CGSoloCopyFightReport : MsgBase
		{
		public const UInt16 wCmd = 705;
		public const Boolean isTCP = true;

		public UInt32 maxDmgVal = 0;	//单次最大伤害
		public UInt32 beDmgedAmount = 0;	//受到别人的伤害
		public UInt32 monsterKilled = 0;	//杀死的怪物个数
		public UInt32 maxContHitNum = 0;	//最大连击数
		public UInt32 playerCritAtkTimes = 0;	//角色暴击次数
		public UInt32 playerMissTimes = 0;	//角色闪避次数
		public UInt32 playerBlockTimes = 0;	//角色格挡次数
		public UInt32 playerAtkTimes = 0;	//角色攻击次数
		public UInt32 playerBeAtkedTimes = 0;	//角色被攻击次数
		/// <summary>
		/// This count travels in its own field. The hurt array is still serialized with all 16
		/// slots, whatever value the count holds.
		/// </summary>
		public UInt32 reportHurtInfoNum = 0;	//受攻击详细情况条数

		public MsgHead msgHead = new MsgHead();
		/// <summary>
		/// The field is declared after msgHead but written after reportHurtInfoNum. Wire order
		/// comes from GetBytes, not from the order of declarations.
		/// </summary>
		public SkillCDInfo[] skillInfo = new SkillCDInfo[3];
		public ReportHurtInfo[] arrHurtInfo = new ReportHurtInfo[16];

		public CGSoloCopyFightReport() : base()
		{
		// Both loops must use the same bounds as their arrays and the GetMsgLen multipliers: 3 for
		// skills, 16 for hurt entries.
		for (Int32 i = 0;i < 3;i++)
		{
			skillInfo[i] = new SkillCDInfo();
		}
		for (Int32 i = 0;i < 16;i++)
		{
			arrHurtInfo[i] = new ReportHurtInfo();
		}
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			// The ten sizeof(UInt32) additions correspond one to one with the ten counters. Adding
			// a counter needs a line here plus a Write and a Read at matching positions.
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //uint32Value
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)(3 * SkillCDInfo.GetMsgLen());     //arrSkillInfo
			len += (UInt16)(16 * ReportHurtInfo.GetMsgLen());     //arrHurtInfo

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			msgHead.Write(maxDmgVal);
			msgHead.Write(beDmgedAmount);
			msgHead.Write(monsterKilled);
			msgHead.Write(maxContHitNum);
			msgHead.Write(playerCritAtkTimes);
			msgHead.Write(playerMissTimes);
			msgHead.Write(playerBlockTimes);
			msgHead.Write(playerAtkTimes);
			msgHead.Write(playerBeAtkedTimes);
			msgHead.Write(reportHurtInfoNum);
			// The fixed-size arrays go after all the counters, skill entries before hurt entries.
			// FromByteArray reads them in this same order.
			msgHead.Write(skillInfo);
			msgHead.Write(arrHurtInfo);
			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref maxDmgVal);
			msgHead.Read(inByteArray, inLen, ref beDmgedAmount);
			msgHead.Read(inByteArray, inLen, ref monsterKilled);
			msgHead.Read(inByteArray, inLen, ref maxContHitNum);
			msgHead.Read(inByteArray, inLen, ref playerCritAtkTimes);
			msgHead.Read(inByteArray, inLen, ref playerMissTimes);
			msgHead.Read(inByteArray, inLen, ref playerBlockTimes);
			msgHead.Read(inByteArray, inLen, ref playerAtkTimes);
			msgHead.Read(inByteArray, inLen, ref playerBeAtkedTimes);
			msgHead.Read(inByteArray, inLen, ref reportHurtInfoNum);
			msgHead.Read(inByteArray, inLen, ref skillInfo);
			msgHead.Read(inByteArray, inLen, ref arrHurtInfo);
			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}

		/// <summary>
		/// Sends a count followed by 18 RgnKillMonsterInfo slots. The payload is 4 + 18 ×
		/// RgnKillMonsterInfo.GetMsgLen() bytes.
		/// </summary>
		public class CGSoloCopyFightKillMonsterReport : MsgBase
		{
		public const UInt16 wCmd = 706;
		public const Boolean isTCP = true;

		/// <summary>
		/// This count is written ahead of the array. The array still goes out with all 18 slots,
		/// whatever this number is.
		/// </summary>
		public UInt32 reportRegionNum = 0;	//KillMonsterInfo条数

		public MsgHead msgHead = new MsgHead();
		public RgnKillMonsterInfo[] monsterInfo = new RgnKillMonsterInfo[18];

		public CGSoloCopyFightKillMonsterReport() : base()
		{
		// Filling all 18 slots gives the array Write in GetBytes an object at every index.
		for (Int32 i = 0;i < 18;i++)
		{
			monsterInfo[i] = new RgnKillMonsterInfo();
		}
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)(18 * RgnKillMonsterInfo.GetMsgLen());     //monsterinfo

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			msgHead.Write(reportRegionNum);
			msgHead.Write(monsterInfo);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref reportRegionNum);
			// The array is read right after reportRegionNum, which mirrors the write order.
			msgHead.Read(inByteArray, inLen, ref monsterInfo);

			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}

		/// <summary>
		/// Sends thirteen scalar fields, twelve UInt32 and one Boolean. GetMsgLen therefore adds 12
		/// × 4 + 1 = 49 bytes to the header.
		/// </summary>
		public class GCMobileCopyScore : MsgBase
		{
		public const UInt16 wCmd = 707;
		public const Boolean isTCP = true;

		public UInt32 timeUsed = 0;	//打本的耗时
		public UInt32 starNum = 0;	//给出的评星
		/// <summary>
		/// This is the only one-byte field, and it sits third. The ten UInt32 fields after it
		/// follow it directly in the counted length.
		/// </summary>
		public Boolean isFastest = false;	//是否最快通本
		public UInt32 maxHitVal = 0;	//单次最大伤害
		public UInt32 hitPrize = 0;	//输出奖励
		public UInt32 maxDmgVal = 0;	//受到的最大伤害
		public UInt32 dmgPrize = 0;	//承受奖励
		public UInt32 monsterKilled = 0;	//怪物杀死数
		public UInt32 monsterKillPrize = 0;	//怪物杀死奖励
		public UInt32 moneyNum = 0;	//金钱数
		public UInt32 expNum = 0;	//经验值
		public UInt32 honourVal = 0;	//荣誉值
		public UInt32 bossQTETime = 0;	//boss的qte次数

		public MsgHead msgHead = new MsgHead();

		public GCMobileCopyScore() : base()
		{
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			// There is one addition per field, in the same order as the Writes. The sum does not
			// depend on order, so a mismatch here shows only as a wrong total, never as a wrong
			// offset.
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //uint32Value
			len += (UInt16)sizeof(Boolean);     //boolValue
			len += (UInt16)sizeof(UInt32);     //uint32Value
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //uint32Value
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //uint32Value
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //uint32Value
			len += (UInt16)sizeof(UInt32);     //uint32Value
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //uint32Value

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			msgHead.Write(timeUsed);
			msgHead.Write(starNum);
			msgHead.Write(isFastest);
			msgHead.Write(maxHitVal);
			msgHead.Write(hitPrize);
			msgHead.Write(maxDmgVal);
			msgHead.Write(dmgPrize);
			msgHead.Write(monsterKilled);
			msgHead.Write(monsterKillPrize);
			msgHead.Write(moneyNum);
			msgHead.Write(expNum);
			msgHead.Write(honourVal);
			msgHead.Write(bossQTETime);
			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			// The reads repeat GetBytes's sequence exactly. Missing one UInt32 would shift every
			// later field by 4 bytes.
			msgHead.Read(inByteArray, inLen, ref timeUsed);
			msgHead.Read(inByteArray, inLen, ref starNum);
			msgHead.Read(inByteArray, inLen, ref isFastest);
			msgHead.Read(inByteArray, inLen, ref maxHitVal);
			msgHead.Read(inByteArray, inLen, ref hitPrize);
			msgHead.Read(inByteArray, inLen, ref maxDmgVal);
			msgHead.Read(inByteArray, inLen, ref dmgPrize);
			msgHead.Read(inByteArray, inLen, ref monsterKilled);
			msgHead.Read(inByteArray, inLen, ref monsterKillPrize);
			msgHead.Read(inByteArray, inLen, ref moneyNum);
			msgHead.Read(inByteArray, inLen, ref expNum);
			msgHead.Read(inByteArray, inLen, ref honourVal);
			msgHead.Read(inByteArray, inLen, ref bossQTETime);
			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}
		/// <summary>
		/// Carries a level type, a signed difficulty and a stone count, 12 bytes of payload.
		/// </summary>
		public class CGMobileCopySweepReq : MsgBase
		{
		public const UInt16 wCmd = 708;
		public const Boolean isTCP = true;

		public UInt32 levelTypeID = 0;	//扫荡的副本的类型ID
		/// <summary>
		/// A signed Int32 sits between two UInt32 fields. All three are 4 bytes, so the length
		/// stays the same even if the type changes, but the overloads used on both sides must
		/// change together.
		/// </summary>
		public Int32 copyDiffcult = 0;	//扫荡副本的难度系数
		public UInt32 stoneUsed = 0;	//扫荡使用的钻石个数

		public MsgHead msgHead = new MsgHead();

		public CGMobileCopySweepReq() : base()
		{
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(Int32);     //intValue
			len += (UInt16)sizeof(UInt32);     //uint32Value

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			msgHead.Write(levelTypeID);
			msgHead.Write(copyDiffcult);
			msgHead.Write(stoneUsed);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref levelTypeID);
			msgHead.Read(inByteArray, inLen, ref copyDiffcult);
			msgHead.Read(inByteArray, inLen, ref stoneUsed);

			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}
		/// <summary>
		/// Sends a signed result, five UInt32 values and 15 ItemInMsg_CSharp slots. The payload is
		/// 4 + 5 × 4 + 15 × ItemInMsg_CSharp.GetMsgLen() = 24 + 15 × ItemInMsg_CSharp.GetMsgLen()
		/// bytes.
		/// </summary>
		public class GCMobileCopySweepRst : MsgBase
		{
		public const UInt16 wCmd = 709;
		public const Boolean isTCP = true;

		public Int32 sweepRst = 0;	//扫荡操作的结果
		public UInt32 leftSweepTimes = 0;	//剩余可扫荡次数
		public UInt32 levelTypeID = 0;	//已扫荡副本的类型ID
		public UInt32 stoneUsed = 0;	//扫荡使用的钻石个数
		public UInt32 sweepExpVal = 0;	//获取的经验值
		public UInt32 sweepMoneyNum = 0;	//获取的金钱数

		public MsgHead msgHead = new MsgHead();
		/// <summary>
		/// All 15 slots always go on the wire. This initializer, the constructor loop and GetMsgLen
		/// must all agree on 15.
		/// </summary>
		public ItemInMsg_CSharp[] sweepPrizeItems = new ItemInMsg_CSharp[15];

		public GCMobileCopySweepRst() : base()
		{
		for (Int32 i = 0;i < 15;i++)
		{
			sweepPrizeItems[i] = new ItemInMsg_CSharp();
		}
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(Int32);     //intValue
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //uint32Value
			len += (UInt16)sizeof(UInt32);     //uint32Value
			len += (UInt16)sizeof(UInt32);     //uint32Value
			// The item block is counted last, matching its place after sweepMoneyNum in GetBytes.
			len += (UInt16)(15 * ItemInMsg_CSharp.GetMsgLen());     //sweeppriceitems

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			msgHead.Write(sweepRst);
			msgHead.Write(leftSweepTimes);
			msgHead.Write(levelTypeID);
			msgHead.Write(stoneUsed);
			msgHead.Write(sweepExpVal);
			msgHead.Write(sweepMoneyNum);
			msgHead.Write(sweepPrizeItems);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref sweepRst);
			msgHead.Read(inByteArray, inLen, ref leftSweepTimes);
			msgHead.Read(inByteArray, inLen, ref levelTypeID);
			msgHead.Read(inByteArray, inLen, ref stoneUsed);
			msgHead.Read(inByteArray, inLen, ref sweepExpVal);
			msgHead.Read(inByteArray, inLen, ref sweepMoneyNum);
			// The item array is read last, after the six 4-byte scalars.
			msgHead.Read(inByteArray, inLen, ref sweepPrizeItems);
			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}

		/// <summary>
		/// Carries a single UInt32, so the payload is 4 bytes.
		/// </summary>
		public class CGIngroupPvpCurStatusReq : MsgBase
		{
		public const UInt16 wCmd = 752;
		public const Boolean isTCP = true;

		public UInt32 extraInfo = 0;    //额外信息，可能用来当做请求的标示

		public MsgHead msgHead = new MsgHead();

		public CGIngroupPvpCurStatusReq() : base()
		{
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(UInt32);     //uint32Value

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			msgHead.Write(extraInfo);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref extraInfo);

			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}
		/// <summary>
		/// Sends a signed season ID followed by 4 IngroupPvpRankInfoEle entries. The payload is 4 +
		/// 4 × IngroupPvpRankInfoEle.GetMsgLen() bytes.
		/// </summary>
		public class GCIngroupPvpCurStatusRst : MsgBase
		{
		public const UInt16 wCmd = 753;
		public const Boolean isTCP = true;

		public Int32 curSeasonID = 0;

		public MsgHead msgHead = new MsgHead();
		public IngroupPvpRankInfoEle[] firstPlayers = new IngroupPvpRankInfoEle[4];

		public GCIngroupPvpCurStatusRst() : base()
		{
		// Creates four instances, matching the array size and the multiplier in GetMsgLen.
		for (Int32 i = 0;i < 4;i++)
		{
			firstPlayers[i] = new IngroupPvpRankInfoEle();
		}
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(Int32);     //intValue
			len += (UInt16)(4 * IngroupPvpRankInfoEle.GetMsgLen());     //firstPlayers

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			msgHead.Write(curSeasonID);
			// The whole four-entry array follows curSeasonID in a single Write call.
			msgHead.Write(firstPlayers);
			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref curSeasonID);
			msgHead.Read(inByteArray, inLen, ref firstPlayers);

			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}

		/// <summary>
		/// Sends a Boolean, four Int32 values and three items. The payload is 1 + 4 × 4 + 3 ×
		/// ItemInMsg_CSharp.GetMsgLen() = 17 + 3 × ItemInMsg_CSharp.GetMsgLen() bytes.
		/// </summary>
		public class GCMobilePvpFightEnd : MsgBase
		{
		public const UInt16 wCmd = 740;
		public const Boolean isTCP = true;

		/// <summary>
		/// The Boolean comes first and is counted as one byte. The first Int32 therefore starts at
		/// payload offset 1, with no padding counted.
		/// </summary>
		public Boolean winOrLost = false;	//战斗是胜利还是失败
		/// <summary>
		/// This is Int32, so a negative change is carried intact, the same as newScore, medalChg
		/// and newMedalNum.
		/// </summary>
		public Int32 scoreChg = 0;
		public Int32 newScore = 0;	//新积分
		public Int32 medalChg = 0;	//勋章数
		public Int32 newMedalNum = 0;

		public MsgHead msgHead = new MsgHead();
		public ItemInMsg_CSharp[] prizeItems = new ItemInMsg_CSharp[3];  //3个奖励的物品

		public GCMobilePvpFightEnd() : base()
		{
		for (Int32 i = 0;i < 3;i++)
		{
			prizeItems[i] = new ItemInMsg_CSharp();
		}
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(Boolean);     //boolValue
			len += (UInt16)sizeof(Int32);     //intValue
			len += (UInt16)sizeof(Int32);     //intValue
			len += (UInt16)sizeof(Int32);     //intValue
			len += (UInt16)sizeof(Int32);     //intValue
			// All three item slots are counted every time, even those left at their constructed
			// defaults.
			len += (UInt16)(3 * ItemInMsg_CSharp.GetMsgLen());     //pricitems

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			msgHead.Write(winOrLost);
			msgHead.Write(scoreChg);
			msgHead.Write(newScore);
			msgHead.Write(medalChg);
			msgHead.Write(newMedalNum);
			msgHead.Write(prizeItems);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref winOrLost);
			msgHead.Read(inByteArray, inLen, ref scoreChg);
			msgHead.Read(inByteArray, inLen, ref newScore);
			msgHead.Read(inByteArray, inLen, ref medalChg);
			msgHead.Read(inByteArray, inLen, ref newMedalNum);
			msgHead.Read(inByteArray, inLen, ref prizeItems);

			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}
		/// <summary>
		/// Carries a single Int32, so the payload is 4 bytes.
		/// </summary>
		public class CGMobilePvpInfoReq : MsgBase
		{
		public const UInt16 wCmd = 741;
		public const Boolean isTCP = true;

		public Int32 tobeUsed = 0;    //暂停使用

		public MsgHead msgHead = new MsgHead();

		public CGMobilePvpInfoReq() : base()
		{
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(Int32);     //intValue

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			msgHead.Write(tobeUsed);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref tobeUsed);

			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}
		/// <summary>
		/// Sends ten scalar fields and two PvpScoreInfoOfRole blocks. The scalars add
		/// 4+4+2+1+1+4+4+4+4+2 = 30 bytes, so GetMsgLen is header + 30 + 2 ×
		/// PvpScoreInfoOfRole.GetMsgLen().
		/// </summary>
		public class GCMobilePvpInfoRst : MsgBase
		{
		public const UInt16 wCmd = 742;
		public const Boolean isTCP = true;

		public UInt32 lastMatchSeasonStartTime = 0;
		public UInt32 lastMatchSeasonEndTime = 0;
		public UInt16 lastMatchSectionID = 0;   //上个赛季的段位id
		/// <summary>
		/// A single Byte, so its value range is 0 to 255.
		/// </summary>
		public Byte scoreRank = 0;      //积分榜的排名
		public Boolean hasMatchPrize = false;	//是否有赛季奖励可领取
		public UInt32 scoreMatchTimeLeft = 0;	//剩余积分赛场的时间长度
		public UInt32 doublePrizeTimeLeft = 0;  //剩余双倍奖励的时间长度
		public UInt32 pvpForbiddenTimeLeft = 0; //剩余的pvp冷却时间
		public UInt32 curMatchSeasonID = 0; //当前赛季的ID
		public UInt16 curMatchSectionID = 0;    //当前赛季的段位id

		public MsgHead msgHead = new MsgHead();
		/// <summary>
		/// Both blocks are created with the field instead of in the constructor. They are single
		/// objects rather than arrays, so no fill loop is needed, and GetBytes writes both on every
		/// call.
		/// </summary>
		public PvpScoreInfoOfRole lastMatchInfo = new PvpScoreInfoOfRole(); //上个赛季的信息
		public PvpScoreInfoOfRole curMatchInfo = new PvpScoreInfoOfRole();  //本赛季的信息

		public GCMobilePvpInfoRst() : base()
		{
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt16);     //wordType
			len += (UInt16)sizeof(Byte);     //wordType
			// The lengths here follow wire order, not declaration order: lastMatchInfo is counted
			// right after scoreRank, where GetBytes writes it.
			len += (UInt16)(PvpScoreInfoOfRole.GetMsgLen());     //lastmatchinfo
			len += (UInt16)sizeof(Boolean);     //boolValue
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt32);     //uint32Value
			len += (UInt16)sizeof(UInt32);     //wordType
			len += (UInt16)sizeof(UInt16);     //wordType
			len += (UInt16)(PvpScoreInfoOfRole.GetMsgLen());     //curmatchinfo

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			// Each block is written after its related scalars: lastMatchInfo between scoreRank and
			// hasMatchPrize, curMatchInfo at the very end. FromByteArray repeats this exact
			// sequence.
			msgHead.Write(lastMatchSeasonStartTime);
			msgHead.Write(lastMatchSeasonEndTime);
			msgHead.Write(lastMatchSectionID);
			msgHead.Write(scoreRank);
			msgHead.Write(lastMatchInfo);
			msgHead.Write(hasMatchPrize);
			msgHead.Write(scoreMatchTimeLeft);
			msgHead.Write(doublePrizeTimeLeft);
			msgHead.Write(pvpForbiddenTimeLeft);
			msgHead.Write(curMatchSeasonID);
			msgHead.Write(curMatchSectionID);
			msgHead.Write(curMatchInfo);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref lastMatchSeasonStartTime);
			msgHead.Read(inByteArray, inLen, ref lastMatchSeasonEndTime);
			msgHead.Read(inByteArray, inLen, ref lastMatchSectionID);
			msgHead.Read(inByteArray, inLen, ref scoreRank);
			// This mirrors the write position of lastMatchInfo. Reading it after hasMatchPrize
			// instead would shift every later field by one byte.
			msgHead.Read(inByteArray, inLen, ref lastMatchInfo);
			msgHead.Read(inByteArray, inLen, ref hasMatchPrize);
			msgHead.Read(inByteArray, inLen, ref scoreMatchTimeLeft);
			msgHead.Read(inByteArray, inLen, ref doublePrizeTimeLeft);
			msgHead.Read(inByteArray, inLen, ref pvpForbiddenTimeLeft);
			msgHead.Read(inByteArray, inLen, ref curMatchSeasonID);
			msgHead.Read(inByteArray, inLen, ref curMatchSectionID);
			msgHead.Read(inByteArray, inLen, ref curMatchInfo);
			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}
		/// <summary>
		/// Carries two Int32 values, 8 bytes of payload.
		/// </summary>
		public class CGMobilePvpGetPrizeReq : MsgBase
		{
		public const UInt16 wCmd = 743;
		public const Boolean isTCP = true;

		public Int32 rankSection = 0;	//所获取奖励的段位的id
		public Int32 crossGroupOrInGroup = 0; //标示目前请求的是组内赛的赛季奖励还是越阶赛的

		public MsgHead msgHead = new MsgHead();

		public CGMobilePvpGetPrizeReq() : base()
		{
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(Int32);     //intValue
			// This addition counts crossGroupOrInGroup, the second Int32 that GetBytes writes.
			len += (UInt16)sizeof(Int32);

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			msgHead.Write(rankSection);
			msgHead.Write(crossGroupOrInGroup);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref rankSection);
			msgHead.Read(inByteArray, inLen, ref crossGroupOrInGroup);

			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}
		/// <summary>
		/// Sends an Int32, a Boolean, an Int32 and three items. The payload is 4 + 1 + 4 + 3 ×
		/// ItemInMsg_CSharp.GetMsgLen() bytes.
		/// </summary>
		public class GCMobilePvpGetPrizeRst : MsgBase
		{
		public const UInt16 wCmd = 744;
		public const Boolean isTCP = true;

		public Int32 rankSection = 0;
		public Boolean isSucceed = false;
		public Int32 prizeType = 0; //获取到的奖励种类

		public MsgHead msgHead = new MsgHead();
		public ItemInMsg_CSharp[] prizeItems = new ItemInMsg_CSharp[3];  //3个赛季奖励的物品

		public GCMobilePvpGetPrizeRst() : base()
		{
		for (Int32 i = 0;i < 3;i++)
		{
			prizeItems[i] = new ItemInMsg_CSharp();
		}
			msgHead.IncKeyMsgSeq();
		}

		public override UInt16 GetMsgLen()
		{
			UInt16 len = (UInt16)MsgHead.GetMsgLen();

			len += (UInt16)sizeof(Int32);     //intValue
			len += (UInt16)sizeof(Boolean);     //boolValue
			// This counts prizeType. The Boolean before it is one byte, so prizeType follows at
			// payload offset 5, with no padding counted.
			len += (UInt16)sizeof(Int32);
			len += (UInt16)(3 * ItemInMsg_CSharp.GetMsgLen());     //pricitems

			return len;
		}

		public override Boolean IsTcp()
		{
			return true;
		}

		public override byte[] GetBytes()
		{
			msgHead.SetHead(GetMsgLen(), wCmd);

			msgHead.Write(rankSection);
			msgHead.Write(isSucceed);
			msgHead.Write(prizeType);
			msgHead.Write(prizeItems);

			return msgHead.innerBuf;
		}

		public override Boolean FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
		{
			msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

			msgHead.Read(inByteArray, inLen, ref rankSection);
			msgHead.Read(inByteArray, inLen, ref isSucceed);
			msgHead.Read(inByteArray, inLen, ref prizeType);
			// All three item slots are read on every parse, after prizeType, the same place
			// GetBytes writes them.
			msgHead.Read(inByteArray, inLen, ref prizeItems);

			return true;
		}

		public override void PrepareForResend()
		{
			msgHead.PrepareResendSeqID();
		}
			}
