/*
 * Writes and reads web_user, response_code and sn_code as a TCP message of command 32819. The
 * layout matches AW_SetAccountLockChatRst byte for byte, and only the command passed to SetHead
 * differs.
 */
using System;

public class AW_SetAccountLockLoginRst : MsgBase
{
    public const UInt16 wCmd = 32819;

    public const bool isTCP = true;

    public string web_user;
    public Int32 response_code;
    public string sn_code;


    public MsgHead msgHead = new MsgHead();

    public AW_SetAccountLockLoginRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 89 bytes of fields (60 + 4 + 25), plus 20, gives 109.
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
        msgHead.Write(response_code);
        msgHead.Write(25, sn_code);


        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        // response_code is read between the two strings, matching the Write order in GetBytes; the
        // widths 60 and 25 must also match.
        msgHead.Read(inByteArray, inLen, ref response_code);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);

        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}
