/*
 * Sends the login result code and a time-zone value after the head, both as signed ints; GetBytes
 * and FromByteArray use the same order.
 */
using System;

/// <summary>
/// Result of the account login (GlobalEvent.OnlineRst), with the server's time zone.
/// </summary>
public class GCOnlineRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_ONLINE_RST;
    public const bool isTCP = true;

    public int onlineRst;
    /// <summary>
    /// A signed int, so negative values survive the round trip.
    /// </summary>
    public int timeZone;

    public MsgHead msgHead = new MsgHead();

    public GCOnlineRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head + 4 + 4 = head + 8 bytes.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + sizeof(int));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(onlineRst);
        msgHead.Write(timeZone);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // onlineRst is read first, matching GetBytes; the two ints are told apart only by
        // position.
        msgHead.Read(inByteArray, inLen, ref onlineRst);
        msgHead.Read(inByteArray, inLen, ref timeZone);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
