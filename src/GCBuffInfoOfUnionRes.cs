/// <summary>
/// Command 3071, a TCP message holding 50 UsedBuffOfUnion slots. All slots are filled with new
/// instances in the constructor before the sequence step, so the array starts with no null entries.
/// GetMsgLen is 50 times UsedBuffOfUnion.GetMsgLen() plus 20; for example, 12-byte entries give
/// 620. GetBytes passes the whole array to Write, and FromByteArray reads into it by reference.
/// </summary>
public class GCBuffInfoOfUnionRes : MsgBase
{
	public const ushort wCmd = (ushort)3071;

	public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();

	public UsedBuffOfUnion[] buffInfoList = new UsedBuffOfUnion[50];

    public GCBuffInfoOfUnionRes()
    {
        for (int i = 0; i < 50; ++i)
        {
            buffInfoList[i] = new UsedBuffOfUnion();
        }

        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)(50 * UsedBuffOfUnion.GetMsgLen() + 20);
    }

    public override bool IsTcp()
    {
        return true;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), 3071);
        msgHead.Write(buffInfoList);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref buffInfoList);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
