/// <summary>
/// Command 2052, a TCP request with elementPos, elementID, signetType and isUnEquip. GetBytes sets
/// the header from GetMsgLen and the command and writes the fields in declaration order, and
/// FromByteArray reads them in the same order. The length of 29 follows as 20 + 2 + 2 + 4 + 1, so
/// adding, removing or retyping a field means updating both methods and that constant.
/// PrepareForResend only refreshes the sequence ID.
/// </summary>
public class CGMobileArtifactSignetEquipElementReq : MsgBase
{
	public const ushort wCmd = (ushort)2052;

	public const bool isTCP = true;

	public ushort elementPos;
    public ushort elementID;

	public int signetType;

	public bool isUnEquip;

    public MsgHead msgHead = new MsgHead();

    public CGMobileArtifactSignetEquipElementReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)29;
    }

    public override bool IsTcp()
    {
        return true;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), 2052);
        msgHead.Write(elementPos);
        msgHead.Write(elementID);
        msgHead.Write(signetType);
        msgHead.Write(isUnEquip);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref elementPos);
        msgHead.Read(inByteArray, inLen, ref elementID);
        msgHead.Read(inByteArray, inLen, ref signetType);
        msgHead.Read(inByteArray, inLen, ref isUnEquip);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
