// The local arena's award boxes, numbered from 1.
public enum E_LocalPvp_Award_Type
{
}
