/*
 * Packs web_user, sn_code and a 256-byte loginNotice into a TCP message of command 32838 and
 * parses them back in that order. AW_GetLoginNoticeRst uses the same three leading fields.
 */
using System;

public class WA_SetLoginNoticeReq : MsgBase
{
    public const UInt16 wCmd = 32838;

    public const bool isTCP = true;

    public string web_user;
    public string sn_code;
    public string loginNotice;

    public MsgHead msgHead = new MsgHead();

    public WA_SetLoginNoticeReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 60 + 25 + 256 = 341, plus 20, gives 361. AW_GetLoginNoticeRst is four bytes longer
        // because it appends response_code.
        return 361;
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
        // loginNotice follows sn_code here, the same placement AW_GetLoginNoticeRst uses.
        msgHead.Write(256, loginNotice);


        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, 256, ref loginNotice);

        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    
};
