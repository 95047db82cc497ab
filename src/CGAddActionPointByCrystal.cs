//水晶购买步数
public class CGAddActionPointByCrystal : MsgBase
{
    public const ushort wCmd = 839;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// The payload is only this placeholder flag. It is written and read here, but this class never
    /// inspects its value.
    /// </summary>
    public bool  other;       /*reserved*/

    public CGAddActionPointByCrystal() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 21 = 20-byte head + 1 byte for the bool.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        // The head is set first and the payload is written after it; FromByteArray follows the
        // same order.
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(other);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref other);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
