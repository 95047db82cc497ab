/// <summary>
/// Command 2055, a TCP message with an int errorCode followed by an ArtifactSignetStruct,
/// curSingetInfo, which is created with the object so Write has an instance to serialize. Its
/// length is computed rather than fixed: 4 plus ArtifactSignetStruct.GetMsgLen() plus 20. For
/// example, a 30-byte signet struct gives 54, so any size change in that struct changes this
/// message's length.
/// </summary>
public class GCMobileArtifactSignetAddExpRst : MsgBase
{
	public const ushort wCmd = (ushort)2055;

	public const bool isTCP = true;

	public int errorCode;

    public MsgHead msgHead = new MsgHead();

	public ArtifactSignetStruct curSingetInfo = new ArtifactSignetStruct();

    public GCMobileArtifactSignetAddExpRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)(4 + ArtifactSignetStruct.GetMsgLen() + 20);
    }

    public override bool IsTcp()
    {
        return true;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), 2055);
        msgHead.Write(errorCode);
        msgHead.Write(curSingetInfo);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref errorCode);
        msgHead.Read(inByteArray, inLen, ref curSingetInfo);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
