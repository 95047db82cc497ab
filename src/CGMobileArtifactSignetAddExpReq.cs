/// <summary>
/// Command 2054, a TCP request carrying a uint exp followed by an int signetType; its length of 28
/// is the fixed 20 plus 4 and 4. GetBytes sets the header and writes exp before signetType.
/// FromByteArray must read in that same order, because both fields are four bytes wide and a
/// swapped order would still parse without error.
/// </summary>
public class CGMobileArtifactSignetAddExpReq : MsgBase
{
	public const ushort wCmd = (ushort)2054;

	public const bool isTCP = true;

	public uint exp;

	public int signetType;

    public MsgHead msgHead = new MsgHead();

    public CGMobileArtifactSignetAddExpReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)28;
    }

    public override bool IsTcp()
    {
        return true;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), 2054);
        msgHead.Write(exp);
        msgHead.Write(signetType);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref exp);
        msgHead.Read(inByteArray, inLen, ref signetType);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
