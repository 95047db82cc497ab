/*
 * Packs a success flag, a player id and a one-byte rebirth type after a MsgHead. GetBytes writes
 * them in that order and FromByteArray reads them back the same way, so GetMsgLen must count the
 * same widths.
 */
using System;

/// <summary>
/// Result of a rebirth in a copy.
/// </summary>
public class GCMobileCopyRebirthRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_PlayerRebirthRst;
    public const bool isTCP = true;

    public bool rst;
    public uint playerID;
    /// <summary>
    /// Sent as one byte on the wire, so only values 0 to 255 fit.
    /// </summary>
    public byte rebirthType;

    public MsgHead msgHead = new MsgHead();

    public GCMobileCopyRebirthRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The payload is 1 + 4 + 1 = 6 bytes: the flag, the id and the rebirth type.
        return (ushort)(MsgHead.GetMsgHeadLen() + 1 + sizeof(uint) + sizeof(byte));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(rst);
        msgHead.Write(playerID);
        msgHead.Write(rebirthType);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref playerID);
        msgHead.Read(inByteArray, inLen, ref rebirthType);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
