/*
 * Turns each of a set of game request and reply messages into a fixed-length byte buffer and back.
 * Every message class owns a MsgHead. GetBytes calls SetHead with the total length and the command
 * number, writes each field in turn and returns the head's innerBuf. FromByteArray calls
 * HeadFromByte, then reads the fields in exactly the same order, so that shared order is the wire
 * layout. Each GetMsgLen equals 20 plus the payload bytes, given either as a literal or summed
 * from a nested type's static GetMsgLen. Every message constructor calls IncKeyMsgSeq, and
 * PrepareForResend passes resending to PrepareResendSeqID.
 */
using UnityEngine;
using System;


/// <summary>
/// Request whose whole payload is one bool under command 34592. The class after it uses the next
/// number, 34593, and that even-then-odd pairing of neighbouring commands repeats through most of
/// this file.
/// </summary>
public class CGScoopMineSysReq : MsgBase
{
    #region MSG_STRUCT
    /// <summary>
    /// Constant command number passed to SetHead in GetBytes; because it is const, every instance
    /// of this class encodes the same value.
    /// </summary>
    public const ushort wCmd = 34592;
    public const bool isTCP = true;

    /// <summary>
    /// Each instance creates its own MsgHead, and encoding, decoding and resend preparation all go
    /// through this one object.
    /// </summary>
    public MsgHead msgHead = new MsgHead();

    public bool other; //填什么都行

    public CGScoopMineSysReq()
    {
        // Runs on every construction, including an instance made only so that FromByteArray can
        // fill it.
        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 21 is the 20 that the computed lengths in this file add for the head, plus one for the
        // single bool field. Adding a field means raising this literal by that field's size.
        return 21;
    }

    public override bool IsTcp()
    {
        // Returns the const isTCP, which is true in every message class of this file.
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        // SetHead is called first with the full length and the command; only then do the Write
        // calls fill in the payload.
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(other);
        // The array handed back is the one msgHead.innerBuf refers to at this moment, not a copy
        // made here.
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // The Read calls below are not given arrOffset, so the position they read from depends on
        // what HeadFromByte leaves in msgHead. That is why HeadFromByte has to run first.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref other);
        // Returns true whatever values the reads produced.
        return true;
    }

    public override void PrepareForResend()
    {
        // Leaves this object's field values untouched, so a later GetBytes encodes the same
        // payload again.
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Reply whose payload is a nested ScoopMineSysStruct followed by a ulong time, two ushort values
/// and an int result code, under command 34593.
/// </summary>
public class GCScoopMineSysRes : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 34593;
    public const bool isTCP = true;


    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// Created with the object, so there is always a struct instance to write from or read into.
    /// </summary>
    public ScoopMineSysStruct scoopMineSys = new ScoopMineSysStruct();
    public ulong scoopMineBuffStartTime;		//挖矿增益开始时间
    public ushort coinAndExpByBuff;				//挖矿增益经验
    public ushort coinAndExpByBuffOnFloor;		//挖矿增益金币
    public int result;							//返回码

    public GCScoopMineSysRes()
    {
        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // Sum of the nested struct's own GetMsgLen, 8 for the ulong, 2 and 2 for the ushorts, 4
        // for result and 20 for the head. A change in ScoopMineSysStruct's size reaches this total
        // only through its static GetMsgLen.
        return (ushort)(ScoopMineSysStruct.GetMsgLen() + 8 + 2 + 2 + 4 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The struct goes first and the four scalars follow. FromByteArray must repeat this
        // sequence field for field.
        msgHead.Write(scoopMineSys);
        msgHead.Write(scoopMineBuffStartTime);
        msgHead.Write(coinAndExpByBuff);
        msgHead.Write(coinAndExpByBuffOnFloor);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Same order as GetBytes; swapping two of these reads would put one field's bytes into
        // another.
        msgHead.Read(inByteArray, inLen, ref scoopMineSys);
        msgHead.Read(inByteArray, inLen, ref scoopMineBuffStartTime);
        msgHead.Read(inByteArray, inLen, ref coinAndExpByBuff);
        msgHead.Read(inByteArray, inLen, ref coinAndExpByBuffOnFloor);
        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        // Same resend handling as every other message here: only the head is prepared again.
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Same one-bool layout as CGScoopMineSysReq, differing only in command 34594.
/// </summary>
public class CGStartScoopMineReq : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 34594;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();

    public bool other; //填什么都行

    public CGStartScoopMineReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 20 for the head plus 1 for the bool.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(other);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref other);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Reply carrying one int result after the head, under command 34595.
/// </summary>
public class GCStartScoopMineRes : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 34595;
    public const bool isTCP = true;


    public MsgHead msgHead = new MsgHead();
    public int result;

    public GCStartScoopMineRes()
    {

        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 24 = 20 + 4 for the int result.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Request carrying two bool flags under command 34596.
/// </summary>
public class CGGetMineRewardReq : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 34596;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public bool getGeneralReward;   //是否领取埋藏的挖矿表现表达式
    public bool consumeCrystal;     //是否消耗水晶领取埋藏奖励

    public CGGetMineRewardReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 22 = 20 plus one for each of the two bools.
        return 22;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // getGeneralReward is written before consumeCrystal, and FromByteArray reads them back in
        // that same order.
        msgHead.Write(getGeneralReward);
        msgHead.Write(consumeCrystal);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref getGeneralReward);
        msgHead.Read(inByteArray, inLen, ref consumeCrystal);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion

}

/// <summary>
/// Reply with two ints, a status and a result code, under command 34597.
/// </summary>
public class GCGetMineRewardRes : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 34597;
    public const bool isTCP = true;


    public MsgHead msgHead = new MsgHead();
    public int curMineStatus;       //当前挖矿状态
    public int result;              //返回码

    public GCGetMineRewardRes()
    {

        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 28 = 20 + 4 + 4 for the two ints.
        return 28;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // curMineStatus comes before result on the wire.
        msgHead.Write(curMineStatus);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref curMineStatus);
        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion

}

/// <summary>
/// Command 34600 has no request class beside it in this file. Its payload is a single
/// DailyTaskStruct.
/// </summary>
public class GCNoticeCliDailyTaskCompleteRes : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 34600;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// Created with the object so that Write and Read always have an instance to work with.
    /// </summary>
    public DailyTaskStruct curTask = new DailyTaskStruct();

