/// <summary>
/// Gift quest type values; only the maximum is named, at 14.
/// </summary>
public enum EGIftQuestType
{
    EGIFTQUEST_TYPE_MAX = 14,
}
