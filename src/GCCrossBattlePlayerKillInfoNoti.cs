/// <summary>
/// Carries a 64-bit role id and a 32-bit kill count in a TCP message with command 3128. GetBytes
/// writes them after the header in that order, and FromByteArray reads them back in the same
/// sequence.
/// </summary>
public class GCCrossBattlePlayerKillInfoNoti : MsgBase
{
    public const ushort wCmd = 3128;
    public const bool isTCP = true;

    public ulong roleUID;
    public uint killNum;
    public override ushort GetMsgLen()
    {
        // 8 for the ulong + 4 for the uint + 20 = 32.
        return 32;
    }

    public GCCrossBattlePlayerKillInfoNoti()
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
                msgHead.Write(roleUID);
        msgHead.Write(killNum);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
                // roleUID is read before killNum, mirroring GetBytes; swapping the two reads would
                // split the bytes across the wrong fields.
                msgHead.Read(inByteArray, inLen, ref roleUID);
        msgHead.Read(inByteArray, inLen, ref killNum);

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

    public MsgHead msgHead = new MsgHead();
}
