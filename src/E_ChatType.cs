public enum E_ChatType
{
    World = 0,
    Private = 1,
    System = 2,
    Union = 3,
    AllServer = 4,
    Team = 5,
}
