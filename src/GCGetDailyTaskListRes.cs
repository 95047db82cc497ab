/*
 * Carries a DailyTaskList struct followed by a signed result under command 857. The length is
 * computed from the struct's own size. Both write and read handle the struct first and the result
 * second.
 */
using System;

//每日任务
public class GCGetDailyTaskListRes : MsgBase
{
    public const ushort wCmd = 857;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public DailyTaskList dailyTaskList = new DailyTaskList();
    public Int32  result;         /*0 成功 非0 失败*/

    public GCGetDailyTaskListRes() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Struct size + 4 for the Int32 result + 20 for the head, so any change in DailyTaskList's
        // size carries through to this length.
        return (ushort)(DailyTaskList.GetMsgLen() + 4 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(dailyTaskList);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref dailyTaskList);
        msgHead.Read(inByteArray, inLen ,ref result);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
