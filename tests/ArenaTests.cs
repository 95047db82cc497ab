using System;
using Xunit;
using static CityGame;

public class ArenaTests
{
    // The local PvP screen's rank button shows the server's in-group leaders, one card a
    // job (the user's archer and the rival magician among them); the main screen's
    // rank button opens the power board with the server's roles, and its gold tab ranks them by gold.
    [Fact]
    public void RanksFromTheCity()
    {
        // The arena's tip shows in its hours: the server's clock says 15:00.
        ArenaHandlers.ClockOffset = DateTime.Today.AddHours(15) - DateTime.Now;
        try
        {
            using (PlayerGame g = new PlayerGame("arena-test-"))
            {
                LocalPvpTests.TwoRolesToCity(g, "Ranker");
                LocalPvpTests.OpenLocalPvp(g);
                Assert.Contains("MenuLocalPvp/m_lblMyName: Ranker Lv1", g.Show());
                g.Run("click UI Root/MenuLocalPvp/BtnRank");
                g.WaitFor(() => g.Show().Contains("screen UI Root/MenuLocalPvpRank"), "the rank screen");
                g.Wait(30);
                string ranks = g.Show();
                Assert.Contains("labels4: Ranker", ranks);
                Assert.Contains("labels4: Rival", ranks);
                g.Run("click UI Root/MenuLocalPvpRank/ExitUI", "click UI Root/MenuLocalPvp/BtnReturn", "wait 30");
                Assert.Null(PlayerHost.Find("UI Root/MenuLocalPvp"));

                g.Run("gm @makeitem 65535 500 0", "wait 10", "click UI Root/MenuMainUI/ForceRankBtn");
                g.WaitFor(() => g.Show().Contains("NameLabel: Rival"), "the power board");
                Assert.Contains("NameLabel: Ranker", g.Show());
                // The gold tab: the user's 1500 above the rival's 1000, and the power board's rows hidden.
                g.Run("wait 10", "click UI Root/MenuForceRank/toggles6");
                g.WaitFor(() => g.Show().Contains("GoldWrapContent/1/NameLabel: Rival"), "the gold board");
                Assert.Contains("GoldWrapContent/0/NameLabel: Ranker", g.Show());
                Assert.DoesNotContain("ForceWrapContent/", g.Show());
                g.Run("click UI Root/MenuForceRank/Close", "wait 10");
                Assert.Null(PlayerHost.Find("UI Root/MenuForceRank"));
            }
        }
        finally
        {
            ArenaHandlers.ClockOffset = TimeSpan.Zero;
        }
    }

    // A board of more roles than a reply page holds (five rows). The user's account makes
    // its five roles and plays the last, Elm; another device's Cedar, the world's sixth role, comes on
    // the board's second page: the power board shows it below the user's four others.
    [Fact]
    public void BoardsSecondPage()
    {
        using (PlayerGame g = new PlayerGame("arena-pages-test-"))
        {
            g.WaitFor(() => InState(EGameState.Login) && PlayerHost.Find("UI Root/MenuLogin/inputUI_currServer") != null, "the login screen");
            g.Run("click UI Root/MenuLogin/EnterGame");
            g.WaitFor(() => InState(EGameState.SelectRole) && PlayerHost.Find("UI Root/MenuRole/m_NameInput") != null, "the role screen");
            string[] names = { "Ash", "Birk", "Cole", "Dune", "Elm" };
            for (int i = 0; i < names.Length; i++)
            {
                if (i > 0)
                {
                    g.Run("wait 10", "click UI Root/MenuRole/CreateRoleUIButton");
                }
                g.Run("type UI Root/MenuRole/m_NameInput " + names[i], "click UI Root/MenuRole/CreateRoleButton");
                g.WaitFor(() => MyPlayerInfo.Instance().BasicRoleList.Count == i + 1, names[i]);
            }
            g.Run("wait 10", "click UI Root/MenuRole/GameStartButton");
            g.WaitFor(() => InState(EGameState.City) && PlayerHost.Find("UI Root/MenuMainUI") != null && PlayerHost.Find("UI Root/MenuLoading") == null, "the city");
            using (OtherPlayer other = new OtherPlayer("arena-pages-other-"))
            {
                other.ToCity(g, "Cedar");
                g.Run("click UI Root/MenuMainUI/ForceRankBtn");
                g.WaitFor(() => g.Show().Contains("ForceWrapContent/5/NameLabel: Cedar"), "the power board's second page");
                Assert.Contains("ForceWrapContent/5/RankLabel: 6", g.Show());
                Assert.Contains("ForceWrapContent/0/NameLabel: Elm", g.Show());
                Assert.Contains("ForceWrapContent/4/NameLabel: Dune", g.Show());
            }
        }
    }

    // Two accounts on one server: Cedar founds "Pines"; Erin, in no union, opens the power board's union tab,
    // taps the Pines row (1/50) twice (its option menu) and the menu's join: the join's notice, and the board opened
    // again shows Pines with two members.
    [Fact]
    public void JoinsFromTheUnionBoard()
    {
        string account = TwSdkActivity.Account;
        try
        {
            using (PlayerGame g = new PlayerGame("arena-test-"))
            {
                TwSdkActivity.Account = "board-a";
                g.ToCity("Cedar");
                g.Run("click UI Root/MenuMainUI/UnionBtn", "wait 30", "type UI Root/MenuUnion/m_MainPage/m_JoinPage/m_createNameInput Pines",
                    "click UI Root/MenuUnion/m_MainPage/m_JoinPage/CreateUnionBtn");
                g.WaitFor(() => g.Show().Contains("m_InfoPage/m_nameLabel: Pines"), "the new union");
                g.Run("click UI Root/MenuUnion/m_MainPage/CloseBtn", "wait 5");

                FriendTests.OtherDevice(g, "board-b");
                g.ToCity("Erin");
                g.Run("click UI Root/MenuMainUI/ForceRankBtn", "wait 30", "click UI Root/MenuForceRank/toggles2");
                g.WaitFor(() => g.Show().Contains("UnionWrapContent/0/NameLabel: Pines"), "the union board");
                Assert.Contains("UnionWrapContent/0/LvLabel: 1/50", g.Show());
                g.Run("click UI Root/MenuForceRank/UnionPanel/UnionWrapContent/0", "wait 10", "click UI Root/MenuForceRank/UnionPanel/UnionWrapContent/0", "wait 10",
                    "click UI Root/MenuForceRank/ChatOption(Clone)/m_joinUnionBtn");
                g.WaitFor(() => g.Show().Contains("screen UI Root/MenuMSGBox"), "the join's notice");
                g.Run("click UI Root/MenuMSGBox/m_OkBtn", "click UI Root/MenuForceRank/Close", "wait 10", "click UI Root/MenuMainUI/ForceRankBtn", "wait 30", "click UI Root/MenuForceRank/toggles2");
                g.WaitFor(() => g.Show().Contains("UnionWrapContent/0/LvLabel: 2/50"), "the union board again");
                Assert.Contains("UnionWrapContent/0/NameLabel: Pines", g.Show());
                g.Run("click UI Root/MenuForceRank/Close", "wait 10");
            }
        }
        finally
        {
            TwSdkActivity.Account = account;
        }
    }
}
