/// <summary>
/// One of the day's free stamina pickups on the daily mission screen: the amount, its place, its
/// text and whether it is already taken.
/// </summary>
public class DailyMissionActionPoint
{
    public uint ap;
    public int index;
    public string des;
    public bool IsGetState;
}
