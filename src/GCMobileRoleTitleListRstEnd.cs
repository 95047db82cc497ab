/// <summary>
/// Command 2041, a TCP message whose single field is the byte curTitleID, giving length 21 (20 plus
/// 1). The constructor advances the sequence once. GetBytes writes the header and the byte and
/// returns msgHead.innerBuf, and FromByteArray reads them in the same order. Resends go through
/// PrepareResendSeqID.
/// </summary>
public class GCMobileRoleTitleListRstEnd : MsgBase
{
	public const ushort wCmd = (ushort)2041;

	public const bool isTCP = true;

	public byte curTitleID;

    public MsgHead msgHead = new MsgHead();

    public GCMobileRoleTitleListRstEnd()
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
        msgHead.SetHead(GetMsgLen(), 2041);
        msgHead.Write(curTitleID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref curTitleID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
