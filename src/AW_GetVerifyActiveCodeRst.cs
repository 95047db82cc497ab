/*
 * Serialises and parses a TCP message of command 32827 carrying web_user, response_code,
 * enableVerifyActiveCode and sn_code in that fixed order. Each instance owns a MsgHead whose
 * sequence is advanced once in the constructor. GetBytes fills that head's buffer, and
 * FromByteArray reads from the supplied array through the same head.
 */
using System;

public class AW_GetVerifyActiveCodeRst : MsgBase
{
    public const UInt16 wCmd = 32827;

    public const bool isTCP = true;

    public string web_user;
    public Int32 response_code;
    public Int32 enableVerifyActiveCode;
    public string sn_code;


    public MsgHead msgHead = new MsgHead();

    public AW_GetVerifyActiveCodeRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 60 + 4 + 4 + 25 = 93 bytes of fields, plus 20, gives 113.
        return 113;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(60, web_user);
        msgHead.Write(response_code);
        msgHead.Write(enableVerifyActiveCode);
        msgHead.Write(25, sn_code);


        return msgHead.innerBuf;
    }
    /// <summary>
    /// Only HeadFromByte receives arrOffset; the field reads get just the array and inLen, and the
    /// method returns true in every case.
    /// </summary>
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, ref response_code);
        msgHead.Read(inByteArray, inLen, ref enableVerifyActiveCode);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);

        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}
