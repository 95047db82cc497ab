/// <summary>
/// Rebirth kinds; only the partner kind is named, at 0.
/// </summary>
public enum EMobileRebirthType
{
    E_MOBILE_FULFIL_REBIRTHTYPE_PARTNER = 0,
}
