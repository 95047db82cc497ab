/// <summary>
/// Union buff error codes; only success is named, at 0.
/// </summary>
public enum EBuffOfUnionErrorCode
{
    EBuffOfUnionErrorCode_SUCCESS = 0,
}
