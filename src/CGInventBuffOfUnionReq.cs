/// <summary>
/// Command 3075, a TCP request with unionID, buffID and roleUID. It is laid out like the 3073
/// request without that request's trailing bool, hence length 34 = 20 + 4 + 2 + 8. GetBytes sets
/// the header from GetMsgLen and the command and writes the three fields. FromByteArray reads the
/// header and the fields in that order and always returns true, so any reordering must be done in
/// both methods.
/// </summary>
public class CGInventBuffOfUnionReq : MsgBase
{
	public const ushort wCmd = (ushort)3075;

	public const bool isTCP = true;

	public uint unionID;
	public ushort buffID;
	public ulong roleUID;

    public MsgHead msgHead = new MsgHead();

    public CGInventBuffOfUnionReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)34;
    }

    public override bool IsTcp()
    {
        return true;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), 3075);
        msgHead.Write(unionID);
        msgHead.Write(buffID);
        msgHead.Write(roleUID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref unionID);
        msgHead.Read(inByteArray, inLen, ref buffID);
        msgHead.Read(inByteArray, inLen, ref roleUID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
