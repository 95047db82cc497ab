/*
 * Message with command 821 carrying one unsigned 32-bit price, numbered one after the 820 request
 * that carries a bool.
 */
using UnityEngine;
using System;

public class GCUseBloodConditionRes : MsgBase
{
    public const UInt16 wCmd = 821;
    public const bool isTCP = true;
    public UInt32 price;
    public MsgHead msgHead = new MsgHead();

    public GCUseBloodConditionRes()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 24 is 20 base bytes plus 4 for price.
         return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(price);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // The read of price takes no offset, so it depends on HeadFromByte having run first.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref price);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
