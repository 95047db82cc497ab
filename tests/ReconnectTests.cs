using System;
using Xunit;
using static CityGame;

public class ReconnectTests
{
    // Job 36: in the city the game server goes away under the client (its connections close) and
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
        }
    }
}
