/// <summary>
/// Store subtypes: All is 0 and Gem is 1.
/// </summary>
public enum E_StoreSubType
{
    All = 0,
    Gem = 1,
}
