/*
 * Keep-alive message with command 32770 carrying one unsigned 32-bit reserve_data. GetBytes writes
 * the head and then the value. FromByteArray reads them back in the same order.
 */
using UnityEngine;
using System;

public class AW_KeepAliveRst : MsgBase
{
    public const UInt16 wCmd = 32770;
    public const bool isTCP = true;
    public UInt32 reserve_data;
    public MsgHead msgHead = new MsgHead();

    public AW_KeepAliveRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 24 is the 20 bytes that every message here adds beyond its fields, plus 4 for
         // reserve_data.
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
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref reserve_data);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
