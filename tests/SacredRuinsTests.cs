using System;
using Xunit;
using static CityGame;

public class SacredRuinsTests
{
    // The sacred ruins: the main screen's ruins entrance opens the ruins' screen with the
    // time they stay open; its match button queues the user (the match page lists him) and when
    // the match time is up the ruins' level loads under the ruins' policy; the user's attacks beat
    // its guardians, the server ends the ruins won and the statistic screen shows the victory and
    // the user's row; a tap closes it and the battle screen's exit leads back to the city.
    [Fact]
    public void RuinsFromTheMainScreenWonByAttacks()
    {
        SacredRuinsHandlers.MatchSeconds = 2;
        try
        {
            using (PlayerGame g = new PlayerGame("ruins-test-"))
            {
                g.ToCity("Seeker");
                g.Run("click UI Root/MenuMainUI/m_SacerdRuinsEntrance/buttons0");
                g.WaitFor(() => g.Show().Contains("UI Root/MenuSacredRuins/m_openTime: "), "the ruins' open time");
                g.Run("click UI Root/MenuSacredRuins/m_MetchBtn");
                g.WaitFor(() => g.Show().Contains("UI Root/MenuSacredRuins/m_TeamWrapAssist/0/labels0: Seeker"), "the match page");
                Assert.Null(PlayerHost.Find("UI Root/MenuSacredRuins/m_Entrance"));

                g.WaitFor(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 2, "the ruins' guardians", 3000);
                Assert.IsType<GamePolicySacredRuins>(GameStatePlay.Instance().GamePolicy);
                TowerClimbTests.AttackUntil(g, () => PlayerHost.Find("UI Root/MenuSacredRuinsBattleStatistic") != null, "statistic screen");
                Assert.NotNull(PlayerHost.Find("UI Root/MenuSacredRuinsBattleStatistic/m_victoryBg"));
                Assert.Null(PlayerHost.Find("UI Root/MenuSacredRuinsBattleStatistic/m_failureBg"));
                g.WaitFor(() => g.Show().Contains("UI Root/MenuSacredRuinsBattleStatistic/m_StatisticInfoWrapAssist/0/labels0: Seeker"), "the user's statistics");

                g.Run("click UI Root/MenuSacredRuinsBattleStatistic", "wait 10", "click UI Root/MenuMainBattle/ExitBattleButton");
                g.WaitFor(() => InState(EGameState.City) && PlayerHost.Find("UI Root/MenuLoading") == null, "the city", 3000);
            }
        }
        finally
        {
            SacredRuinsHandlers.MatchSeconds = 0;
        }
    }

    // The match page's cancel leaves the queue: the entrance page shows again and the match time
    // passes with the user still in the city.
    [Fact]
    public void CancelledMatchStaysInTheCity()
    {
        SacredRuinsHandlers.MatchSeconds = 2;
        try
        {
            using (PlayerGame g = new PlayerGame("ruins-test-"))
            {
                g.ToCity("Seeker");
                g.Run("click UI Root/MenuMainUI/m_SacerdRuinsEntrance/buttons0", "wait 10", "click UI Root/MenuSacredRuins/m_MetchBtn");
                g.WaitFor(() => PlayerHost.Find("UI Root/MenuSacredRuins/m_Metch") != null, "the match page");
                g.Run("click UI Root/MenuSacredRuins/CancelMetchBtn");
                g.WaitFor(() => PlayerHost.Find("UI Root/MenuSacredRuins/m_Entrance") != null, "the entrance page");
                System.Threading.Thread.Sleep(3000);
                g.Wait(60);
                Assert.True(InState(EGameState.City));
                Assert.Null(PlayerHost.Find("UI Root/MenuLoading"));
            }
        }
        finally
        {
            SacredRuinsHandlers.MatchSeconds = 0;
        }
    }
}
