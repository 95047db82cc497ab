/*
 * Sends one byte, rebirthType, after the message head and reads it back after parsing the head.
 */
using System;

/// <summary>
/// Asks to be reborn (ERebirthType).
/// </summary>
public class CGMobilePlayerRebirth : MsgBase
{
    public const ushort wCmd = MsgType.CG_MOBILE_PlayerRebirth;
    public const bool isTCP = true;

    /// <summary>
    /// As a byte it holds values from 0 to 255; any enum value stored here has to fit in that
    /// range.
    /// </summary>
    public byte rebirthType;

    public MsgHead msgHead = new MsgHead();

    public CGMobilePlayerRebirth()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head length plus 1 for the type byte.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(byte));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(rebirthType);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref rebirthType);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
