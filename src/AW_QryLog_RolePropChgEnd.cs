/*
 * Encodes and decodes a TCP message of command 32833 laid out as web_user, leftLogCount,
 * leftLogBeginTime, sn_code, then response_code. Field set, widths and order match
 * AW_QryLog_AccountChgEnd exactly, so only the command passed to SetHead differs between the two.
 */
using System;

public class AW_QryLog_RolePropChgEnd : MsgBase
{
    public const UInt16 wCmd = 32833;
    public const bool isTCP = true;

    public string web_user;
    public UInt32 leftLogCount;
    public UInt32 leftLogBeginTime;
    public string sn_code;
    public Int32 response_code;

    public MsgHead msgHead = new MsgHead();

    public AW_QryLog_RolePropChgEnd()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 97 bytes of fields (60 + 4 + 4 + 25 + 4), plus 20, gives 117.
        return 117;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(60, web_user);
        msgHead.Write(leftLogCount);
        msgHead.Write(leftLogBeginTime);
        msgHead.Write(25, sn_code);
        // response_code is written after sn_code here, whereas AW_QryLog_RolePropChgRst places it
        // right after web_user.
        msgHead.Write(response_code);

        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, ref leftLogCount);
        msgHead.Read(inByteArray, inLen, ref leftLogBeginTime);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref response_code);

        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

};
