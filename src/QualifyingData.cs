/// <summary>
/// The player's ranked challenge (arena) record: the current rank and when the daily rank reward
/// was last taken (seconds since the epoch).
/// </summary>
public class QualifyingData
{
    public uint currentRank;
    public uint lastDailyRewardPickTime;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(QualifyingData));
    }
}
