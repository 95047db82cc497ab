/*
 * Message with command 825 carrying two unsigned 64-bit times, nextAddOnePointTime and then
 * nextAddSixtyPointTime. Both are written and read in that order after the head.
 */
using UnityEngine;
using System;

public class GCMobileGetActionPointUpdateTime : MsgBase
{
    public const UInt16 wCmd = 825;
    public const bool isTCP = true;
    public UInt64 nextAddOnePointTime;
    public UInt64 nextAddSixtyPointTime;
    public MsgHead msgHead = new MsgHead();

    public GCMobileGetActionPointUpdateTime()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 36 is 20 base bytes plus 8 + 8 for the two UInt64 fields.
         return 36;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        // No conversion happens here: both values go out exactly as assigned.
        msgHead.Write(nextAddOnePointTime);
        msgHead.Write(nextAddSixtyPointTime);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref nextAddOnePointTime);
        msgHead.Read(inByteArray, inLen, ref nextAddSixtyPointTime);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
