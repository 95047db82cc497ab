/*
 * Carries a notification reason, a count and a fixed block of ten crystal records behind a
 * MsgHead. The constructor puts a fresh record in every slot before any write or read. GetBytes
 * then writes the reason, the count and the whole block, and FromByteArray reads them back in that
 * order.
 */
using System;

/// <summary>
/// Crystals that appeared or were taken.
/// </summary>
public class GCCrystalGatherCrystalInfo : MsgBase
{
    public const ushort wCmd = MsgType.GC_CrystalGatherCrystalInfo;
    public const bool isTCP = true;

    public int notiReason;
    public int validEleNum;
    /// <summary>
    /// GetMsgLen always counts all ten slots, whatever validEleNum holds.
    /// </summary>
    public CrystalGatherCrystalInfo[] crystalArray = new CrystalGatherCrystalInfo[10];

    public MsgHead msgHead = new MsgHead();

    public GCCrystalGatherCrystalInfo()
    {
        for (int i = 0; i < crystalArray.Length; i++)
            crystalArray[i] = new CrystalGatherCrystalInfo();
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The payload is 4 + 4 + 10 × CrystalGatherCrystalInfo.GetMsgLen(), and the 10 must match
        // the array size fixed at the field.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + sizeof(int) + 10 * CrystalGatherCrystalInfo.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(notiReason);
        msgHead.Write(validEleNum);
        msgHead.Write(crystalArray);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref notiReason);
        msgHead.Read(inByteArray, inLen, ref validEleNum);
        msgHead.Read(inByteArray, inLen, ref crystalArray);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