    public GCNoticeCliDailyTaskCompleteRes()
    {

        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // Only DailyTaskStruct's size varies here; the head adds a fixed 20.
        return (ushort)(DailyTaskStruct.GetMsgLen() + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(curTask);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref curTask);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Request whose payload is a fixed array of 30 UInt32 values under command 34601.
/// </summary>
public class CGClearAstrologyBagReq : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 34601;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// Always 30 slots. GetMsgLen counts all of them, so entries not set stay 0 in a new instance
    /// and still take their space.
    /// </summary>
    public UInt32[] getAstrologyList = new UInt32[30];

    public CGClearAstrologyBagReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 4 × 30 + 20 = 140 bytes. The field is public, so an array of another length put in its
        // place would no longer match this count.
        return (ushort)(sizeof(UInt32) * 30 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(getAstrologyList);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Reads into the existing array reference.
        msgHead.Read(inByteArray, inLen, ref getAstrologyList);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Reply with one int result under command 34602.
/// </summary>
public class GCClearAstrologyBagRes : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 34602;
    public const bool isTCP = true;


    public MsgHead msgHead = new MsgHead();
    public int result;

    public GCClearAstrologyBagRes()
    {

        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 24 = 20 + 4 for result.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Command 1835 begins a second range of numbers that runs to 1854 in this file. The payload is
/// again a single bool.
/// </summary>
public class CGMobileGetDevilSquareInfoReq : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1835;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();

    public bool unused;

    public CGMobileGetDevilSquareInfoReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 20 for the head plus the one bool.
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
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref unused);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Reply with four UInt32 fields under command 1836.
/// </summary>
public class GCMobileGetDevilSquareInfoRst : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1836;
    public const bool isTCP = true;


    public MsgHead msgHead = new MsgHead();
    public UInt32 leftTimes;
    public UInt32 leftExtraBuyTimes;
    public UInt32 timestamp;
    public UInt32 maxWave;

    public GCMobileGetDevilSquareInfoRst()
    {

        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 36 = 20 + 4 × 4 for the four UInt32 fields.
        return 36;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The fields are encoded as leftTimes, leftExtraBuyTimes, timestamp, maxWave, and
        // FromByteArray follows the same sequence.
        msgHead.Write(leftTimes);
        msgHead.Write(leftExtraBuyTimes);
        msgHead.Write(timestamp);
        msgHead.Write(maxWave);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref leftTimes);
        msgHead.Read(inByteArray, inLen, ref leftExtraBuyTimes);
        msgHead.Read(inByteArray, inLen, ref timestamp);
        msgHead.Read(inByteArray, inLen, ref maxWave);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Request with one bool followed by two UInt32 values, under command 1837.
/// </summary>
public class CGMobileDevilSquareFightReq : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1837;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();

    public bool isReconnect;
    public UInt32 reconnTeamID;
    public UInt32 mapID;

    public CGMobileDevilSquareFightReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 29 = 20 + 1 for the bool + 4 + 4 for the two UInt32 fields.
        return 29;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // isReconnect goes first, then reconnTeamID, then mapID; the Read calls mirror this.
        msgHead.Write(isReconnect);
        msgHead.Write(reconnTeamID);
        msgHead.Write(mapID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref isReconnect);
        msgHead.Read(inByteArray, inLen, ref reconnTeamID);
        msgHead.Read(inByteArray, inLen, ref mapID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Reply with one UInt32 error code under command 1838.
/// </summary>
public class GCMobileDevilSquareFightRst : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1838;
    public const bool isTCP = true;


    public MsgHead msgHead = new MsgHead();
    public UInt32 errCode;

    public GCMobileDevilSquareFightRst()
    {

        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 24 = 20 + 4 for errCode.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(errCode);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref errCode);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Pair of UInt32 values used as the element type of both reward arrays in
/// GCMobileDevilSquareFightRewardRst. It has no MsgHead of its own, only a static size.
/// </summary>
public class DevilSquareRewardInfo
{
    public UInt32 reward;
    public UInt32 rewardNum;

    public DevilSquareRewardInfo()
    {
    }

    public static UInt16 GetMsgLen()
    {
        // 2 × 4 = 8 bytes. The reward message multiplies this by its 5 and 24 slots.
        return (ushort)(sizeof(UInt32) * 2);
    }
}

/// <summary>
/// Message under command 1839, with no request class beside it here. It carries a wave count and
/// three fixed-size arrays.
/// </summary>
public class GCMobileDevilSquareFightRewardRst : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1839;
    public const bool isTCP = true;


    public MsgHead msgHead = new MsgHead();
    public UInt32 defeatWaves;
    /// <summary>
    /// Five slots, each filled by the constructor.
    /// </summary>
    public DevilSquareRewardInfo[] rewards = new DevilSquareRewardInfo[5];
    /// <summary>
    /// Twenty-four slots, each filled by the constructor.
    /// </summary>
    public DevilSquareRewardInfo[] rollRewards = new DevilSquareRewardInfo[24];
    /// <summary>
    /// Twelve Int32 entries, counted as 48 bytes in GetMsgLen. Its elements are value types, so the
    /// constructor leaves them at 0 and does not fill them.
    /// </summary>
    public Int32[] rollRewardsGotIndices = new Int32[12];

    public GCMobileDevilSquareFightRewardRst()
    {
        // new DevilSquareRewardInfo[n] starts with every element null, so these loops put an
        // instance in each slot. The bounds 5 and 24 repeat the array sizes above and the factors
        // in GetMsgLen, and all three must change together.
        for (int i = 0; i < 5; i++)
        {
            rewards[i] = new DevilSquareRewardInfo();
        }
        for (int i = 0; i < 24; i++)
        {
            rollRewards[i] = new DevilSquareRewardInfo();
        }

        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 4 for defeatWaves + 5 × 8 = 40 + 24 × 8 = 192 + 48 for the twelve indices + 20 for the
        // head = 304 bytes.
        return (ushort)(4 + (ushort)(5 * DevilSquareRewardInfo.GetMsgLen())
                         + (ushort)(24 * DevilSquareRewardInfo.GetMsgLen()) + 48 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The scalar goes first, then the three arrays whole, in field order.
        msgHead.Write(defeatWaves);
        msgHead.Write(rewards);
        msgHead.Write(rollRewards);
        msgHead.Write(rollRewardsGotIndices);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref defeatWaves);
        // Reads each array in the same order GetBytes writes them; the slot counts come from the
        // existing arrays.
        msgHead.Read(inByteArray, inLen, ref rewards);
        msgHead.Read(inByteArray, inLen, ref rollRewards);
        msgHead.Read(inByteArray, inLen, ref rollRewardsGotIndices);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Request with a single bool payload under command 1840.
/// </summary>
public class CGMobileDevilSquareBuyTimesReq : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1840;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();

    public bool unused;

    public CGMobileDevilSquareBuyTimesReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 20 for the head plus the one bool.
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
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref unused);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Reply with one UInt32 error code under command 1841.
/// </summary>
public class GCMobileDevilSquareBuyTimesRst : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1841;
    public const bool isTCP = true;


    public MsgHead msgHead = new MsgHead();
    public UInt32 errorCode;

    public GCMobileDevilSquareBuyTimesRst()
    {

        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 24 = 20 + 4 for errorCode.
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
    #endregion
    #endregion
}

/// <summary>
/// Single-bool request under command 1842.
/// </summary>
public class CGGetLoginSevenGiftStatusReq : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1842;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();

    public bool other;

    public CGGetLoginSevenGiftStatusReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 20 plus the one bool.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(other);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref other);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Reply under command 1843. Here the nested LoginSevenDaysGiftStruct is named result and the int
/// code is returnCode, unlike the other replies in this file, where result is the int.
/// </summary>
public class GCGetLoginSevenGiftStatusRes : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1843;
    public const bool isTCP = true;


    public MsgHead msgHead = new MsgHead();
    public LoginSevenDaysGiftStruct result = new LoginSevenDaysGiftStruct();
    public int returnCode;

    public GCGetLoginSevenGiftStatusRes()
    {

        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // The struct's own size + 4 for returnCode + 20 for the head.
        return (ushort)(LoginSevenDaysGiftStruct.GetMsgLen() + 4 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The struct is written before returnCode, and the reads follow that order.
        msgHead.Write(result);
        msgHead.Write(returnCode);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref result);
        msgHead.Read(inByteArray, inLen, ref returnCode);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Request carrying one UInt32 under command 1844.
/// </summary>
public class CGGetLoginSevenGiftReq : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1844;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();

    public UInt32 ID_Config;

    public CGGetLoginSevenGiftReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 24 = 20 + 4 for ID_Config.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(ID_Config);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref ID_Config);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Reply with one int result under command 1845.
/// </summary>
public class GCGetLoginSevenGiftRes : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1845;
    public const bool isTCP = true;


    public MsgHead msgHead = new MsgHead();

    public int result;

    public GCGetLoginSevenGiftRes()
    {

        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 24 = 20 + 4 for result.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Single-bool request under command 1846.
/// </summary>
public class CGOperateOtherActionReq : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1846;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();

    public bool other;

    public CGOperateOtherActionReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 20 plus the one bool.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(other);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref other);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Reply whose whole payload is an OperateOtherActionStruct, under command 1847.
/// </summary>
public class GCOperateOtherActionRes : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1847;
    public const bool isTCP = true;


    public MsgHead msgHead = new MsgHead();
    public OperateOtherActionStruct operateOtherActionList = new OperateOtherActionStruct();

    public GCOperateOtherActionRes()
    {

        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // Only the nested struct's size varies; the head adds a fixed 20.
        return (ushort)(OperateOtherActionStruct.GetMsgLen() + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(operateOtherActionList);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref operateOtherActionList);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Request with an int followed by a UInt32, under command 1848.
/// </summary>
public class CGGetOperateOtherActionGiftReq : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1848;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();

    public int task;					// 第几个图标
    public UInt32 ID_Config;

    public CGGetOperateOtherActionGiftReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 28 = 20 + 4 for task + 4 for ID_Config.
        return 28;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // task is written before ID_Config, and the reads keep that order.
        msgHead.Write(task);
        msgHead.Write(ID_Config);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref task);
        msgHead.Read(inByteArray, inLen, ref ID_Config);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Reply with one int result under command 1849.
/// </summary>
public class GCGetOperateOtherActionGiftRes : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1849;
    public const bool isTCP = true;


    public MsgHead msgHead = new MsgHead();

    public int result;

    public GCGetOperateOtherActionGiftRes()
    {

        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 24 = 20 + 4 for result.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Single-bool request under command 1850.
/// </summary>
public class CGGetBloodyCastleInfoReq : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1850;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();

    public bool unused;

    public CGGetBloodyCastleInfoReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 20 plus the one bool.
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
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref unused);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Reply with four UInt32 fields under command 1851.
/// </summary>
public class GCGetBloodyCastleInfoRst : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1851;
    public const bool isTCP = true;


    public MsgHead msgHead = new MsgHead();
    public UInt32 leftTimes;                    //免费剩余参与次数, 0表示无限次数
    public UInt32 leftBuyTimes;                 //还可以购买次数.
    public UInt32 maxScore;                     //历史最高分数
    public UInt32 levelType;                    //等级分级类型

    public GCGetBloodyCastleInfoRst()
    {

        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 36 = 20 + 4 × 4 for the four UInt32 fields.
        return 36;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The order leftTimes, leftBuyTimes, maxScore, levelType is repeated exactly in
        // FromByteArray.
        msgHead.Write(leftTimes);
        msgHead.Write(leftBuyTimes);
        msgHead.Write(maxScore);
        msgHead.Write(levelType);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref leftTimes);
        msgHead.Read(inByteArray, inLen, ref leftBuyTimes);
        msgHead.Read(inByteArray, inLen, ref maxScore);
        msgHead.Read(inByteArray, inLen, ref levelType);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Single-bool request under command 1852.
/// </summary>
public class CGBloodyCastleStartMatchReq : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1852;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();

    public bool unused;

    public CGBloodyCastleStartMatchReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 20 plus the one bool.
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
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref unused);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}

/// <summary>
/// Element type for the three player slots of GCBloodyCastleMatchResultRst. It has no MsgHead, only
/// a static size.
/// </summary>
public class BloodyCastleMatchPlayerInfo
{
    [MsgStr(26)]
    public string name;
    public byte job;
    public UInt32 fightNum;
    public byte level;
    [MsgStr(35)]
    public string roleOpenID;
    public byte vipLv;

