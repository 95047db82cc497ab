/// <summary>
/// Client space slots: guide achieved at 0, branch guide achieved at 1.
/// </summary>
public enum EClientSpacePos
{
    GuideAchieved = 0,
    BranchGuideAchieved = 1,
}
