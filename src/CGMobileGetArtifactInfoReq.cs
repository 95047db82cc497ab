/// <summary>
/// Command 2045, a TCP request carrying one byte, unuse, with length 21 (20 plus 1). GetBytes
/// stamps the header with that length and command and writes the byte. FromByteArray reads the
/// header and the byte and reports true. The sequence advances in the constructor and is reissued
/// by PrepareForResend.
/// </summary>
public class CGMobileGetArtifactInfoReq : MsgBase
{
	public const ushort wCmd = (ushort)2045;

	public const bool isTCP = true;

	public byte unuse;

    public MsgHead msgHead = new MsgHead();

    public CGMobileGetArtifactInfoReq()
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
        msgHead.SetHead(GetMsgLen(), 2045);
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
