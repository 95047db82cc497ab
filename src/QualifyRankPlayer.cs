/// <summary>
/// A row of the ranked challenge's rank list.
/// </summary>
public class QualifyRankPlayer
{
}
