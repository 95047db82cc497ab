using System.Linq;
//--------------------------------------战天塔相关-----------------------------------------
public class CGOneButtonGetTowerReward : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.CG_ONEBUTTON_GET_TOWER_REWARD;
    /// <summary>
    /// Every message in these files adds a fixed 20 to its payload size. This request carries one
    /// uint, so its length is 20 + 4 = 24.
    /// </summary>
    public const bool isTCP = true;
    // other variable define
    public uint Multiple; 
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public CGOneButtonGetTowerReward()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // This is 20 + 4 for Multiple. Change it if a field is added or removed, or the message
        // length will no longer match the bytes written.
        const int MsgMaxLen = 24;
        return MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        // Multiple is the only payload field. FromByteArray must read back the same single uint.
        msgHead.Write(Multiple);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // The read order must match GetBytes field for field. Each Read continues from where the
        // previous one stopped.
        msgHead.Read(inByteArray, inLen, ref Multiple);
        return true;
    }

    /// <summary>
    /// Resending reuses this instance. Only the sequence id is refreshed, and the payload is left
    /// as it was.
    /// </summary>
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

public class GCOneButtonGetTowerReward : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.GC_ONEBUTTON_GET_TOWER_REWARD;
    public const bool isTCP = true;
    // other variable define
    public int result; 
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public GCOneButtonGetTowerReward()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // This is 20 + 4 for the int result.
        const int MsgMaxLen = 24;
        return MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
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
/// This request carries only the floor number being completed.
/// </summary>
public class CGCompleteFloorReq: MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.CG_COMPLETE_FLOOR_REQ;
    public const bool isTCP = true;
    // other variable define
    public uint completeFloor; 
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public CGCompleteFloorReq()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // This is 20 + 4 for completeFloor.
        const int MsgMaxLen = 24;
        return MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        msgHead.Write(completeFloor);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref completeFloor);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// The reply echoes completeFloor ahead of result. Both sides must keep that order.
/// </summary>
public class GCCompleteFloorRes: MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.GC_COMPLETE_FLOOR_RES;
    public const bool isTCP = true;
    // other variable define
    public uint completeFloor;
    public int result; 
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public GCCompleteFloorRes()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // This is 20 + 4 + 4 for completeFloor and result.
        const int MsgMaxLen = 28;
        return MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        msgHead.Write(completeFloor);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref completeFloor);
        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// A uint floor followed by a ulong opponent id gives a 4 + 8 payload.
/// </summary>
public class CGChallengeTowerReq : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.CG_CHALLENGE_TOWER_REQ;
    public const bool isTCP = true;
    // other variable define
    public uint completeFloor; 
    public ulong opponentID; 
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public CGChallengeTowerReq()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // This is 20 + 4 + 8 = 32. opponentID is a ulong and adds 8 bytes, not 4.
        const int MsgMaxLen = 32;
        return MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        msgHead.Write(completeFloor);
        msgHead.Write(opponentID);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref completeFloor);
        msgHead.Read(inByteArray, inLen, ref opponentID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// The payload holds an embedded RemotePlayerInfo between floor and the energy value. Its size
/// therefore depends on RemotePlayerInfo.GetMsgLen.
/// </summary>
public class GCChallengeTowerRes : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.GC_CHALLENGE_TOWER_RES;
    public const bool isTCP = true;
    // other variable define
    public uint floor; 
    public uint opponentReduceEnergyNum; 
    public ulong winnerID;
    public int result;
    public RemotePlayerInfo remotePlayerInfo = new RemotePlayerInfo();
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public GCChallengeTowerRes()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // The parts are floor (4), the nested player info, opponentReduceEnergyNum (4), winnerID
        // (8), result (4) and the fixed 20. The sum order differs from the write order, but only
        // the total matters.
        int MsgMaxLen = (int)(4 + (RemotePlayerInfo.GetMsgLen() + 4 + 8 + 4 + 20)); 
        return (ushort)MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        // The write order is floor, player info, energy, winner, result. FromByteArray reads in
        // the same sequence, and reordering either side shifts every later field.
        msgHead.Write(floor);
        msgHead.Write(remotePlayerInfo);
        msgHead.Write(opponentReduceEnergyNum);
        msgHead.Write(winnerID);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref floor);
        // The nested record is read in place, so every field after it depends on how many bytes
        // RemotePlayerInfo consumes.
        msgHead.Read(inByteArray, inLen, ref remotePlayerInfo);
        msgHead.Read(inByteArray, inLen, ref opponentReduceEnergyNum);
        msgHead.Read(inByteArray, inLen, ref winnerID);
        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// This request carries the occupied floor and the chosen reward multiple.
/// </summary>
public class CGOccupyTowerRewardReq: MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.CG_OCCUPY_TOWER_REWARD_REQ;
    public const bool isTCP = true;
    // other variable define
    public uint occupyFloor; 
    public uint rewardMultiple; 
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public CGOccupyTowerRewardReq()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // This is 20 + 4 + 4 for occupyFloor and rewardMultiple.
        const int MsgMaxLen = 28;
        return MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        msgHead.Write(occupyFloor);
        msgHead.Write(rewardMultiple);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref occupyFloor);
        msgHead.Read(inByteArray, inLen, ref rewardMultiple);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

public class GCOccupyTowerRewardRes: MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.GC_OCCUPY_TOWER_REWARD_RES;
    public const bool isTCP = true;
    // other variable define
    public uint occupyFloor; 
    public int result; 
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public GCOccupyTowerRewardRes()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // This is 20 + 4 + 4 for occupyFloor and result.
        const int MsgMaxLen = 28;
        return MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        msgHead.Write(occupyFloor);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref occupyFloor);
        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
