/// <summary>
/// Popup promotion signs; only ACTIVITY, 0, is declared.
/// </summary>
public enum E_POPUP_PROMOTION_SIGN
{
    ACTIVITY = 0,
}
