/// <summary>
/// An opponent on the ranked challenge screen.
/// </summary>
public class QualifyChallengePlayer
{
}
