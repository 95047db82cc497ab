/// <summary>
/// An empty class with no members, so it holds no behavior.
/// </summary>
public class PropertyPlugin
{
}
