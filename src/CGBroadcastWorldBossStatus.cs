//WorldBoss 是否开启boss
public class CGBroadcastWorldBossStatus : MsgBase
{
    /// <summary>
    /// This request uses 838, while GCBroadcastWorldBossStatus uses 837, so the two classes carry
    /// different command numbers.
    /// </summary>
    public const ushort wCmd = 838;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public bool  other;       /*reserved*/

    public CGBroadcastWorldBossStatus() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 21 bytes: 20 of head and 1 for the bool.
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
        // Resend preparation is handed to the head, so a resent copy takes its sequence state from
        // msgHead and not from this class.
        msgHead.PrepareResendSeqID();
    }
}
