/*
 * Serialises web_user, a begin_time and end_time pair and sn_code as a TCP message of command
 * 32820, and parses them back in the same order. AW_QueryFeedbackListRst, command 32821, carries
 * one PlayerFeedBackMsg with counters.
 */
using System;

public class WA_QueryFeedbackListReq : MsgBase
{
    public const UInt16 wCmd = 32820;

    public const bool isTCP = true;

    public string web_user;
    public UInt32 begin_time;
    public UInt32 end_time;
    public string sn_code;


    public MsgHead msgHead = new MsgHead();

    public WA_QueryFeedbackListReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 60 + 4 + 4 + 25 = 93, plus 20, gives 113.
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
        // Both bounds are written as raw UInt32 values, begin_time first; FromByteArray reads them
        // in that order.
        msgHead.Write(begin_time);
        msgHead.Write(end_time);
        msgHead.Write(25, sn_code);


        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, ref begin_time);
        msgHead.Read(inByteArray, inLen, ref end_time);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);

        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}
