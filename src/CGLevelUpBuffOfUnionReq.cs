/// <summary>
/// Command 3077 carries the same three fields and 34-byte length as the 3075 request: the header,
/// then unionID (4), buffID (2) and roleUID (8) after the fixed 20. The constructor advances the
/// sequence once, and GetBytes returns msgHead.innerBuf after writing. FromByteArray mirrors the
/// write order, and PrepareForResend only touches the sequence ID.
/// </summary>
public class CGLevelUpBuffOfUnionReq : MsgBase
{
	public const ushort wCmd = (ushort)3077;

	public const bool isTCP = true;

	public uint unionID;
	public ushort buffID;
	public ulong roleUID;

    public MsgHead msgHead = new MsgHead();

    public CGLevelUpBuffOfUnionReq()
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
        msgHead.SetHead(GetMsgLen(), 3077);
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
