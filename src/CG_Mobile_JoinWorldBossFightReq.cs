/*
 * Request with command 716 carrying one worldBossId. GC_Mobile_JoinWorldBossFightRst, at 717,
 * carries a worldBossId with a seconds count and a response code.
 */
using UnityEngine;
using System;

public class CG_Mobile_JoinWorldBossFightReq : MsgBase
{
    public const UInt16 wCmd = 716;
    public const bool isTCP = true;
    public Int32 worldBossId;
    public MsgHead msgHead = new MsgHead();

    public CG_Mobile_JoinWorldBossFightReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 24 is 20 base bytes plus 4 for worldBossId.
         return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(worldBossId);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // The head must be read first, because the field read after it takes no offset of its own.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref worldBossId);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
