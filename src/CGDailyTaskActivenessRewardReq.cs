/// <summary>
/// Carries one ushort box identifier in a TCP message with command 3133. The length, write order
/// and read order must stay in step: GetBytes writes boxID right after the header, and
/// FromByteArray reads it from the same place.
/// </summary>
public class CGDailyTaskActivenessRewardReq : MsgBase
{
    public const ushort wCmd = 3133;
    public const bool isTCP = true;

    public ushort boxID;
    public override ushort GetMsgLen()
    {
        // The ushort takes 2 bytes, so 2 + 20 = 22; widening boxID means changing this constant
        // too.
        return 22;
    }

    public CGDailyTaskActivenessRewardReq()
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

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
                // Returns true below whatever the reads encountered; this method reports nothing
                // about input length.
                msgHead.Read(inByteArray, inLen, ref boxID);

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

    public MsgHead msgHead = new MsgHead();
}
