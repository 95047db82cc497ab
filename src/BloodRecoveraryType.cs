/// <summary>
/// Two members, valued 0 and 1, named as written.
/// </summary>
public enum BloodRecoveraryType
{
    lanseshuijing_68 = 0,
    honglanbaoshi_68 = 1,
}
