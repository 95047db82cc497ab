/// <summary>
/// Builds and reads a TCP request with command 3131 carrying one byte and nothing else.
/// Construction calls IncKeyMsgSeq once, GetBytes writes the header then the byte, and
/// PrepareForResend must be called before the same instance is sent again.
/// </summary>
public class CGDailyTaskActivenessInfoReq : MsgBase
{
    public const ushort wCmd = 3131;
    public const bool isTCP = true;

    public byte unuse;
    public override ushort GetMsgLen()
    {
        // 1-byte payload + 20 = 21, the same total as the other single-byte messages.
        return 21;
    }

    public CGDailyTaskActivenessInfoReq()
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
                msgHead.Write(unuse);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
                // Must read in the write order used by GetBytes; with one field there is only the
                // header-then-byte order to keep.
                msgHead.Read(inByteArray, inLen, ref unuse);

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

    public MsgHead msgHead = new MsgHead();
}
