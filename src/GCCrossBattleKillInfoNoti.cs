/// <summary>
/// Holds two names and a one-byte info id in a TCP message with command 3120. Each name occupies a
/// fixed 26-byte slot, so the length stays constant, and the three fields are written and read in
/// the same order.
/// </summary>
public class GCCrossBattleKillInfoNoti : MsgBase
{
    public const ushort wCmd = 3120;
    public const bool isTCP = true;

    public string roleName;
    public string roleName2;
    public byte infoID;
    public override ushort GetMsgLen()
    {
        // 26 + 26 for the two name slots + 1 for infoID + 20 = 73.
        return 73;
    }

    public GCCrossBattleKillInfoNoti()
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
                // The width 26 must match the one used in FromByteArray and the total in
                // GetMsgLen.
                msgHead.Write(26, roleName);
        msgHead.Write(26, roleName2);
        msgHead.Write(infoID);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
                msgHead.Read(inByteArray, inLen, 26, ref roleName);
        msgHead.Read(inByteArray, inLen, 26, ref roleName2);
        msgHead.Read(inByteArray, inLen, ref infoID);

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

    public MsgHead msgHead = new MsgHead();
}
