/// <summary>
/// Result codes for adding pvp challenges; only success is named, at 0.
/// </summary>
public enum EAddPvpChallengeNumReturnCode
{
    AddPvpChallenge_SUCCESS = 0,
}
