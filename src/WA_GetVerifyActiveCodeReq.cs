/*
 * Packs web_user and sn_code, 60 and 25 bytes wide, into a TCP message of command 32826 and reads
 * them back in that order. AW_GetVerifyActiveCodeRst, command 32827, places response_code and
 * enableVerifyActiveCode between these two fields.
 */
using System;

public class WA_GetVerifyActiveCodeReq : MsgBase
{
    public const UInt16 wCmd = 32826;

    public const bool isTCP = true;

    public string web_user;
    public string sn_code;


    public MsgHead msgHead = new MsgHead();

    public WA_GetVerifyActiveCodeReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 85 bytes of fields (60 + 25), plus 20, gives 105.
        return 105;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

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
