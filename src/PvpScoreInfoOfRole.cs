/// <summary>
/// A role's arena season record: score, wins, losses and fighting power.
/// </summary>
public class PvpScoreInfoOfRole
{
    public ushort curScore;
    public ushort winNum;
    public ushort lostNum;
    public uint fightNum;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(PvpScoreInfoOfRole));
    }
}
