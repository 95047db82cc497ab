/// <summary>
/// Asset load kinds with fixed values 0 to 5; UNKNOW is 1.
/// </summary>
public enum E_LOADASSET_TYPE
{
    REACTABLES = 0,
    UNKNOW = 1,
    MONSTER = 2,
    AVATAR = 3,
    SCENE = 4,
    DESIGNWORKS = 5,
}
