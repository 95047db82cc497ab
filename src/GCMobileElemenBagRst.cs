/// <summary>
/// Command 2047, a TCP message carrying isBegin, isEnd, a byte validEleNum and a fixed array of 60
/// ElementGridStruct slots, each created in the constructor. GetBytes writes the three scalars and
/// then passes the whole array to Write, and FromByteArray reads in the same order. Nothing here
/// trims the array by validEleNum. The length is 3 + 60 times the grid size + 20; for example,
/// 6-byte grids give 383.
/// </summary>
public class GCMobileElemenBagRst : MsgBase
{
	public const ushort wCmd = (ushort)2047;

	public const bool isTCP = true;

    public bool isBegin;
    public bool isEnd;

	public byte validEleNum;

    public MsgHead msgHead = new MsgHead();

	public ElementGridStruct[] elementList = new ElementGridStruct[60];

    public GCMobileElemenBagRst()
    {
        for (int i = 0; i < 60; ++i)
        {
            elementList[i] = new ElementGridStruct();
        }

        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)(3 + (ushort)(60 * ElementGridStruct.GetMsgLen()) + 20);
    }

    public override bool IsTcp()
    {
        return true;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), 2047);
        msgHead.Write(isBegin);
        msgHead.Write(isEnd);
        msgHead.Write(validEleNum);
        msgHead.Write(elementList);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref isBegin);
        msgHead.Read(inByteArray, inLen, ref isEnd);
        msgHead.Read(inByteArray, inLen, ref validEleNum);
        msgHead.Read(inByteArray, inLen, ref elementList);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
