/*
 * Packs web_user and sn_code, 60 and 25 bytes wide, into a TCP message of command 32836 and reads
 * them back. AW_GetLoginNoticeRst uses command 32837 and starts with these same two fields.
 */
using System;

public class WA_GetLoginNoticeReq : MsgBase
{
    public const UInt16 wCmd = 32836;

    public const bool isTCP = true;

    public string web_user;
    public string sn_code;


    public MsgHead msgHead = new MsgHead();

    public WA_GetLoginNoticeReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 60 + 25 = 85, plus 20, gives 105.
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

    
};
