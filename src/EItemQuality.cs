/// <summary>
/// Item qualities; only ordinary is named, at 0.
/// </summary>
public enum EItemQuality
{
    ITEM_ORDINARY = 0,
}
