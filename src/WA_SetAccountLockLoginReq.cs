/*
 * Serialises web_user, targetAccount, lockLoginEndTime, banReason and sn_code as a TCP message of
 * command 32818. GetBytes and FromByteArray walk these five fields in the same order with widths
 * 60, 60, 4, 300 and 25. AW_SetAccountLockLoginRst uses command 32819.
 */
using System;

public class WA_SetAccountLockLoginReq : MsgBase
{
    public const UInt16 wCmd = 32818;

    public const bool isTCP = true;

    public string web_user;
    public string targetAccount;
    public UInt32 lockLoginEndTime;
    public string banReason;
    public string sn_code;


    public MsgHead msgHead = new MsgHead();

    public WA_SetAccountLockLoginReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 60 + 60 + 4 + 300 + 25 = 449, plus 20, gives 469.
        return 469;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(60, web_user);
        msgHead.Write(60, targetAccount);
        msgHead.Write(lockLoginEndTime);
        // banReason's 300-byte slot is the largest single field in these messages and makes up
        // most of the length.
        msgHead.Write(300, banReason);
        msgHead.Write(25, sn_code);


        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 60, ref targetAccount);
        msgHead.Read(inByteArray, inLen, ref lockLoginEndTime);
        msgHead.Read(inByteArray, inLen, 300, ref banReason);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);

        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}
