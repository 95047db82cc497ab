// A union's condition for joining, as the server sends it.
public enum EUnionApplyCond
{
}
