using System;
using Xunit;
using static CityGame;

public class TimedModeTests
{
    // (Not "TimedBattleTests": run.sh's filter for BattleTests would take this class too.)
    // The kingdom (dungeon) boss: a user founds a union (the world's first, which holds
    // the lair) and donates; the main screen's golden castle button, its dungeon tab with the
    // server's boss, cost (the table's Cost, 60) and the union's money (100); the boss's fight button
    // enters the lair (the union pays the cost: the gold stays what the donation left), the user's
    // attacks beat the boss, the server ends the fight won (the clearing shows the boss's 500
    // experience) and the clearing screen's reward button leaves for the city, where the union page
    // shows the money left.
    [Fact]
    public void DungeonBossFoughtFromTheGoldenCastle()
    {
        using (PlayerGame g = new PlayerGame("timed-test-"))
        {
            g.ToCity("Lord");
            g.Run("click UI Root/MenuMainUI/UnionBtn", "wait 30", "type UI Root/MenuUnion/m_MainPage/m_JoinPage/m_createNameInput Lords",
                "click UI Root/MenuUnion/m_MainPage/m_JoinPage/CreateUnionBtn", "wait 30",
                "click UI Root/MenuUnion/m_MainPage/m_InfoPage/DonateBtn", "wait 30", "click UI Root/MenuUnion/m_SecondPage/m_DonatePage/m_donateEX/m_itemPrototype[0]/buttons0", "wait 30",
                "click UI Root/MenuUnion/m_SecondPage/SecondBackBtn", "click UI Root/MenuUnion/m_MainPage/CloseBtn", "wait 10");
            g.Run("click UI Root/MenuMainUI/GoldenCastleBtn", "wait 30", "click UI Root/MenuGoldenCastle/dungeonBtn");
            string row = "UI Root/MenuGoldenCastle/m_jungeonPanel/DungeonPrefab(Clone)/m_bossEx/0/";
            g.WaitFor(() => g.Show().Contains(row + "m_fighting_name: Goblin Overlord"), "the dungeon tab");
            Assert.Contains(row + "m_fighting_label_gold: 60\n", g.Show());
            Assert.Contains("DungeonPrefab(Clone)/m_aseet_label_gold: 100\n", g.Show());

            g.Run("click " + row + "m_fighting_btn");
            g.WaitFor(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 1, "the lair");
            Assert.IsType<GamePolicyGlobalBoss>(GameStatePlay.Instance().GamePolicy);
            TowerClimbTests.AttackUntil(g, () => PlayerHost.Find("UI Root/MenuLevelClearing") != null, "clearing screen");
            Assert.Contains("UI Root/MenuLevelClearing/m_Exp: 500\n", g.Show());
            g.Run("wait 60", "click UI Root/MenuLevelClearing/m_GetRewardBtn");
            g.WaitFor(() => InState(EGameState.City) && PlayerHost.Find("UI Root/MenuLoading") == null, "the city", 3000);
            g.WaitFor(() => g.Show().Contains("UI Root/MenuMainUI/m_cionLabel: "), "the main screen");
            Assert.Contains("UI Root/MenuMainUI/m_cionLabel: 500\n", g.Show());
            g.Run("click UI Root/MenuMainUI/UnionBtn", "wait 30");
            Assert.Contains("UI Root/MenuUnion/m_MainPage/m_InfoPage/m_moneyLabel: 40\n", g.Show());
        }
    }
}
