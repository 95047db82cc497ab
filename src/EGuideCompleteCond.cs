/// <summary>
/// Guide completion conditions from 0: Unknow, Null, any tap.
/// </summary>
public enum EGuideCompleteCond
{
    Unknow = 0,
    Null,
    AnyTap,
}
