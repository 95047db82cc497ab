using System;
using Xunit;
using static CityGame;

public class WorldBossTests
{
    // The world boss: the main screen's entry shows the server's boss fight on and its
    // time; its button joins the fight, whose level loads under the boss fight policy with the
    // table's boss; the user's attacks beat it, the server ends the fight passed and the clearing
    // screen shows the rank, the damage and the rewards the server noticed (the rank's gold, the
    // boss's experience); its reward button leaves for the city, whose main screen asks for the
    // boss again and shows its entry, and another player standing in the city.
    [Fact]
    public void WorldBossFromTheMainScreenBeatenByAttacks()
    {
        using (PlayerGame g = new PlayerGame("wboss-test-"))
        {
            g.ToCity("Slayer");
            using (OtherPlayer other = new OtherPlayer("wboss-other-"))
            {
                other.ToCity(g, "Watcher");
                g.WaitFor(() => g.Show().Contains("MenuMainUI/m_worldBossVisitor/labels1: 29:"), "the world boss entry with its fight's time");
                g.Run("click UI Root/MenuMainUI/BtnEnterWorldBoss");
                g.WaitFor(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 1, "the boss's level");
                Assert.IsType<GamePolicyGlobalBoss>(GameStatePlay.Instance().GamePolicy);
                Assert.Equal(ELevelType.WorldBoss, GameInfo.Instance().LevelType);
                foreach (Monster m in ActorManager.Instance().Monsters.Values)
                    Assert.Equal("Goblin Chief", m.MonsterCfg.Name);

                TowerClimbTests.AttackUntil(g, () => PlayerHost.Find("UI Root/MenuLevelClearing") != null, "clearing screen");
                string clearing = g.Show();
                Assert.Contains("UI Root/MenuLevelClearing/m_LevelName: Rank 1\n", clearing);
                Assert.Matches("UI Root/MenuLevelClearing/m_MaxHit: [1-9][0-9]*\n", clearing);
                Assert.Contains("UI Root/MenuLevelClearing/m_Coin: 500\n  UI Root/MenuLevelClearing/m_Exp: 100\n", clearing);
                g.Run("wait 60", "click UI Root/MenuLevelClearing/m_GetRewardBtn");
                g.WaitFor(() => InState(EGameState.City) && PlayerHost.Find("UI Root/MenuLoading") == null, "the city", 3000);
                g.WaitFor(() => g.Show().Contains("MenuMainUI/m_worldBossVisitor/labels1: 29:"), "the world boss entry again");
                g.WaitFor(() => g.Show().Contains(": Watcher"), "Watcher in the city again");
            }
        }
    }
}
