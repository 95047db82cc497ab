/// <summary>
/// A union manor as the manor screens show it.
/// </summary>
public class UnionManorUIData
{
}
