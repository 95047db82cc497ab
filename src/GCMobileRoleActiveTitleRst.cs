/// <summary>
/// Command 2043, a TCP message with an int errorCode followed by a byte curTitleID, for length 25 =
/// 20 + 4 + 1. GetBytes sets the header and writes both fields, and FromByteArray reads them in
/// that order and always returns true. The constructor steps the sequence once, and
/// PrepareForResend reissues it.
/// </summary>
public class GCMobileRoleActiveTitleRst : MsgBase
{
	public const ushort wCmd = (ushort)2043;

	public const bool isTCP = true;

	public int errorCode;

	public byte curTitleID;

    public MsgHead msgHead = new MsgHead();

    public GCMobileRoleActiveTitleRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)25;
    }

    public override bool IsTcp()
    {
        return true;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), 2043);
        msgHead.Write(errorCode);
        msgHead.Write(curTitleID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref errorCode);
        msgHead.Read(inByteArray, inLen, ref curTitleID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
