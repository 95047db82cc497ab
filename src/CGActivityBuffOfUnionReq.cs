/// <summary>
/// Serializes command 3073, a TCP request with unionID, buffID, roleUID and isAllMember. The
/// constructor steps the message sequence once through msgHead. GetBytes sets the header from
/// GetMsgLen and the command, writes the four fields and returns msgHead.innerBuf. FromByteArray
/// reads them back in the same order, so field order and length must change together. The length 35
/// equals the fixed 20 plus 4, 2, 8 and 1 bytes for the fields.
/// </summary>
public class CGActivityBuffOfUnionReq : MsgBase
{
	public const ushort wCmd = (ushort)3073;

	public const bool isTCP = true;

	public uint unionID;
	public ushort buffID;
	public ulong roleUID;
	public bool isAllMember;

    public MsgHead msgHead = new MsgHead();

    public CGActivityBuffOfUnionReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)35;
    }

    public override bool IsTcp()
    {
        return true;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), 3073);
        msgHead.Write(unionID);
        msgHead.Write(buffID);
        msgHead.Write(roleUID);
        msgHead.Write(isAllMember);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref unionID);
        msgHead.Read(inByteArray, inLen, ref buffID);
        msgHead.Read(inByteArray, inLen, ref roleUID);
        msgHead.Read(inByteArray, inLen, ref isAllMember);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
