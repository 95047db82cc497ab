/*
 * Carries the ID of the departing player as one uint behind the head, using the same TCP head,
 * length and resend handling as the other messages here.
 */
using System;

/// <summary>
/// A player left the map (GlobalEvent.PlayerLeave).
/// </summary>
public class GCMobilePlayerLeave : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_PLAYER_LEAVE;
    public const bool isTCP = true;

    public uint playerID;

    public MsgHead msgHead = new MsgHead();

    public GCMobilePlayerLeave()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head + 4 bytes for playerID.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(playerID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Reads the single field after the head; always returns true.
        msgHead.Read(inByteArray, inLen, ref playerID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
