/// <summary>
/// The player's ranked challenge (arena) record: the current rank and when the daily rank reward
/// was last taken (seconds since the epoch); the challenges left today and the seconds until the
/// next may start (as the challenge reply carries them), the prayer's buff, its seconds left and
/// the prayers made (as the prayer's reply), and the worships the role has had.
/// </summary>
public class QualifyingData
{
    public uint currentRank;
    public uint lastDailyRewardPickTime;
    public byte leftCount;
    public uint lastChallengeCdTime;
    public uint buffId;
    public uint buffLeftTime;
    public ushort prayCount;
    public uint worshipTimes;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(QualifyingData));
    }
}
