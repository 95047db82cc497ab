using UnityEngine;
using System;

/// <summary>
/// Message with command 726 carrying one signed 32-bit yAngle after the head.
/// </summary>
public class GC_Mobile_WorldBossWhirl : MsgBase
{
    public const UInt16 wCmd = 726;
    public const bool isTCP = true;
    public Int32 yAngle;
    public MsgHead msgHead = new MsgHead();

    public GC_Mobile_WorldBossWhirl()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 24 is 20 base bytes plus 4 for yAngle.
         return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(yAngle);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // HeadFromByte alone receives arrOffset, so it must precede the read of yAngle.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref yAngle);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
