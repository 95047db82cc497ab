/*
 * Request with command 828 that carries a single bool named update. GCMobileAddFullTowerEnergyRes
 * uses the next number, 829.
 */
using UnityEngine;
using System;

public class CGMobileAddFullTowerEnergyReq : MsgBase
{
    public const UInt16 wCmd = 828;
    public const bool isTCP = true;
    public bool update;
    public MsgHead msgHead = new MsgHead();

    public CGMobileAddFullTowerEnergyReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 21 is 20 base bytes plus 1, so the bool travels as a single byte.
         return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        // The head is set with this length and command before update is written, and FromByteArray
        // keeps the same head-then-field order.
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(update);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref update);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
