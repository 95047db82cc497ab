using System.Linq;
//-------------------一对一竞技相关----------------------
public class CGPvpSoloFightRst : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.CG_PVP_SOLO_FIGHT_RST;
    /// <summary>
    /// The client reports a solo match outcome as a single bool.
    /// </summary>
    public const bool isTCP = true;
    // other variable define
    public bool isWin;
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public CGPvpSoloFightRst()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // This is sizeof(bool) = 1 plus the fixed 20, giving 21 bytes.
        const int PvpSoloFightRstMsgMaxLen = sizeof(bool) + 20;
        return PvpSoloFightRstMsgMaxLen;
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
        
        // The bool is the whole payload. The length above counts it as one byte.
        msgHead.Write(isWin);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref isWin);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
