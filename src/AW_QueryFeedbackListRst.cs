/*
 * Carries one PlayerFeedBackMsg per TCP message of command 32821, together with web_user,
 * response_code, total_count, current_index and sn_code. The wire order is web_user,
 * response_code, content, total_count, current_index, sn_code, which differs from the declaration
 * order. GetBytes and FromByteArray both follow the wire order.
 */
using System;

public class AW_QueryFeedbackListRst : MsgBase
{
    public const UInt16 wCmd = 32821;

    public const bool isTCP = true;

    public string web_user;
    public Int32 response_code;
    public UInt32 total_count;
    public UInt32 current_index;
    public string sn_code;
    public PlayerFeedBackMsg content = new PlayerFeedBackMsg();


    public MsgHead msgHead = new MsgHead();

    public AW_QueryFeedbackListRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 64 covers web_user and response_code, and the feedback size follows. The two fours are
        // total_count and current_index, which come after content; 25 for sn_code and 20 complete
        // the length.
        return (UInt16)(64 + PlayerFeedBackMsg.GetMsgLen() + 4 + 4 + 25 + 20);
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
        // content precedes the counters on the wire, so resizing PlayerFeedBackMsg shifts the
        // offsets of total_count, current_index and sn_code.
        msgHead.Write(content);
        msgHead.Write(total_count);
        msgHead.Write(current_index);
        msgHead.Write(25, sn_code);


        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, ref response_code);
        msgHead.Read(inByteArray, inLen, ref content);
        msgHead.Read(inByteArray, inLen, ref total_count);
        msgHead.Read(inByteArray, inLen, ref current_index);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);

        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}
