/// <summary>
/// Command 3070, a TCP request carrying one uint unionID, so its fixed length is 24: the 20 shared
/// by these messages plus 4. GetBytes sets the header and writes the field into msgHead's buffer.
/// FromByteArray parses the header and then unionID, and returns true whatever the reads did.
/// </summary>
public class CGBuffInfoOfUnionReq : MsgBase
{
	public const ushort wCmd = (ushort)3070;

	public const bool isTCP = true;

	public uint unionID;

    public MsgHead msgHead = new MsgHead();

    public CGBuffInfoOfUnionReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)24;
    }

    public override bool IsTcp()
    {
        return true;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), 3070);
        msgHead.Write(unionID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref unionID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
