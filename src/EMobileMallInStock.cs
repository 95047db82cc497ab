/// <summary>
/// Mall stock results; only Success is named, at 0.
/// </summary>
public enum EMobileMallInStock
{
    Success = 0,
}
