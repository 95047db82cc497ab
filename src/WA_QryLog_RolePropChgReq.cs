/*
 * Serialises a query of command 32831 naming targetAccount and targetRole, filtered by propType,
 * flagIncDec and triggerType and bounded by beginTime and endTime. web_user comes first and
 * sn_code last. It shares its string widths with WA_QryLog_AccountChgReq but carries three integer
 * filters instead of one.
 */
using System;

public class WA_QryLog_RolePropChgReq : MsgBase
{
    public const UInt16 wCmd = 32831;
    public const bool isTCP = true;

    public string web_user;
    public string targetAccount;
    public string targetRole;
    public Int32 propType;
    public Int32 flagIncDec;
    public Int32 triggerType;
    public UInt32 beginTime;
    public UInt32 endTime;
    public string sn_code;


    public MsgHead msgHead = new MsgHead();

    public WA_QryLog_RolePropChgReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 60 + 60 + 26 + 5 × 4 + 25 = 191, plus 20, gives 211.
        return 211;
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
        msgHead.Write(26, targetRole);
        // The three Int32 filters go out before the two UInt32 bounds, and FromByteArray reads
        // them in the same sequence. Swapping two same-sized fields in only one method would
        // silently put values in the wrong fields rather than fail.
        msgHead.Write(propType);
        msgHead.Write(flagIncDec);
        msgHead.Write(triggerType);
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
        msgHead.Read(inByteArray, inLen, ref propType);
        msgHead.Read(inByteArray, inLen, ref flagIncDec);
        msgHead.Read(inByteArray, inLen, ref triggerType);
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
