/// <summary>
/// Command 3090, a TCP request whose payload is a single bool, unuse, so its length is 21: the
/// fixed 20 plus one byte. GetBytes and FromByteArray handle the header and then that bool in
/// matching order. The constructor steps the sequence once, and resends refresh the sequence ID.
/// </summary>
public class CGMobileElemenBagReq : MsgBase
{
	public const ushort wCmd = (ushort)3090;

	public const bool isTCP = true;

	public bool unuse;

    public MsgHead msgHead = new MsgHead();

    public CGMobileElemenBagReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)21;
    }

    public override bool IsTcp()
    {
        return true;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), 3090);
        msgHead.Write(unuse);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref unuse);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
