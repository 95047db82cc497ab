/*
 * Serialises a query of command 32828 that names targetAccount and targetRole, a changeType, and a
 * beginTime and endTime pair. web_user comes first and sn_code last. GetBytes and FromByteArray
 * walk the seven fields in one fixed order, and AW_QryLog_AccountChgRst and
 * AW_QryLog_AccountChgEnd use the next two command values.
 */
using System;

public class WA_QryLog_AccountChgReq : MsgBase
{
    public const UInt16 wCmd = 32828;
    public const bool isTCP = true;

    public string web_user;
    public string targetAccount;
    public string targetRole;
    public Int32 changeType;
    public UInt32 beginTime;
    public UInt32 endTime;
    public string sn_code;


    public MsgHead msgHead = new MsgHead();

    public WA_QryLog_AccountChgReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 60 + 60 + 26 + 4 + 4 + 4 + 25 = 183, plus 20, gives 203.
        return 203;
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
        // targetRole gets a 26-byte slot, unlike the 60-byte account strings.
        msgHead.Write(26, targetRole);
        msgHead.Write(changeType);
        msgHead.Write(beginTime);
        msgHead.Write(endTime);
        msgHead.Write(25, sn_code);


        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 60, ref targetAccount);
        msgHead.Read(inByteArray, inLen, 26, ref targetRole);
        msgHead.Read(inByteArray, inLen, ref changeType);
        msgHead.Read(inByteArray, inLen, ref beginTime);
        msgHead.Read(inByteArray, inLen, ref endTime);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);

        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}
