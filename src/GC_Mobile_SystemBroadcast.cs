/*
 * Broadcast message with command 712 carrying a reasonType, five strings in fixed 26-byte slots,
 * and an unsigned 64-bit sendTime. GetBytes writes them after the head in declaration order, and
 * FromByteArray reads them back in that order with the same widths.
 */
using UnityEngine;
using System;

public class GC_Mobile_SystemBroadcast : MsgBase
{
    public const UInt16 wCmd = 712;
    public const bool isTCP = true;
    public UInt32 reasonType;
    public string arg0;
    public string arg1;
    public string arg2;
    public string arg3;
    public string arg4;
    public UInt64 sendTime;
    public MsgHead msgHead = new MsgHead();

    public GC_Mobile_SystemBroadcast()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 162 is 20 base bytes + 4 for reasonType + 5 × 26 = 130 for the strings + 8 for
         // sendTime.
         return 162;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(reasonType);
        // Each arg takes a 26-byte slot, and FromByteArray must use the same width. A different
        // width on one side shifts every later string and sendTime.
        msgHead.Write(26, arg0);
        msgHead.Write(26, arg1);
        msgHead.Write(26, arg2);
        msgHead.Write(26, arg3);
        msgHead.Write(26, arg4);
        // sendTime sits after all five string slots, so its position depends on those widths
        // staying 26.
        msgHead.Write(sendTime);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref reasonType);
        msgHead.Read(inByteArray, inLen, 26, ref arg0);
        msgHead.Read(inByteArray, inLen, 26, ref arg1);
        msgHead.Read(inByteArray, inLen, 26, ref arg2);
        msgHead.Read(inByteArray, inLen, 26, ref arg3);
        msgHead.Read(inByteArray, inLen, 26, ref arg4);
        msgHead.Read(inByteArray, inLen, ref sendTime);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
