/// <summary>
/// Carries a count byte followed by a fixed array of ten player records in a TCP message with
/// command 3123. The array is always sized and serialized at ten entries, so eleNum is data inside
/// the message rather than something that changes its length.
/// </summary>
public class GCCrossBattleEndPlayerInfoNoti : MsgBase
{
    public const ushort wCmd = 3123;
    public const bool isTCP = true;

    public byte eleNum;
    /// <summary>
    /// Fixed at 10 entries; the constructor, GetMsgLen and the serializer all assume this size.
    /// </summary>
    public CrossBattleEndPlayerInfo[] players = new CrossBattleEndPlayerInfo[10];
    public override ushort GetMsgLen()
    {
                // 1 byte for eleNum, then ten records, then 20; the ushort cast wraps if ten
                // records push the sum past 65535.
                return (ushort)(1 + (ushort)(10 * CrossBattleEndPlayerInfo.GetMsgLen()) + 20);
    }

    public GCCrossBattleEndPlayerInfoNoti()
    {
                // Fills every slot so Write and Read get an object for each of the ten entries
                // instead of null.
                for (var __idx3 = 0; __idx3 < 10; ++__idx3)
        {
            players[__idx3] = new CrossBattleEndPlayerInfo();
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
                msgHead.Write(eleNum);
        msgHead.Write(players);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
                msgHead.Read(inByteArray, inLen, ref eleNum);
        msgHead.Read(inByteArray, inLen, ref players);

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

    public MsgHead msgHead = new MsgHead();
}
