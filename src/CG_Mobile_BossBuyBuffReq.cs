/*
 * Request with command 718 carrying one signed 32-bit useGoldCoin. GC_Mobile_BossBuyBuffRst, at
 * 719, carries the response code and buff values.
 */
using UnityEngine;
using System;

public class CG_Mobile_BossBuyBuffReq : MsgBase
{
    public const UInt16 wCmd = 718;
    public const bool isTCP = true;
    public Int32 useGoldCoin;
    public MsgHead msgHead = new MsgHead();

    public CG_Mobile_BossBuyBuffReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 24 is 20 base bytes plus 4 for useGoldCoin.
         return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(useGoldCoin);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref useGoldCoin);
        return true;
    }

    /// <summary>
    /// A resend goes through PrepareResendSeqID on the same msgHead, and it does not repeat the
    /// IncKeyMsgSeq that a new instance's constructor calls.
    /// </summary>
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
