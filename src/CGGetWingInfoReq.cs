/// <summary>
/// Command 2059, a TCP request with a single bool unable and length 21 (20 plus one byte). The
/// constructor steps the sequence once. GetBytes writes the header and then the bool, and returns
/// msgHead.innerBuf. FromByteArray reads them back in the same order, and a resend goes through
/// PrepareResendSeqID.
/// </summary>
public class CGGetWingInfoReq : MsgBase
{
	public const ushort wCmd = (ushort)2059;

	public const bool isTCP = true;

	public bool unable;

    public MsgHead msgHead = new MsgHead();

    public CGGetWingInfoReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)21;
    }

    public override bool IsTcp()
    {
        return true;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), 2059);
        msgHead.Write(unable);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref unable);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
