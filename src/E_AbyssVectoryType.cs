/// <summary>
/// Abyss outcomes: Win is 0, and Fail follows implicitly as 1.
/// </summary>
public enum E_AbyssVectoryType
{
    Win = 0,
    Fail,
}
