/// <summary>
/// Command 2048, a TCP request whose only field is the byte unuse, with length 21 (20 plus 1).
/// Construction steps the sequence once. GetBytes writes the header and then the byte, and returns
/// msgHead.innerBuf. FromByteArray reads them back and returns true, and PrepareForResend calls
/// PrepareResendSeqID.
/// </summary>
public class CGMobileArtifactUpReq : MsgBase
{
	public const ushort wCmd = (ushort)2048;

	public const bool isTCP = true;

	public byte unuse;

    public MsgHead msgHead = new MsgHead();

    public CGMobileArtifactUpReq()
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
        msgHead.SetHead(GetMsgLen(), 2048);
        msgHead.Write(unuse);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref unuse);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
