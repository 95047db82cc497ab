/// <summary>
/// One page of the achievement list: how many entries are used and the entries.
/// </summary>
public class AchievementListPage
{
    public const int PAGE_SIZE = MsgType.SRV_ACHIEVEMENT_PAGE_ARRAY_SIZE;

    public ushort count;
    public AchievementItem[] items = new AchievementItem[PAGE_SIZE];

    public AchievementListPage()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = new AchievementItem();
        }
    }

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(AchievementListPage));
    }
}
