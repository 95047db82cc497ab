/*
 * Writes and reads web_user, activeCode, usedAccount and sn_code as a TCP message of command
 * 32822. AW_QueryActiveCodeRst, command 32823, returns an ActiveCodeData record. Both methods keep
 * the widths 60, 16, 60 and 25 in the same order.
 */
using System;

public class WA_QueryActiveCodeReq : MsgBase
{
    public const UInt16 wCmd = 32822;

    public const bool isTCP = true;

    public string web_user;
    public string activeCode;
    public string usedAccount;
    public string sn_code;


    public MsgHead msgHead = new MsgHead();

    public WA_QueryActiveCodeReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 60 + 16 + 60 + 25 = 161, plus 20, gives 181.
        return 181;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(60, web_user);
        // activeCode has a 16-byte slot, the narrowest string in these messages.
        msgHead.Write(16, activeCode);
        msgHead.Write(60, usedAccount);
        msgHead.Write(25, sn_code);


        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 16, ref activeCode);
        msgHead.Read(inByteArray, inLen, 60, ref usedAccount);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);

        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}
