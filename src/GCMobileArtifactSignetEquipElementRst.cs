/// <summary>
/// Command 2053, a TCP message carrying errorCode, two ElementGridStruct values (fromGrid and
/// toGrid), an ArtifactSignetStruct signetInfo and isUnEquip. The wire order comes from GetBytes,
/// not from declaration order: isUnEquip is declared second but is written and read last, after the
/// structs. The length is 4 + two grid sizes + the signet size + 1 + 20; with 6-byte grids and a
/// 30-byte signet that gives 4 + 12 + 30 + 1 + 20 = 67. All three structs are created with the
/// object.
/// </summary>
public class GCMobileArtifactSignetEquipElementRst : MsgBase
{
	public const ushort wCmd = (ushort)2053;

	public const bool isTCP = true;

	public int errorCode;

	public bool isUnEquip;

    public MsgHead msgHead = new MsgHead();

	public ElementGridStruct fromGrid = new ElementGridStruct();
	public ElementGridStruct toGrid = new ElementGridStruct();

	public ArtifactSignetStruct signetInfo = new ArtifactSignetStruct();

    public GCMobileArtifactSignetEquipElementRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)(4 + ElementGridStruct.GetMsgLen() + ElementGridStruct.GetMsgLen() + ArtifactSignetStruct.GetMsgLen() + 1 + 20);
    }

    public override bool IsTcp()
    {
        return true;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), 2053);
        msgHead.Write(errorCode);
        msgHead.Write(fromGrid);
        msgHead.Write(toGrid);
        msgHead.Write(signetInfo);
        msgHead.Write(isUnEquip);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref errorCode);
        msgHead.Read(inByteArray, inLen, ref fromGrid);
        msgHead.Read(inByteArray, inLen, ref toGrid);
        msgHead.Read(inByteArray, inLen, ref signetInfo);
        msgHead.Read(inByteArray, inLen, ref isUnEquip);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