    public BloodyCastleMatchPlayerInfo()
    {
    }

    public static UInt16 GetMsgLen()
    {
        // 64 equals the MsgStr sizes 26 and 35 plus one each for job, level and vipLv;
        // sizeof(UInt32) adds fightNum, for 68 in all. Changing either MsgStr size or a byte field
        // means changing this constant.
        return (ushort)(64 + sizeof(UInt32));
    }
}

/// <summary>
/// Reply with one UInt32 error code under command 1853.
/// </summary>
public class GCBloodyCastleStartMatchRst : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1853;
    public const bool isTCP = true;


    public MsgHead msgHead = new MsgHead();
    public UInt32 errorCode;

    public GCBloodyCastleStartMatchRst()
    {

        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 24 = 20 + 4 for errorCode.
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
    #endregion
    #endregion
}

/// <summary>
/// Message under command 1854, with no request class beside it here. It carries a player count,
/// three fixed player slots, a bool and a UInt32 timestamp.
/// </summary>
public class GCBloodyCastleMatchResultRst : MsgBase
{
    #region MSG_STRUCT
    public const ushort wCmd = 1854;
    public const bool isTCP = true;


    public MsgHead msgHead = new MsgHead();
    public UInt32 matchPlayerNum;               //匹配到的右侧角斗者人数:0~3
    /// <summary>
    /// Always three slots whatever matchPlayerNum holds. All three are written and read, so slots
    /// past the count still occupy their 68 bytes each.
    /// </summary>
    public BloodyCastleMatchPlayerInfo[] matchPlayers = new BloodyCastleMatchPlayerInfo[3];
    public bool isFinal;                        //是否生成最终结果
    public UInt32 beginTimestamp;				//挑战开始时间戳

