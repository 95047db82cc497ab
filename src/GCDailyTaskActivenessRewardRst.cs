/// <summary>
/// Carries a ushort box id and a uint error code in a TCP message with command 3134. GetBytes
/// writes boxID then errorCode after the header, and FromByteArray reads them back in that order.
/// </summary>
public class GCDailyTaskActivenessRewardRst : MsgBase
{
    public const ushort wCmd = 3134;
    public const bool isTCP = true;

    public ushort boxID;
    public uint errorCode;
    public override ushort GetMsgLen()
    {
        // 2 for boxID + 4 for errorCode + 20 = 26.
        return 26;
    }

    public GCDailyTaskActivenessRewardRst()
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
                msgHead.Write(boxID);
        // errorCode follows boxID; the reader in FromByteArray relies on this order.
        msgHead.Write(errorCode);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
                // Returns true below regardless of what the reads find.
                msgHead.Read(inByteArray, inLen, ref boxID);
        msgHead.Read(inByteArray, inLen, ref errorCode);

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

    public MsgHead msgHead = new MsgHead();
}
