/// <summary>
/// World boss join response codes; only success is named, at 0.
/// </summary>
public enum EJoinWorldBossFightResponseCode
{
    E_JWBFRC_SUCCESS = 0,
}
