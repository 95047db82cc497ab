using System;
using Xunit;

public class TeamMatchTests
{
    // The world map's level dialog has a team-up button: it opens the team match screen on
    // that level with the fights left today from the server's copy states, one more after its add
    // button, which refuses a second (VIP 0 adds one a day); its match button enters the copy.
    // (The copy shows no battle screen yet, so there is no way back to count the fight.)
    [Fact]
    public void TeamUpFromTheWorldMapEntersTheCopy()
    {
        using (PlayerGame g = new PlayerGame("teammatch-test-"))
        {
            g.ToCity("Teamer");
            // The power board: the role's own row shows its place, as the others' rows do.
            g.Run("click UI Root/MenuMainUI/ForceRankBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuForceRank/ForcePanel/ForceWrapContent/0/NameLabel: Teamer"), "the power board");
            Assert.Contains("UI Root/MenuForceRank/ForcePanel/ForceWrapContent/0/RankLabel: 1", g.Show());
            g.Run("click UI Root/MenuForceRank/Close", "wait 30");

            g.Run("click UI Root/MenuMainUI/MapButton");
            g.WaitFor(() => g.Show().Contains("Level_1101/m_LevelName"), "the world map");
            g.Run("click UI Root/MenuBigWorld/m_MapTableEx/1/m_LevelRoot/Level_1101");
            g.WaitFor(() => g.Show().Contains("m_LD_levelName: Goblin Woods"), "the level's dialog");
            g.Run("click UI Root/MenuBigWorld/MorePlayerBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuTeamMatch/m_FihgtCount: 3"), "the team match with 3 fights left");
            Assert.Contains("UI Root/MenuTeamMatch/m_level_name: Goblin Woods", g.Show());
            // The add button: one more fight today (VIP 0 adds 1 a day).
            g.Run("click UI Root/MenuTeamMatch/AddFihgtCountBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuTeamMatch/m_FihgtCount: 4"), "the added fight");
            // A second add is refused: its reply shows nothing, and the fights stay 4.
            bool? added = null;
            GlobalEvent.AddCopyLevelResHandler onAdd = ok => added = ok;
            GlobalEvent.Instance().OnAddCopyLevelRes += onAdd;
            g.Run("click UI Root/MenuTeamMatch/AddFihgtCountBtn");
            g.WaitFor(() => added != null, "the second add's reply");
            GlobalEvent.Instance().OnAddCopyLevelRes -= onAdd;
            Assert.False(added);
            Assert.Contains("UI Root/MenuTeamMatch/m_FihgtCount: 4", g.Show());

            g.Run("click UI Root/MenuTeamMatch/MatchTeamBtn");
            g.WaitFor(() => CityGame.InState(EGameState.Play) && GameInfo.Instance().LevelID == 1101, "the copy", 3000);
        }
    }

    // The team tab opens the invite page; a world invite keeps the team waiting and the server's
    // invitation (world chat) reaches the page's grid; cancelling it greys the invitation's link.
    [Fact]
    public void InviteFromTheTeamTab()
    {
        using (PlayerGame g = new PlayerGame("teaminvite-test-"))
        {
            const string Tm = "UI Root/MenuTeamMatch", Link = Tm + "/m_levelChatGrid/ChatLabel(Clone)/m_msgRoot/chatLink";
            g.ToCity("Inviter");
            g.Run("click UI Root/MenuMainUI/MapButton");
            g.WaitFor(() => g.Show().Contains("Level_1101/m_LevelName"), "the world map");
            g.Run("click UI Root/MenuBigWorld/m_MapTableEx/1/m_LevelRoot/Level_1101");
            g.WaitFor(() => g.Show().Contains("m_LD_levelName: Goblin Woods"), "the level's dialog");
            g.Run("click UI Root/MenuBigWorld/MorePlayerBtn");
            g.WaitFor(() => g.Show().Contains(Tm + "/m_FihgtCount: 3"), "the team match");

            g.Run("click " + Tm + "/m_rightTags/TeamTag", "wait 10");
            Assert.Equal(2000f, PlayerHost.Find(Tm + "/m_radomMatchRoot").transform.localPosition.x);
            g.Run("click " + Tm + "/WorldInviteBtn");
            g.WaitFor(() => g.Show().Contains(Tm + "/m_levelChatGrid/ChatLabel(Clone)/m_msgRoot/Level 1+[FFC766]Goblin Woods[-]: Level 1+[FFC766]Goblin Woods[-]"), "the invitation");
            Assert.Contains(Tm + "/m_lblCancel: Cancel invite", g.Show());
            Assert.NotNull(PlayerHost.Find(Link));
            g.Run("click " + Tm + "/CancelMatchBtn", "wait 10");
            Assert.Null(PlayerHost.Find(Link));
            Assert.True(CityGame.InState(EGameState.City));
        }
    }

    // The copy states (twenty levels) and the level states (fifty a packet) must each fit the
    // client's 512-byte message buffer.
    [Fact]
    public void LevelStatesFitAMessage()
    {
        Assert.True(new GCCopyLevelStatusRes().GetMsgLen() <= 512);
        Assert.True(new GCGetPlayerLevelState().GetMsgLen() <= 512);
    }
}
