/// <summary>
/// Places of the blood castle match screen.
/// </summary>
public class CastleMatchInfo
{
    /// <summary>
    /// The two sides of a blood castle match.
    /// </summary>
    public enum CastleMatchPosition
    {
        Player1,
        Player2,
    }
}
