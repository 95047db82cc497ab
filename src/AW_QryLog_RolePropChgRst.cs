/*
 * Serialises one MuxLogRoleBagChangeRecord with web_user, response_code, curIndex, totalCount and
 * sn_code as a TCP message of command 32832. The layout mirrors AW_QryLog_AccountChgRst, with this
 * record type in place of the account-change record. The length is recomputed from the record's
 * static GetMsgLen on each call.
 */
using System;

public class AW_QryLog_RolePropChgRst : MsgBase
{
    public const UInt16 wCmd = 32832;
    public const bool isTCP = true;

    public string web_user;
    public Int32 response_code;
    public UInt32 curIndex;
    public UInt32 totalCount;
    public string sn_code;
    public MuxLogRoleBagChangeRecord logData = new MuxLogRoleBagChangeRecord();

    public MsgHead msgHead = new MsgHead();

    public AW_QryLog_RolePropChgRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 72 = 60 + 3 × 4 for web_user, response_code, curIndex and totalCount; the record size,
        // 25 for sn_code and 20 follow. A 100-byte record would give 217.
        return (UInt16)(72 + MuxLogRoleBagChangeRecord.GetMsgLen() + 25 + 20);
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
        msgHead.Write(curIndex);
        msgHead.Write(totalCount);
        // The nested record sits between the counters and sn_code. FromByteArray passes logData by
        // ref at the matching point, so the reader may fill or replace it.
        msgHead.Write(logData);
        msgHead.Write(25, sn_code);


        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, ref response_code);
        msgHead.Read(inByteArray, inLen, ref curIndex);
        msgHead.Read(inByteArray, inLen, ref totalCount);
        msgHead.Read(inByteArray, inLen, ref logData);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);

        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

};
