/// <summary>
/// Command 3072, a TCP message holding a fixed array of 50 BuffInfoOfUnionInPlayer entries. Each
/// entry is created in the constructor, so none starts out null when written or read into. The
/// length is 50 times the entry's GetMsgLen plus the fixed 20; for example, a 10-byte entry gives
/// 520. The array size, the loop bound and the length formula must all stay at the same 50.
/// </summary>
public class GCBuffInfoOfUnionInPlayerRes : MsgBase
{
	public const ushort wCmd = (ushort)3072;

	public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();

	public BuffInfoOfUnionInPlayer[] buffListInfo = new BuffInfoOfUnionInPlayer[50];

    public GCBuffInfoOfUnionInPlayerRes()
    {
        for (int i = 0; i < 50; ++i)
        {
            buffListInfo[i] = new BuffInfoOfUnionInPlayer();
        }

        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)(50 * BuffInfoOfUnionInPlayer.GetMsgLen() + 20);
    }

    public override bool IsTcp()
    {
        return true;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), 3072);
        msgHead.Write(buffListInfo);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref buffListInfo);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
