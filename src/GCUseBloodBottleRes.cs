/*
 * Message with command 823 carrying an unsigned 32-bit oriHp followed by an isSuccess flag. The
 * field type matches oriHp in CGUseBloodBottleReq at 822.
 */
using UnityEngine;
using System;

public class GCUseBloodBottleRes : MsgBase
{
    public const UInt16 wCmd = 823;
    public const bool isTCP = true;
    public UInt32 oriHp;
    public bool isSuccess;
    public MsgHead msgHead = new MsgHead();

    public GCUseBloodBottleRes()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 25 is 20 base bytes plus 4 for oriHp plus 1 for isSuccess.
         return 25;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        // oriHp goes before isSuccess, and FromByteArray must read them in that same order.
        msgHead.Write(oriHp);
        msgHead.Write(isSuccess);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref oriHp);
        msgHead.Read(inByteArray, inLen, ref isSuccess);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
