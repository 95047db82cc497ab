/*
 * Defines the tower messages. A request for tower information (642) is answered by six occupant
 * entries and a result (643). A request carrying a tower number (644) is answered by a block of
 * the player's own tower counters and times (645). A floor reset request (700) carries a region
 * ID. Each class writes its fields after the header in a fixed order, parses them back in the same
 * order, and has a fixed length.
 */
using System;
using Obj = UnityEngine.Object;
using UnityEngine;

/* 642 拉取战塔信息 */
public class CGGetTowerInfoReq : MsgBase
{
    public const ushort wCmd = 642;
    public const bool isTCP = true;

    /// <summary>
    /// A single bool, which fills the 1-byte body behind the 21-byte length.
    /// </summary>
    public bool other;

    public MsgHead msgHead = new MsgHead();
    
    public CGGetTowerInfoReq()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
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
};

/*  643 拉取战塔返回 */
public class GCGetTowerInfoRes : MsgBase
{
    public const ushort wCmd = 643;
    public const bool isTCP = true;

    public int result;

    public MsgHead msgHead = new MsgHead();

    /// <summary>
    /// Exactly six entries, created in the constructor. GetMsgLen multiplies by six, so resizing
    /// this array needs the length changed too.
    /// </summary>
    public OccupantInfoInTower[] occupantInfo = new OccupantInfoInTower[6];

    public GCGetTowerInfoRes()
        : base()
    {
        OccupantInfoInTower tmpOccupantInfoInTower;
        for (int i = 0; i < 6; i++)
        {
            tmpOccupantInfoInTower = new OccupantInfoInTower();
            occupantInfo[i] = tmpOccupantInfoInTower;
        }

        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // Six OccupantInfoInTower blocks, then 4 for result, then the 20 common bytes. For
        // example, with 30-byte blocks the total would be 180 + 24 = 204.
        return (ushort)(OccupantInfoInTower.GetMsgLen() * 6 + (ushort)4 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The occupant array is written before result, so the result follows all six entries on
        // the wire.
        msgHead.Write(occupantInfo);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref occupantInfo);
        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/* 644 拉取自己的战塔层数 */
public class CGGetSelfTowerInfoReq : MsgBase
{
    public const ushort wCmd = 644;
    public const bool isTCP = true;

    public uint towerNum;

    public MsgHead msgHead = new MsgHead();
    
    public CGGetSelfTowerInfoReq()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // 24 = 20 + the 4-byte towerNum; CGTowerFloorReset has the same size, with rgnID in that
        // slot.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(towerNum);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref towerNum);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// Floor reset request, command 700, whose body is a single 4-byte rgnID.
/// </summary>
public class CGTowerFloorReset : MsgBase
{
    public const ushort wCmd = 700;
    public const bool isTCP = true;
    public uint rgnID;
    public MsgHead msgHead = new MsgHead();

    public CGTowerFloorReset()
        : base()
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
        msgHead.Write(rgnID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref rgnID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/*  645 拉取自己的战塔层数返回 */
public class GCGetSelfTowerInfoRes : MsgBase
{
    public const ushort wCmd = 645;
    public const bool isTCP = true;

    /// <summary>
    /// The only 2-byte field; every other field here is 4 or 8 bytes, which is why the length sum
    /// starts with 2.
    /// </summary>
    public short selfChallengePVETowerNum;
    public uint selfChallengePVELastTowerNum;
    public uint selfOccupantPVPTowerNum;
    public ulong selfOccupantRemainTime;
    public uint selfAlreadyGetRes;
    public ulong oneButtonRewardUpdateTime;
    public ulong protectionTimeOfFloor;
    public ulong nextChallengeTime;
    public uint  oneButton_TowerNum;
    public int result;

    public MsgHead msgHead = new MsgHead();


    public GCGetSelfTowerInfoRes()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // 74 bytes: 2 for the short, 5 × 4 for the uint and int fields, 4 × 8 for the ulong
        // fields, plus 20 common bytes. The constant sum converts to ushort without a cast.
        return 2+4*5+8*4+20;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // Write order matches declaration order. Because 4- and 8-byte fields alternate, swapping
        // two of them on one side would misalign everything after them, not just exchange two
        // values.
        msgHead.Write(selfChallengePVETowerNum);
        msgHead.Write(selfChallengePVELastTowerNum);
        msgHead.Write(selfOccupantPVPTowerNum);
        msgHead.Write(selfOccupantRemainTime);
        msgHead.Write(selfAlreadyGetRes);
        msgHead.Write(oneButtonRewardUpdateTime);
        msgHead.Write(protectionTimeOfFloor);
        msgHead.Write(nextChallengeTime);
        msgHead.Write(oneButton_TowerNum);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // The reads mirror GetBytes one for one; selfChallengePVETowerNum is read as a short, so
        // its two bytes must come first.
        msgHead.Read(inByteArray, inLen, ref selfChallengePVETowerNum);
        msgHead.Read(inByteArray, inLen, ref selfChallengePVELastTowerNum);
        msgHead.Read(inByteArray, inLen, ref selfOccupantPVPTowerNum);
        msgHead.Read(inByteArray, inLen, ref selfOccupantRemainTime);
        msgHead.Read(inByteArray, inLen, ref selfAlreadyGetRes);
        msgHead.Read(inByteArray, inLen, ref oneButtonRewardUpdateTime);
        msgHead.Read(inByteArray, inLen, ref protectionTimeOfFloor);
        msgHead.Read(inByteArray, inLen, ref nextChallengeTime);
        msgHead.Read(inByteArray, inLen, ref oneButton_TowerNum);
        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
