/// <summary>
/// Buy-buff response codes; only success, 0, is declared.
/// </summary>
public enum EWorldBossBuyBuffResponseCode
{
    E_WBBBRC_SUCCESS = 0,
}
