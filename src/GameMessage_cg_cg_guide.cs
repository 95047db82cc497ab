using System.Linq;
//-------------------------------------------------------------- 引导相关 ----------------------------------------
public class CGMobileGuideFinish : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.CG_MOBILE_GUIDE_FINISH;
    /// <summary>
    /// This reports the finished guide id only.
    /// </summary>
    public const bool isTCP = true;
    // other variable define
    public uint guideID;
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public CGMobileGuideFinish()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // This is 20 + 4 for guideID.
        const int MsgMaxLen = 24;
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
        msgHead.Write(guideID);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref guideID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

public class GCMobileGuideFinishPrize : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.GC_MOBILE_GUIDE_FINISH_PRIZE;
    public const bool isTCP = true;
    // other variable define
    public uint guideID; 
    public uint prizeMoney;
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public GCMobileGuideFinishPrize()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // This is 20 + 4 + 4 for guideID and prizeMoney.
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
        msgHead.Write(guideID);
        msgHead.Write(prizeMoney);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref guideID);
        msgHead.Read(inByteArray, inLen, ref prizeMoney);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
