/// <summary>
/// Kinds of shared information; only a level-number kind exists.
/// </summary>
public enum ShareInfoType
{
    THROUGH_LEVELNUMBER = 0,
}
