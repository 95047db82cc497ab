using UnityEngine;
using System;

/// <summary>
/// Result message with command 719 holding three signed 32-bit values: responseCode, buffIndex and
/// buffId. They are written after the head in that order and read back in the same order.
/// </summary>
public class GC_Mobile_BossBuyBuffRst : MsgBase
{
    public const UInt16 wCmd = 719;
    public const bool isTCP = true;
    public Int32 responseCode;
    public Int32 buffIndex;
    public Int32 buffId;
    public MsgHead msgHead = new MsgHead();

    public GC_Mobile_BossBuyBuffRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 32 is 20 base bytes plus 3 × 4 for the three Int32 fields.
         return 32;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        // The order responseCode, buffIndex, buffId must match FromByteArray exactly. Reordering
        // one side would, for example, put buffIndex into responseCode.
        msgHead.Write(responseCode);
        msgHead.Write(buffIndex);
        msgHead.Write(buffId);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref responseCode);
        msgHead.Read(inByteArray, inLen, ref buffIndex);
        msgHead.Read(inByteArray, inLen, ref buffId);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
