/// <summary>
/// Dragon soul kinds: Unkown 0, then implicitly Middle 1 and High 2.
/// </summary>
public enum E_DragonSoulType
{
    Unkown = 0,
    Middle,
    High,
}
