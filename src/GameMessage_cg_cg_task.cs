using System.Linq;
//-------------------------------------------------------------- 任务系统相关 ----------------------------------------
public class CGMobileTaskReq : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.CG_MOBILE_TASK_REQ;
    /// <summary>
    /// reqType selects the action applied to taskID.
    /// </summary>
    public const bool isTCP = true;
    // other variable define
    public int reqType; 
    public uint taskID; 
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public CGMobileTaskReq()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // This is 20 + 4 + 4 for reqType and taskID.
        const int MsgMaxLen = 28;
        return MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        msgHead.Write(reqType);
        msgHead.Write(taskID);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref reqType);
        msgHead.Read(inByteArray, inLen, ref taskID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

public class GCMobileTaskRst : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.GC_MOBILE_TASK_RST;
    public const bool isTCP = true;
    // other variable define
    public int rstType; 
    public uint taskID;
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public GCMobileTaskRst()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // This is 20 + 4 + 4 for rstType and taskID.
        const int MsgMaxLen = 28;
        return MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        msgHead.Write(rstType);
        msgHead.Write(taskID);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref rstType);
        msgHead.Read(inByteArray, inLen, ref taskID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

public class GCMobileCurrentTaskInfo : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.GC_MOBILE_CURRENT_TASK_INFO;
    /// <summary>
    /// The whole payload is one nested task record, so the message length follows
    /// MobilePlayerTaskInfo.
    /// </summary>
    public const bool isTCP = true;
    // other variable define
    public MobilePlayerTaskInfo playerTaskInfo = new MobilePlayerTaskInfo();
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public GCMobileCurrentTaskInfo()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // This is the nested record's size plus the fixed 20.
        int MsgMaxLen = (int)(MobilePlayerTaskInfo.GetMsgLen() + 20); 
        return (ushort)MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        msgHead.Write(playerTaskInfo);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref playerTaskInfo);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
