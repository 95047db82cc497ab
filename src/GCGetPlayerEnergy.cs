/*
 * Delivers two unsigned values, energyNum and nextUpdateEnergyTime, after a MsgHead. GetBytes
 * writes them in that order once the head is stamped, and FromByteArray reads them back the same
 * way.
 */
using System;

/// <summary>
/// The player's energy and when it next grows.
/// </summary>
public class GCGetPlayerEnergy : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_GetPlayerEnergy;
    public const bool isTCP = true;

    public uint energyNum;
    public uint nextUpdateEnergyTime;

    public MsgHead msgHead = new MsgHead();

    public GCGetPlayerEnergy()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Two four-byte fields give an eight-byte payload.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint) + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(energyNum);
        msgHead.Write(nextUpdateEnergyTime);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref energyNum);
        // Reading these two in the other order would swap the values, since nothing in the bytes
        // labels them.
        msgHead.Read(inByteArray, inLen, ref nextUpdateEnergyTime);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
