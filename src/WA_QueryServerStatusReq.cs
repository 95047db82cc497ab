/*
 * Status query with command 32771 carrying web_user and sn_code in fixed 60- and 25-byte slots.
 * AW_QueryServerStatusRst, at 32772, uses the same two widths.
 */
using UnityEngine;
using System;

public class WA_QueryServerStatusReq : MsgBase
{
    public const UInt16 wCmd = 32771;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public MsgHead msgHead = new MsgHead();

    public WA_QueryServerStatusReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 105 is 20 base bytes plus 60 for web_user plus 25 for sn_code.
         return 105;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        // Both sides must use widths 60 and 25, or sn_code is read from the wrong place.
        msgHead.Write(60, web_user);
        msgHead.Write(25, sn_code);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
