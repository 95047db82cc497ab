/// <summary>
/// Serializes and parses a TCP message with command 3121 whose whole payload is the single byte
/// field. GetBytes fills the buffer owned by msgHead and returns that same array, and FromByteArray
/// reads the byte back in the same position.
/// </summary>
public class CGCrossBattleStatusReq : MsgBase
{
    public const ushort wCmd = 3121;
    public const bool isTCP = true;

    public byte nouse;
    public override ushort GetMsgLen()
    {
        // One payload byte plus the fixed 20 that the computed lengths in other messages add: 1 +
        // 20 = 21.
        return 21;
    }

    public CGCrossBattleStatusReq()
    {
        // Runs once per instance, so even a message built only to be filled by FromByteArray
        // triggers IncKeyMsgSeq.
        msgHead.IncKeyMsgSeq();
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
                msgHead.Write(nouse);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
                msgHead.Read(inByteArray, inLen, ref nouse);

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

    public MsgHead msgHead = new MsgHead();
}
