/*
 * Sends a success flag and a region number after the head, flag first. Both directions keep that
 * order, so the int starts one byte after the head.
 */
using System;

/// <summary>
/// Result of clearing a region of a level (GamePlayEvent.OnRegionEndRst).
/// </summary>
public class GCMobileRegionEndRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_RegionEndRst;
    public const bool isTCP = true;

    /// <summary>
    /// Takes one byte on the wire, per the sizeof(bool) in GetMsgLen.
    /// </summary>
    public bool isSucceed;
    public int region;

    public MsgHead msgHead = new MsgHead();

    public GCMobileRegionEndRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // sizeof(bool) is 1 in C#, so the total is head + 1 + 4 = head + 5 bytes.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(bool) + sizeof(int));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(isSucceed);
        msgHead.Write(region);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Flag before region, as GetBytes writes them.
        msgHead.Read(inByteArray, inLen, ref isSucceed);
        msgHead.Read(inByteArray, inLen, ref region);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
