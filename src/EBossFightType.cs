/// <summary>
/// Boss fight kinds: world boss at 0, union boss at 1.
/// </summary>
public enum EBossFightType
{
    E_BFT_WORLDBOSS = 0,
    E_BFT_UNIONBOSS,
}
