/// <summary>
/// Carries a signed status value and an unsigned seconds count in a TCP message with command 3122.
/// The two 4-byte fields follow the header in a fixed order shared by GetBytes and FromByteArray,
/// and GetMsgLen returns a constant that accounts for both.
/// </summary>
public class GCCrossBattleStatusRst : MsgBase
{
    public const ushort wCmd = 3122;
    public const bool isTCP = true;

    /// <summary>
    /// Signed int, unlike the unsigned seconds, so negative status values pass through unchanged.
    /// </summary>
    public int statusType;
    public uint seconds;
    public override ushort GetMsgLen()
    {
        // 4 for statusType + 4 for seconds + 20 = 28.
        return 28;
    }

    public GCCrossBattleStatusRst()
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
                msgHead.Write(statusType);
        msgHead.Write(seconds);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
                msgHead.Read(inByteArray, inLen, ref statusType);
        msgHead.Read(inByteArray, inLen, ref seconds);

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

    public MsgHead msgHead = new MsgHead();
}
