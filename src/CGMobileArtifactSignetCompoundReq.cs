/// <summary>
/// Command 2056, a TCP request with three ushort element IDs, written and read strictly as
/// elementID1, elementID2, elementID3; length 26 is the fixed 20 plus three 2-byte fields. The
/// constructor steps the message sequence once. GetBytes stamps the header and appends the IDs into
/// msgHead.innerBuf, and FromByteArray parses the header and IDs and returns true. Resends refresh
/// the sequence ID.
/// </summary>
public class CGMobileArtifactSignetCompoundReq : MsgBase
{
	public const ushort wCmd = (ushort)2056;

	public const bool isTCP = true;

	public ushort elementID1;

	public ushort elementID2;

	public ushort elementID3;

    public MsgHead msgHead = new MsgHead();

    public CGMobileArtifactSignetCompoundReq()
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
        msgHead.SetHead(GetMsgLen(), 2056);
        msgHead.Write(elementID1);
        msgHead.Write(elementID2);
        msgHead.Write(elementID3);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref elementID1);
        msgHead.Read(inByteArray, inLen, ref elementID2);
        msgHead.Read(inByteArray, inLen, ref elementID3);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
