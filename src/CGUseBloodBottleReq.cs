/*
 * Message with command 822 that sends one unsigned 32-bit oriHp. GCUseBloodBottleRes, at 823,
 * carries an oriHp of the same type plus a bool.
 */
using UnityEngine;
using System;

public class CGUseBloodBottleReq : MsgBase
{
    public const UInt16 wCmd = 822;
    public const bool isTCP = true;
    public UInt32 oriHp;
    public MsgHead msgHead = new MsgHead();

    public CGUseBloodBottleReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 24 is 20 base bytes plus 4 for oriHp.
         return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(oriHp);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // arrOffset goes only to HeadFromByte, and the field read that follows takes no offset, so
        // HeadFromByte must run first on this msgHead.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref oriHp);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
