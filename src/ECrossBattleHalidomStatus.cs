/// <summary>
/// Cross battle halidom states from 0: got, dropped, destroyed, delivered.
/// </summary>
public enum ECrossBattleHalidomStatus
{
    ECBHS_GOT = 0,
    ECBHS_DROP,
    ECBHS_DESTROY,
    ECBHS_DELIVER,
}
