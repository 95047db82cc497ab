/// <summary>
/// Command 2042, a TCP request with two bytes, titleID then isActive, for length 22 = 20 + 1 + 1.
/// isActive is a byte, not a bool, on both the write side and the read side. GetBytes writes the
/// header and both bytes in that order, and FromByteArray reads them the same way, so swapping the
/// order on one side alone would exchange the two values.
/// </summary>
public class CGMobileRoleActiveTitleReq : MsgBase
{
	public const ushort wCmd = (ushort)2042;

	public const bool isTCP = true;

	public byte titleID;

	public byte isActive;

    public MsgHead msgHead = new MsgHead();

    public CGMobileRoleActiveTitleReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)22;
    }

    public override bool IsTcp()
    {
        return true;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), 2042);
        msgHead.Write(titleID);
        msgHead.Write(isActive);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref titleID);
        msgHead.Read(inByteArray, inLen, ref isActive);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
