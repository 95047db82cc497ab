/*
 * Writes and reads web_user, enableVerifyActiveCode and sn_code as a TCP message of command 32824,
 * with widths 60, 4 and 25 in that order. AW_SetVerifyActiveCodeRst, command 32825, replaces the
 * flag with response_code at the same offset.
 */
using System;

public class WA_SetVerifyActiveCodeReq : MsgBase
{
    public const UInt16 wCmd = 32824;

    public const bool isTCP = true;

    public string web_user;
    public Int32 enableVerifyActiveCode;
    public string sn_code;


    public MsgHead msgHead = new MsgHead();

    public WA_SetVerifyActiveCodeReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 60 + 4 + 25 = 89, plus 20, gives 109.
        return 109;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(60, web_user);
        // The Int32 is written as given, with no range check here. AW_GetVerifyActiveCodeRst
        // carries a field of the same name.
        msgHead.Write(enableVerifyActiveCode);
        msgHead.Write(25, sn_code);


        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, ref enableVerifyActiveCode);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);

        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}
