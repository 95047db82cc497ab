/*
 * Encodes a movement update: player ID, a position block, yaw and speed, in that fixed order after
 * the head. GetBytes and FromByteArray walk the fields in the same sequence, so reordering either
 * one alone shifts every later field.
 */
using System;

/// <summary>
/// Another player moved (GamePlayEvent.OnSyncPlayerMove): target position in hundredths of a unit, yaw in degrees, speed 0 to stop.
/// </summary>
public class GCMobileMoveInfo : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_MOVE_INFO;
    public const bool isTCP = true;

    public uint playerID;
    public PosInMsg_CSharp pos = new PosInMsg_CSharp();
    public float yaw;
    public float speed;

    public MsgHead msgHead = new MsgHead();

    public GCMobileMoveInfo()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head + 4 (playerID) + PosInMsg_CSharp block + 4 (yaw) + 4 (speed), which is head +
        // position + 12 bytes; the sum is cast to ushort.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint) + PosInMsg_CSharp.GetMsgLen() + sizeof(float) + sizeof(float));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(playerID);
        // The position goes out as its own fixed-size block, whose length
        // PosInMsg_CSharp.GetMsgLen reports.
        msgHead.Write(pos);
        msgHead.Write(yaw);
        msgHead.Write(speed);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref playerID);
        msgHead.Read(inByteArray, inLen, ref pos);
        msgHead.Read(inByteArray, inLen, ref yaw);
        msgHead.Read(inByteArray, inLen, ref speed);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
