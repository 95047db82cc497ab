/*
 * Message with command 721 that sends a questionId and an isRight flag. It pairs by number with
 * GC_Mobile_AskWorldBossQuestion at 720, which carries only a questionId.
 */
using UnityEngine;
using System;

public class CG_Mobile_ReplyWorldBossQuestion : MsgBase
{
    public const UInt16 wCmd = 721;
    public const bool isTCP = true;
    public Int32 questionId;
    public bool isRight;
    public MsgHead msgHead = new MsgHead();

    public CG_Mobile_ReplyWorldBossQuestion()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 25 is 20 base bytes plus 4 for questionId plus 1 for isRight.
         return 25;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        // questionId is written before isRight, and FromByteArray reads them in that same order.
        // If either side swaps them, both values come out in the wrong place.
        msgHead.Write(questionId);
        msgHead.Write(isRight);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref questionId);
        msgHead.Read(inByteArray, inLen, ref isRight);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
