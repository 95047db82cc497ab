/// <summary>
/// One fighting power goal of the daily missions.
/// </summary>
public class ReachFightNumConfig
{
    public int ID;
}
