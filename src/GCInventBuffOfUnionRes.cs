/// <summary>
/// Command 3076, a TCP message carrying unionMoney (uint) then result (int), for length 28 = 20 + 4
/// + 4. GetBytes stamps the header and writes both fields into msgHead.innerBuf. FromByteArray
/// reads them in the same order and returns true. The sequence is stepped at construction and
/// refreshed on resend.
/// </summary>
public class GCInventBuffOfUnionRes : MsgBase
{
	public const ushort wCmd = (ushort)3076;

	public const bool isTCP = true;

	public uint unionMoney;

	public int result;

    public MsgHead msgHead = new MsgHead();

    public GCInventBuffOfUnionRes()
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
        msgHead.SetHead(GetMsgLen(), 3076);
        msgHead.Write(unionMoney);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref unionMoney);
        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
