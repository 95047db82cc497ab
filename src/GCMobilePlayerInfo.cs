/*
 * Encodes a player's entry: ID, a signed config ID, position and yaw after the head. Writes and
 * reads follow the same order, and that order also fixes each field's byte offset.
 */
using System;

/// <summary>
/// A player entered the map (GlobalEvent.PlayerEnter); the position in hundredths of a unit, the yaw in degrees.
/// </summary>
public class GCMobilePlayerInfo : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_PLAYER_INFO;
    public const bool isTCP = true;

    public uint playerID;
    /// <summary>
    /// cfgID is a signed int on the wire while playerID is unsigned; changing either type changes
    /// how the same four bytes are read.
    /// </summary>
    public int cfgID;
    public PosInMsg_CSharp pos = new PosInMsg_CSharp();
    public float yaw;

    public MsgHead msgHead = new MsgHead();

    public GCMobilePlayerInfo()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head + 4 (playerID) + 4 (cfgID) + position block + 4 (yaw), which is head + position +
        // 12 bytes.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint) + sizeof(int) + PosInMsg_CSharp.GetMsgLen() + sizeof(float));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(playerID);
        msgHead.Write(cfgID);
        msgHead.Write(pos);
        msgHead.Write(yaw);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref playerID);
        msgHead.Read(inByteArray, inLen, ref cfgID);
        msgHead.Read(inByteArray, inLen, ref pos);
        msgHead.Read(inByteArray, inLen, ref yaw);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
