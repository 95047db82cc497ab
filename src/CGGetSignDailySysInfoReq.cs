/// <summary>
/// Request with a one-byte reserved payload under command 844. GetBytes writes a 21-byte message
/// (20 of head plus 1 bool), and FromByteArray parses the head and then the bool in that same
/// order.
/// </summary>
public class CGGetSignDailySysInfoReq : MsgBase
{
    public const ushort wCmd = 844;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public bool  other;         /*reserved*/

    public CGGetSignDailySysInfoReq() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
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
        // Resend preparation is left wholly to msgHead; this class keeps no sequence state of its
        // own.
        msgHead.PrepareResendSeqID();
    }
}
