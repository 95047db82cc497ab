/// <summary>
/// Result codes; only success, value 0, is defined.
/// </summary>
public enum BlueBuyRedCrystalErrorCode
{
    BlueBuyRedCrystalErrorCode_SUCCESS = 0,
}
