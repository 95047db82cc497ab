/// <summary>
/// Carries a single title id byte in a TCP message with command 3125. The length is a constant 21,
/// and GetBytes and FromByteArray place the byte directly after the header.
/// </summary>
public class GCTitleInvalidNoti : MsgBase
{
    public const ushort wCmd = 3125;
    public const bool isTCP = true;

    public byte titleID;
    public override ushort GetMsgLen()
    {
        // 1 + 20 = 21.
        return 21;
    }

    public GCTitleInvalidNoti()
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
                // titleID is a byte, so only values 0 to 255 fit.
                msgHead.Write(titleID);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
                msgHead.Read(inByteArray, inLen, ref titleID);

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

    public MsgHead msgHead = new MsgHead();
}
