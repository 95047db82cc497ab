/// <summary>
/// Results of astrology requests: 0 success, 1 system error, 2 Clean_Fail.
/// </summary>
public enum AstrologyReturnCode
{
    Astrology_TYPE_SUCCESS = 0,
    Astrology_TYPE_SYSTEM_ERROR = 1,
    Astrology_TYPE_Clean_Fail = 2,
}
