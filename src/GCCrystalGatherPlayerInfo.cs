/*
 * Pairs a four-byte notification reason with one CrystalGatherPlayerInfo record after a MsgHead.
 * GetBytes writes the reason and then the record, and FromByteArray reads them back by ref in that
 * order.
 */
using System;

/// <summary>
/// A player's crystal gathering state.
/// </summary>
public class GCCrystalGatherPlayerInfo : MsgBase
{
    public const ushort wCmd = MsgType.GC_CrystalGatherPlayerInfo;
    public const bool isTCP = true;

    public int notiReason;
    /// <summary>
    /// Created at construction so that a record exists before the first write or read.
    /// </summary>
    public CrystalGatherPlayerInfo playerCrystalGatherInfo = new CrystalGatherPlayerInfo();

    public MsgHead msgHead = new MsgHead();

    public GCCrystalGatherPlayerInfo()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The payload is 4 bytes plus whatever CrystalGatherPlayerInfo.GetMsgLen reports for the
        // record.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + CrystalGatherPlayerInfo.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(notiReason);
        msgHead.Write(playerCrystalGatherInfo);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref notiReason);
        msgHead.Read(inByteArray, inLen, ref playerCrystalGatherInfo);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
