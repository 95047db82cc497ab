/// <summary>
/// Login gift statuses: ELOGIN_REV_GIFT_STATUS_ALL at 0, CAN at 1.
/// </summary>
public enum ELoginRevGiftStatus
{
    ELOGIN_REV_GIFT_STATUS_ALL = 0,
    ELOGIN_REV_GIFT_STATUS_CAN = 1,
}
