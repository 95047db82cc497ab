/// <summary>
/// Red envelope types: RED 0, GOLDEN 1, NONE 2.
/// </summary>
public enum E_RED_ENVELOPE_TYPE
{
    RED = 0,
    GOLDEN = 1,
    NONE = 2,
}
