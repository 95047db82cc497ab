using UnityEngine;
using System;

/// <summary>
/// Message with command 723 carrying two signed 32-bit type ids, buff1TypeID and then buff2TypeID,
/// in that order on the wire.
/// </summary>
public class GC_Mobile_BuffListInBossFighting : MsgBase
{
    public const UInt16 wCmd = 723;
    public const bool isTCP = true;
    public Int32 buff1TypeID;
    public Int32 buff2TypeID;
    public MsgHead msgHead = new MsgHead();

    public GC_Mobile_BuffListInBossFighting()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 28 is 20 base bytes plus 4 for each of the two ids.
         return 28;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        // buff1TypeID must stay first in both GetBytes and FromByteArray, or the two ids swap on
        // decode.
        msgHead.Write(buff1TypeID);
        msgHead.Write(buff2TypeID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref buff1TypeID);
        msgHead.Read(inByteArray, inLen, ref buff2TypeID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
