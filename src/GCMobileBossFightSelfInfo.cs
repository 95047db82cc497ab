/*
 * Message with command 729 carrying one unsigned 32-bit correctAnswerNum. It is encoded and
 * decoded in the same head-then-field way as the other single-field messages here.
 */
using UnityEngine;
using System;

public class GCMobileBossFightSelfInfo : MsgBase
{
    public const UInt16 wCmd = 729;
    public const bool isTCP = true;
    public UInt32 correctAnswerNum;
    public MsgHead msgHead = new MsgHead();

    /// <summary>
    /// Each new instance calls IncKeyMsgSeq once on its own msgHead. Resending an existing one goes
    /// through PrepareForResend instead.
    /// </summary>
    public GCMobileBossFightSelfInfo()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 24 is 20 base bytes plus 4 for correctAnswerNum.
         return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(correctAnswerNum);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref correctAnswerNum);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
