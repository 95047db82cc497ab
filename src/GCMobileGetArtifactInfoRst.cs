/// <summary>
/// Command 2046, a TCP message whose payload is one RoleArtifactStruct, artifactInfo, created with
/// the object. The length is RoleArtifactStruct.GetMsgLen() plus the fixed 20, so it tracks that
/// struct's size. GetBytes writes the header and the struct, and FromByteArray reads them back by
/// reference and returns true.
/// </summary>
public class GCMobileGetArtifactInfoRst : MsgBase
{
	public const ushort wCmd = (ushort)2046;

	public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();

    public RoleArtifactStruct artifactInfo = new RoleArtifactStruct();

    public GCMobileGetArtifactInfoRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)(RoleArtifactStruct.GetMsgLen() + 20);
    }

    public override bool IsTcp()
    {
        return true;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), 2046);
        msgHead.Write(artifactInfo);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref artifactInfo);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
