/// <summary>
/// Escort results; only Success, 0, is declared.
/// </summary>
public enum EscortResultType
{
    Success = 0,
}
