/// <summary>
/// Sends a single-byte TCP message, command 3118; the byte field is the entire payload. The
/// lifecycle is the same as the sibling messages: construct (IncKeyMsgSeq), set fields, call
/// GetBytes, and call PrepareForResend before sending the same object again.
/// </summary>
public class CGMobile5StarReq : MsgBase
{
    public const ushort wCmd = 3118;
    public const bool isTCP = true;

    public byte unuse;
    public override ushort GetMsgLen()
    {
        // 1 + 20 = 21.
        return 21;
    }

    public CGMobile5StarReq()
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

        // The returned array is the msgHead field itself, so a later GetBytes on this instance
        // writes into the array already handed out.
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

    public MsgHead msgHead = new MsgHead();
}
