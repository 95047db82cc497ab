/// <summary>
/// Command 2051, a TCP message carrying errorCode (int) then newArtifactRank (ushort), for length
/// 26 = 20 + 4 + 2. GetBytes sets the header and writes errorCode first. FromByteArray reads in
/// that order and returns true regardless of errorCode's value, and PrepareForResend only reissues
/// the sequence ID.
/// </summary>
public class GCMobileArtifactRankUpRst : MsgBase
{
	public const ushort wCmd = (ushort)2051;

	public const bool isTCP = true;

	public int errorCode;

	public ushort newArtifactRank;

    public MsgHead msgHead = new MsgHead();

    public GCMobileArtifactRankUpRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)26;
    }

    public override bool IsTcp()
    {
        return true;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), 2051);
        msgHead.Write(errorCode);
        msgHead.Write(newArtifactRank);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref errorCode);
        msgHead.Read(inByteArray, inLen, ref newArtifactRank);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
