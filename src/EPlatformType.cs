/// <summary>
/// Platform values numbered 0 to 11. E_PT_NULL is 2, neither 0 nor the last value.
/// </summary>
public enum EPlatformType
{
    E_PT_TX_MQQ = 0,
    E_PT_TX_WX = 1,
    E_PT_NULL = 2,
    E_PT_VIETNAM = 3,
    E_PT_XIAOMI = 4,
    E_PT_TW = 5,
    E_PT_FACEBOOK = 6,
    E_PT_GOOGLEPLAY = 7,
    E_PT_NSTORE_NAVER = 8,
    E_PT_KAKAO = 9,
    E_PT_KOREA_IOS = 10,
    E_PT_XG = 11,
}
