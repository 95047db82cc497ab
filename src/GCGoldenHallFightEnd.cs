/*
 * Reports the fight outcome as a flag, a union id and a 26-byte union name after a MsgHead.
 * GetBytes and FromByteArray move the fields in that order, and GetMsgLen must count the same
 * widths.
 */
using System;

/// <summary>
/// End of the golden hall fight: who guards it now.
/// </summary>
public class GCGoldenHallFightEnd : MsgBase
{
    public const ushort wCmd = MsgType.GC_GOLDENHALL_FIGHT_END;
    public const bool isTCP = true;

    public bool isGuardSucceed;
    public uint guardUnionID;
    [MsgStr(26)]
    public string guardUnionName = string.Empty;

    public MsgHead msgHead = new MsgHead();

    public GCGoldenHallFightEnd()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The payload is 1 + 4 + 26 = 31 bytes. The literal 1 is the flag's byte, the same as
        // sizeof(bool).
        return (ushort)(MsgHead.GetMsgHeadLen() + 1 + sizeof(uint) + 26);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(isGuardSucceed);
        msgHead.Write(guardUnionID);
        // The width 26 must match the 26 in GetMsgLen and in the Read below.
        msgHead.Write(26, guardUnionName);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref isGuardSucceed);
        msgHead.Read(inByteArray, inLen, ref guardUnionID);
        msgHead.Read(inByteArray, inLen, 26, ref guardUnionName);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
