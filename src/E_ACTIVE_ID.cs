/// <summary>
/// Activity ids; only GRADE_GIFT_ACT, with the value 0, is declared.
/// </summary>
public enum E_ACTIVE_ID
{
    GRADE_GIFT_ACT = 0,
}
