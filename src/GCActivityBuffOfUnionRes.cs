/// <summary>
/// Command 3074, a TCP message carrying unionContribution (uint) then result (int), for length 28 =
/// 20 + 4 + 4. FromByteArray reads the header and both fields in the same order GetBytes writes
/// them, and returns true whatever result holds. The constructor steps the sequence once, and
/// PrepareForResend refreshes it.
/// </summary>
public class GCActivityBuffOfUnionRes : MsgBase
{
	public const ushort wCmd = (ushort)3074;

	public const bool isTCP = true;

	public uint unionContribution;

	public int result;

    public MsgHead msgHead = new MsgHead();

    public GCActivityBuffOfUnionRes()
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
        msgHead.SetHead(GetMsgLen(), 3074);
        msgHead.Write(unionContribution);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref unionContribution);
        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
