/*
 * Serializes a GoldenHallInfo record followed by three unsigned values: the guard monster type,
 * the guard player id and the player's contribution, all after a MsgHead. Unlike most messages
 * here, the nested record comes first, so GetBytes, FromByteArray and GetMsgLen all start with it.
 */
using System;

/// <summary>
/// State of the golden hall (guard union, crystal, ranks) and the player's part in it.
/// </summary>
public class GCGoldenHallInfoRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_GOLDENHALL_INFO_RST;
    public const bool isTCP = true;

    /// <summary>
    /// Created at construction so that a record exists before the first write or read.
    /// </summary>
    public GoldenHallInfo goldenHallInfo = new GoldenHallInfo();
    public uint guardCtrlMonsterTypeID;
    public uint guardPlayerID;
    public uint selfContri;

    public MsgHead msgHead = new MsgHead();

    public GCGoldenHallInfoRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The payload is GoldenHallInfo.GetMsgLen() plus 12 bytes for the three four-byte fields.
        return (ushort)(MsgHead.GetMsgHeadLen() + GoldenHallInfo.GetMsgLen() + sizeof(uint) + sizeof(uint) + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(goldenHallInfo);
        msgHead.Write(guardCtrlMonsterTypeID);
        msgHead.Write(guardPlayerID);
        msgHead.Write(selfContri);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref goldenHallInfo);
        msgHead.Read(inByteArray, inLen, ref guardCtrlMonsterTypeID);
        msgHead.Read(inByteArray, inLen, ref guardPlayerID);
        msgHead.Read(inByteArray, inLen, ref selfContri);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
