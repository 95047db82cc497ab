/*
 * Carries a signed switch result code and the unsigned target map ID behind the head. GetBytes
 * writes the result before the map ID, and FromByteArray reads them in that order.
 */
using System;

/// <summary>
/// Result of switching map, with the map to load.
/// </summary>
public class GCMobileSwitchMap : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_SwitchMap;
    public const bool isTCP = true;

    public int switchRst;
    public uint tgtMapID;

    public MsgHead msgHead = new MsgHead();

    public GCMobileSwitchMap()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head + 4 (switchRst) + 4 (tgtMapID) = head + 8 bytes.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(switchRst);
        msgHead.Write(tgtMapID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Both fields are read regardless of switchRst's value, and the method always returns
        // true.
        msgHead.Read(inByteArray, inLen, ref switchRst);
        msgHead.Read(inByteArray, inLen, ref tgtMapID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
