/// <summary>
/// Carries exactly two group-change records in a TCP message with command 3124 and no other fields.
/// The constructor creates both records, GetBytes writes the whole array after the header, and
/// FromByteArray reads it back into the existing array reference.
/// </summary>
public class GCCrossBattleGroupInfoNoti : MsgBase
{
    public const ushort wCmd = 3124;
    public const bool isTCP = true;

public CrossBattleGroupChgInfo[] chgInfoList = new CrossBattleGroupChgInfo[2];
    public override ushort GetMsgLen()
    {
                // Two records plus 20; for example, if each record were 10 bytes, the length would
                // be 2 * 10 + 20 = 40.
                return (ushort)((ushort)(2 * CrossBattleGroupChgInfo.GetMsgLen()) + 20);
    }

    public GCCrossBattleGroupInfoNoti()
    {
                // Creates both elements up front so the array passed to Write and Read holds no
                // null entries.
                for (var __idx3 = 0; __idx3 < 2; ++__idx3)
        {
            chgInfoList[__idx3] = new CrossBattleGroupChgInfo();
        }

        msgHead.IncKeyMsgSeq();
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
                msgHead.Write(chgInfoList);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
                msgHead.Read(inByteArray, inLen, ref chgInfoList);

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

    public MsgHead msgHead = new MsgHead();
}
