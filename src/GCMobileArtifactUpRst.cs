/// <summary>
/// Command 2049, a TCP message carrying errorCode (int) then newArtifactID (ushort), for length 26
/// = 20 + 4 + 2. The constructor steps the sequence once. GetBytes stamps the header and writes
/// both fields into msgHead.innerBuf, and FromByteArray reads them back in that order and returns
/// true. Resends refresh the sequence ID.
/// </summary>
public class GCMobileArtifactUpRst : MsgBase
{
	public const ushort wCmd = (ushort)2049;

	public const bool isTCP = true;

	public int errorCode;

	public ushort newArtifactID;

    public MsgHead msgHead = new MsgHead();

    public GCMobileArtifactUpRst()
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
        msgHead.SetHead(GetMsgLen(), 2049);
        msgHead.Write(errorCode);
        msgHead.Write(newArtifactID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref errorCode);
        msgHead.Read(inByteArray, inLen, ref newArtifactID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
