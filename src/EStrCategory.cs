/// <summary>
/// String categories: OperationFeedback is 0 and LevelHint is 1.
/// </summary>
public enum EStrCategory
{
    OperationFeedback = 0,
    LevelHint = 1,
}
