/// <summary>
/// One page of the achievement progress values: how many are used, and each condition with its
/// value.
/// </summary>
public class AchievementParamListPage
{
    public const int PAGE_SIZE = MsgType.SRV_ACHIEVEMENT_PAGE_ARRAY_SIZE;

    public ushort count;
    public int[] conditions = new int[PAGE_SIZE];
    public int[] values = new int[PAGE_SIZE];

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(AchievementParamListPage));
    }
}
