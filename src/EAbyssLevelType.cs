/// <summary>
/// Kind of an abyss level, the Type column of the abyss map table.
/// </summary>
public enum EAbyssLevelType
{
    Normal = 0,
    Boss = 1,
}
