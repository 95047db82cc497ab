/*
 * Carries one ushort, regionID, behind the message head, written after the head is stamped and
 * read back after the head is parsed.
 */
using System;

/// <summary>
/// A region of the copy is cleared.
/// </summary>
public class CGMobileRegionEndReq : MsgBase
{
    public const ushort wCmd = MsgType.CG_MOBILE_RegionEndReq;
    public const bool isTCP = true;

    /// <summary>
    /// A ushort, so ids range from 0 to 65535 and take 2 bytes on the wire.
    /// </summary>
    public ushort regionID;

    public MsgHead msgHead = new MsgHead();

    public CGMobileRegionEndReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head length plus 2.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(ushort));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(regionID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref regionID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
