/// <summary>
/// Carries one string in a fixed 256-byte slot in a TCP message with command 3126. Because the slot
/// width is fixed, the message length does not depend on the string, and both Write and Read are
/// given the same width of 256.
/// </summary>
public class CGPIPGoogleOrderInfo : MsgBase
{
    public const ushort wCmd = 3126;
    public const bool isTCP = true;

    public string orderInfo;
    public override ushort GetMsgLen()
    {
        // 256-byte string slot + 20 = 276.
        return 276;
    }

    public CGPIPGoogleOrderInfo()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
                msgHead.Write(256, orderInfo);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
                // The width here must equal the one passed to Write, or the field would be read
                // from a slot of a different size.
                msgHead.Read(inByteArray, inLen, 256, ref orderInfo);

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

    public MsgHead msgHead = new MsgHead();
}
