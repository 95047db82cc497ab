/*
 * Carries a four-byte use count followed by a fixed table of damage records after a MsgHead. The
 * constructor fills every slot. GetBytes then writes the count and the whole table, and
 * FromByteArray reads them back in the same order.
 */
using System;

/// <summary>
/// Thunder uses left and the last thunder damage.
/// </summary>
public class GCGoldenHallThunderInfoRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_GoldenHallThunderInfoRst;
    public const bool isTCP = true;

    public uint canUseThunderTimes;
    /// <summary>
    /// Its size comes from MsgType.GOLDENHALL_THUNDER_DMG_NUM, the same constant GetMsgLen
    /// multiplies by, so the array and the declared length stay equal.
    /// </summary>
    public GoldenHallThunderDmgInfo[] thunderDmgInfo = new GoldenHallThunderDmgInfo[MsgType.GOLDENHALL_THUNDER_DMG_NUM];

    public MsgHead msgHead = new MsgHead();

    public GCGoldenHallThunderInfoRst()
    {
        for (int i = 0; i < thunderDmgInfo.Length; i++)
            thunderDmgInfo[i] = new GoldenHallThunderDmgInfo();
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The payload is 4 bytes plus one GoldenHallThunderDmgInfo length per slot.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint) + MsgType.GOLDENHALL_THUNDER_DMG_NUM * GoldenHallThunderDmgInfo.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(canUseThunderTimes);
        msgHead.Write(thunderDmgInfo);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref canUseThunderTimes);
        msgHead.Read(inByteArray, inLen, ref thunderDmgInfo);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
