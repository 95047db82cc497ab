/// <summary>
/// The invitation a chat message carries (join a copy team, a union, a castle): the addition
/// info block of CliChatInfo, with the team (or union) and the copy's map.
/// </summary>
public class CliChatInfo_JoinCopy : ChatAdditionInfo
{
}
