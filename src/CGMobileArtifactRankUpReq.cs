/// <summary>
/// Command 2050, a TCP request whose payload is one byte, unuse, giving length 21 (20 plus 1).
/// GetBytes stamps the header and writes that byte. FromByteArray reads the header and the byte
/// back and always returns true. The sequence is advanced at construction and refreshed by
/// PrepareForResend.
/// </summary>
public class CGMobileArtifactRankUpReq : MsgBase
{
	public const ushort wCmd = (ushort)2050;

	public const bool isTCP = true;

	public byte unuse;

    public MsgHead msgHead = new MsgHead();

    public CGMobileArtifactRankUpReq()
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
        msgHead.SetHead(GetMsgLen(), 2050);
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
