/// <summary>
/// Named bag tabs, as BagUI's tab values.
/// </summary>
public static class TAGTYPE
{
    public const BagUI.E_Tag TAG_NORMALBAG = BagUI.E_Tag.Normal;
}
