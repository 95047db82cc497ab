/*
 * Serialises web_user, targetAccount, targetRoleName, lockChatEndTime and sn_code as a TCP message
 * of command 32834. FromByteArray reads them back in the same order and widths. Compared with
 * WA_SetAccountLockChatReq it adds a 26-byte targetRoleName before the end time.
 */
using System;

public class WA_SetRoleNameLockChatReq : MsgBase
{
    public const UInt16 wCmd = 32834;

    public const bool isTCP = true;

    public string web_user;
    public string targetAccount;
    public string targetRoleName;
    public UInt32 lockChatEndTime;
    public string sn_code;


    public MsgHead msgHead = new MsgHead();

    public WA_SetRoleNameLockChatReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 60 + 60 + 26 + 4 + 25 = 175, plus 20, gives 195.
        return 195;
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
        // targetRoleName uses the same 26-byte width as targetRole in the log queries.
        msgHead.Write(26, targetRoleName);
        msgHead.Write(lockChatEndTime);
        msgHead.Write(25, sn_code);


        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 60, ref targetAccount);
        msgHead.Read(inByteArray, inLen, 26, ref targetRoleName);
        msgHead.Read(inByteArray, inLen, ref lockChatEndTime);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);

        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}
