/// <summary>
/// Same layout as CGPIPGoogleOrderInfo but with command 3127: a single string stored in a fixed
/// 256-byte slot, written by GetBytes and read back by FromByteArray with the same width, giving a
/// constant length of 276.
/// </summary>
public class CGPIPGoogleSignature : MsgBase
{
    public const ushort wCmd = 3127;
    public const bool isTCP = true;

    public string signature;
    public override ushort GetMsgLen()
    {
        // 256 + 20 = 276, independent of how long signature is.
        return 276;
    }

    public CGPIPGoogleSignature()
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
                // The slot width 256 is also baked into GetMsgLen; change both together.
                msgHead.Write(256, signature);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
                msgHead.Read(inByteArray, inLen, 256, ref signature);

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

    public MsgHead msgHead = new MsgHead();
}
