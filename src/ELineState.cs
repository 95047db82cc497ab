/// <summary>
/// Line states; only Empty is named, at 0.
/// </summary>
public enum ELineState
{
    Empty = 0,
}
