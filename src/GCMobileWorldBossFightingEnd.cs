/*
 * Message with command 728 that carries a single isPassed flag after the head.
 */
using UnityEngine;
using System;

public class GCMobileWorldBossFightingEnd : MsgBase
{
    public const UInt16 wCmd = 728;
    public const bool isTCP = true;
    public bool isPassed;
    public MsgHead msgHead = new MsgHead();

    public GCMobileWorldBossFightingEnd()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 21 is 20 base bytes plus 1 for the bool.
         return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(isPassed);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        // The method returns true whatever isPassed reads as, so the return value does not carry
        // the flag.
        msgHead.Read(inByteArray, inLen, ref isPassed);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
