/// <summary>
/// The chat's channels. A channel's value is its tab's index on the chat screen (ChatUI.SetCurTagType):
/// the all-server tab is the first (ChatUI.OnShowActive), the private tab the fourth
/// (ChatUI.GoToPrivateChat); World is the horn's channel, which has no tab.
/// </summary>
public enum E_ChatType
{
    AllServer = 0,
    Union = 1,
    Team = 2,
    Private = 3,
    System = 4,
    World = 5,
}
