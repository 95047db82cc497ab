/*
 * Message with command 829 holding one signed 32-bit result. It is paired by number with the 828
 * request, which carries a bool.
 */
using UnityEngine;
using System;

public class GCMobileAddFullTowerEnergyRes : MsgBase
{
    public const UInt16 wCmd = 829;
    public const bool isTCP = true;
    public Int32 result;
    public MsgHead msgHead = new MsgHead();

    public GCMobileAddFullTowerEnergyRes()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 24 is 20 base bytes plus 4 for result.
         return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // HeadFromByte is the only call that gets arrOffset, so it must come before the read of
        // result.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
