/// <summary>
/// One entry of the play guide.
/// </summary>
public class PlayGuideConfig
{
    public int ID;
}
