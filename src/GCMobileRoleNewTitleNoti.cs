/// <summary>
/// Command 2044, a TCP message carrying one byte, titleID, with length 21 (20 plus 1). GetBytes
/// stamps the header and the byte into msgHead.innerBuf, and FromByteArray reads the header and
/// then titleID and returns true. The sequence is stepped once on construction and refreshed by
/// PrepareForResend.
/// </summary>
public class GCMobileRoleNewTitleNoti : MsgBase
{
	public const ushort wCmd = (ushort)2044;

	public const bool isTCP = true;

	public byte titleID;

    public MsgHead msgHead = new MsgHead();

    public GCMobileRoleNewTitleNoti()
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
        msgHead.SetHead(GetMsgLen(), 2044);
        msgHead.Write(titleID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref titleID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
