/*
 * Keep-alive message with command 32769 carrying one unsigned 32-bit reserve_data.
 * AW_KeepAliveRst, at 32770, has the same layout.
 */
using UnityEngine;
using System;

public class WA_KeepAliveReq : MsgBase
{
    public const UInt16 wCmd = 32769;
    public const bool isTCP = true;
    public UInt32 reserve_data;
    public MsgHead msgHead = new MsgHead();

    public WA_KeepAliveReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 24 is 20 base bytes plus 4 for reserve_data.
         return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(reserve_data);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // The head is read first because the field read takes no offset of its own.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref reserve_data);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
