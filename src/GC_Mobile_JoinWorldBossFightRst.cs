/*
 * Result message with command 717 holding worldBossId, createBossLeftSeconds and responseCode, all
 * signed 32-bit. They are written and read in that order after the head.
 */
using UnityEngine;
using System;

public class GC_Mobile_JoinWorldBossFightRst : MsgBase
{
    public const UInt16 wCmd = 717;
    public const bool isTCP = true;
    public Int32 worldBossId;
    public Int32 createBossLeftSeconds;
    public Int32 responseCode;
    public MsgHead msgHead = new MsgHead();

    public GC_Mobile_JoinWorldBossFightRst()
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

        // The order here must match FromByteArray. The response code comes last, so a reader must
        // decode all three fields before it can check it.
        msgHead.Write(worldBossId);
        msgHead.Write(createBossLeftSeconds);
        msgHead.Write(responseCode);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref worldBossId);
        msgHead.Read(inByteArray, inLen, ref createBossLeftSeconds);
        msgHead.Read(inByteArray, inLen, ref responseCode);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
