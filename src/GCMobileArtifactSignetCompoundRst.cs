/// <summary>
/// Command 2057, a TCP message carrying errorCode (int) then isSuccess (bool), for length 25 = 20 +
/// 4 + 1. GetBytes writes the header and both fields, and FromByteArray reads them in that order
/// and returns true. The code carries errorCode and isSuccess side by side without relating one to
/// the other.
/// </summary>
public class GCMobileArtifactSignetCompoundRst : MsgBase
{
	public const ushort wCmd = (ushort)2057;

	public const bool isTCP = true;

	public int errorCode;

	public bool isSuccess;

    public MsgHead msgHead = new MsgHead();

    public GCMobileArtifactSignetCompoundRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)25;
    }

    public override bool IsTcp()
    {
        return true;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), 2057);
        msgHead.Write(errorCode);
        msgHead.Write(isSuccess);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref errorCode);
        msgHead.Read(inByteArray, inLen, ref isSuccess);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
