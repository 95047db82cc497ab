/*
 * Message with command 820 carrying one bool named other. The GCUseBloodConditionRes class at 821
 * carries an unsigned 32-bit price.
 */
using UnityEngine;
using System;

public class CGUseBloodConditionReq : MsgBase
{
    public const UInt16 wCmd = 820;
    public const bool isTCP = true;
    public bool other;
    public MsgHead msgHead = new MsgHead();

    public CGUseBloodConditionReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 21 is 20 base bytes plus 1 byte for the bool.
         return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(other);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        // This read takes no offset, so it relies on HeadFromByte having run first on the same
        // msgHead.
        msgHead.Read(inByteArray, inLen, ref other);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
