// The server's set numbers.
public enum CarnivalSetType
{
    CarnivalSetType_1 = 1,
    CarnivalSetType_2 = 2,
}
