/// <summary>
/// Command 3079, a TCP request whose only payload is the bool unable. GetBytes stamps the header
/// with length 21 (20 plus one byte) and writes it. FromByteArray reads the header and then that
/// byte, and always returns true. PrepareForResend reissues the sequence ID through msgHead rather
/// than repeating the constructor's increment.
/// </summary>
public class CGBuffInfoOfUnionInPlayerReq : MsgBase
{
	public const ushort wCmd = (ushort)3079;

	public const bool isTCP = true;

	public bool unable;

    public MsgHead msgHead = new MsgHead();

    public CGBuffInfoOfUnionInPlayerReq()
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
        msgHead.SetHead(GetMsgLen(), 3079);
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
