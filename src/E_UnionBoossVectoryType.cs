/// <summary>
/// Union boss outcomes: Win is 0 and Fail is 1.
/// </summary>
public enum E_UnionBoossVectoryType
{
    Win = 0,
    Fail = 1,
}
