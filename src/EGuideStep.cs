/// <summary>
/// Guide steps: Unknow at 0, ShowButton at 1.
/// </summary>
public enum EGuideStep
{
    Unknow = 0,
    ShowButton,
}
