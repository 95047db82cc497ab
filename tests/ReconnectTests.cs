using System;
using Xunit;
using static CityGame;

public class ReconnectTests
{
    // In the city the game server goes away under the client (its connections close) and
    // comes back on its port with what it kept; the client sees the link lost, reconnects by itself
    // (Reconnector, MComm: the spinner, the platform account's login, its role again) and carries on.
    [Fact]
    public void ReconnectsOnceTheServerIsBack()
    {
        using (PlayerGame g = new PlayerGame("reconnect-test-"))
        {
            g.ToCity("Recon");
            int port = g.Server.GamePort;
            g.Server.Game.Stop();
            g.WaitFor(() => TSingleton<Reconnector>.Instance().IsInConnect(), "the reconnect");
            Assert.Contains("screen UI Root/MenuUILoading", g.Show());
            g.Server.Game.Start(port);
            g.WaitFor(() => !TSingleton<Reconnector>.Instance().IsInConnect() && MComm.CommIns.IsConnected() && InState(EGameState.City), "the city again", 3000);
            g.Wait(60);
            Assert.Contains("UI Root/MenuMainUI/m_heroNameLabel: Recon", g.Show());

            // It carries on over the new link: the mine screen is filled from the server's reply.
            g.Run("click UI Root/MenuMainUI/ScoopMineBtn");
            g.WaitFor(() => g.Show().Contains("Treasure map 1"), "the mine screen");

            // The server goes away in level 1101's fight and again on its clearing screen: the
            // client rejoins the level (its 5 action points paid once), then, the fight being over,
            // is refused and goes to the city, the clearing screen gone with the level.
            g.Run("click UI Root/MenuScoopMine/quitMine", "wait 30", "click UI Root/MenuMainUI/MapButton", "wait 30", "click UI Root/MenuBigWorld/m_MapTableEx/1/m_LevelRoot/Level_1101", "wait 10", "click UI Root/MenuBigWorld/QuickEnterBtn");
            for (int cut = 0; cut < 2; cut++)
            {
                g.WaitFor(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count > 0, "level 1101", 3000);
                for (int i = 0; i < 10 && cut == 1 && !ComponentSingleton<ClearingDrawUI>.Ins.IsShow; i++)
                    g.Run("wait 60", "gm KillAll", "wait 60");
                g.Server.Game.Stop();
                g.WaitFor(() => TSingleton<Reconnector>.Instance().IsInConnect(), "the reconnect");
                g.Server.Game.Start(port);
                g.WaitFor(() => !TSingleton<Reconnector>.Instance().IsInConnect() && MComm.CommIns.IsConnected(), "the link again", 3000);
            }
            g.WaitFor(() => InState(EGameState.City) && PlayerHost.Find("UI Root/MenuMainUI") != null && PlayerHost.Find("UI Root/MenuLoading") == null, "the city", 3000);
            g.Wait(30);
            Assert.DoesNotContain("MenuClearingDraw", g.Show());
            Assert.Contains("UI Root/MenuMainUI/m_AcitonPointLabel: 95/100", g.Show());
        }
    }
}