    public GCBloodyCastleMatchResultRst()
    {
        // Fills every slot, since a new reference-type array starts with null elements. The bound
        // 3 matches the array size and the factor in GetMsgLen.
        for (int i = 0; i < 3; i++)
        {
            matchPlayers[i] = new BloodyCastleMatchPlayerInfo();
        }

        msgHead.IncKeyMsgSeq();
    }

    #region // func list
    public override ushort GetMsgLen()
    {
        // 4 for matchPlayerNum + 3 × 68 = 204 + 1 for isFinal + 4 for beginTimestamp + 20 for the
        // head = 233 bytes.
        return (ushort)(4 + (ushort)(3 * BloodyCastleMatchPlayerInfo.GetMsgLen()) + 1 + 4 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(matchPlayerNum);
        // The count is written first, then the three slots as a whole, then isFinal and
        // beginTimestamp.
        msgHead.Write(matchPlayers);
        msgHead.Write(isFinal);
        msgHead.Write(beginTimestamp);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref matchPlayerNum);
        // Reads into the existing three-element array, in the same position GetBytes writes it.
        msgHead.Read(inByteArray, inLen, ref matchPlayers);
        msgHead.Read(inByteArray, inLen, ref isFinal);
        msgHead.Read(inByteArray, inLen, ref beginTimestamp);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    #endregion
    #endregion
}
