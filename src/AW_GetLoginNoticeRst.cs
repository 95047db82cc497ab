/*
 * Packs and unpacks a fixed-layout TCP message of command 32837 carrying web_user, sn_code,
 * loginNotice and response_code. GetBytes stamps the head with length and command, then writes the
 * fields in order. FromByteArray parses the head and reads them back in that same order, so the
 * two lists must change together.
 */
using System;

public class AW_GetLoginNoticeRst : MsgBase
{
    public const UInt16 wCmd = 32837;

    public const bool isTCP = true;

    public string web_user;
    public string sn_code;
    public string loginNotice;
    public Int32 response_code;
    public MsgHead msgHead = new MsgHead();

    public AW_GetLoginNoticeRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    /// <summary>
    /// The fields total 60 + 25 + 256 + 4 = 345 bytes, counting four bytes per 32-bit integer. 365
    /// is that sum plus 20, the same 20 that the computed lengths in the record-carrying messages
    /// add explicitly.
    /// </summary>
    public override UInt16 GetMsgLen()
    {
        return 365;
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
        msgHead.Write(256, loginNotice);
        // response_code goes last on the wire, after all three strings, even though it is declared
        // after them only by accident of layout; FromByteArray reads it last too.
        msgHead.Write(response_code);


      
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, 256, ref loginNotice);
        msgHead.Read(inByteArray, inLen,  ref response_code);

        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
    
};
