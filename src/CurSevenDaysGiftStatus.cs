/// <summary>
/// Seven-day gift states: already received, can receive, cannot receive.
/// </summary>
public enum CurSevenDaysGiftStatus
{
    Already_Rev_SevenDaysGift = 0,
    Can_Rev_SevenDaysGift = 1,
    No_Rev_SevenDaysGift = 2,
}
