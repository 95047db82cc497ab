/*
 * Request with command 714 whose only payload is a signed 32-bit reserved value.
 * GC_Mobile_GetWorldBossListRst uses 715.
 */
using UnityEngine;
using System;

public class CG_Mobile_GetWorldBossListReq : MsgBase
{
    public const UInt16 wCmd = 714;
    public const bool isTCP = true;
    public Int32 reserved;
    public MsgHead msgHead = new MsgHead();

    public CG_Mobile_GetWorldBossListReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 24 is 20 base bytes plus 4 for reserved. The value is written even when left at its
         // default of 0.
         return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(reserved);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref reserved);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
