using System;
using Xunit;
using static CityGame;

public class ArenaTests
{
    // Job 32: the local PvP screen's rank button shows the server's in-group leaders, one card a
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
}
