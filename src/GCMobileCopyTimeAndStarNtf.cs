/*
 * Sends the time taken as a four-byte value and the star count as one byte, after a MsgHead.
 * GetBytes and FromByteArray move them in that order.
 */
using System;

/// <summary>
/// Time taken and stars won in a copy.
/// </summary>
public class GCMobileCopyTimeAndStarNtf : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_CopyTimeAndStarNtf;
    public const bool isTCP = true;

    public uint passTime;
    /// <summary>
    /// A single byte, so star counts range from 0 to 255.
    /// </summary>
    public byte stars;

    public MsgHead msgHead = new MsgHead();

    public GCMobileCopyTimeAndStarNtf()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The payload is 4 + 1 = 5 bytes.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint) + sizeof(byte));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(passTime);
        msgHead.Write(stars);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref passTime);
        // Read after passTime, matching the write order in GetBytes.
        msgHead.Read(inByteArray, inLen, ref stars);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
