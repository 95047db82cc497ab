/*
 * Packs web_user, targetAccount, lockChatEndTime and sn_code into a TCP message of command 32816
 * and reads them back in that order. AW_SetAccountLockChatRst, command 32817, carries
 * response_code in place of the target and time.
 */
using System;

public class WA_SetAccountLockChatReq : MsgBase
{
    public const UInt16 wCmd = 32816;

    public const bool isTCP = true;

    public string web_user;
    public string targetAccount;
    public UInt32 lockChatEndTime;
    public string sn_code;


    public MsgHead msgHead = new MsgHead();

    public WA_SetAccountLockChatReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 60 + 60 + 4 + 25 = 149, plus 20, gives 169.
        return 169;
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
        // lockChatEndTime is a four-byte UInt32 between the account string and sn_code.
        msgHead.Write(lockChatEndTime);
        msgHead.Write(25, sn_code);


        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 60, ref targetAccount);
        msgHead.Read(inByteArray, inLen, ref lockChatEndTime);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);

        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}
