/*
 * Message with command 720 carrying one signed 32-bit questionId.
 * CG_Mobile_ReplyWorldBossQuestion, at 721, sends back a questionId of the same type with an
 * isRight flag.
 */
using UnityEngine;
using System;

public class GC_Mobile_AskWorldBossQuestion : MsgBase
{
    public const UInt16 wCmd = 720;
    public const bool isTCP = true;
    public Int32 questionId;
    public MsgHead msgHead = new MsgHead();

    public GC_Mobile_AskWorldBossQuestion()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 24 is 20 base bytes plus 4 for questionId.
         return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(questionId);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // The head comes first, since arrOffset is passed only here.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref questionId);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
