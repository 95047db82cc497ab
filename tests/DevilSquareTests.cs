using System;
using System.Linq;
using Xunit;
using static CityGame;

public class DevilSquareTests
{
    // The devil square: at level 30 the routine task "Devil Square" links to the entrance
    // screen with the server's tries left; its start button spends a try and enters the square;
    // the user's attacks beat its first wave (the level summons the next: one Goblin Chief) and
    // the chief: the level reports the square cleared, the server's reward shows the clearing
    // screen with the two waves beaten and the prize; its button and the battle screen's exit lead
    // back to the city, where the gold store holds the prize.
    [Fact]
    public void SquareFoughtFromItsRoutineLink()
    {
        DevilSquareHandlers.FightSeconds = 10;
        try
        {
            using (PlayerGame g = new PlayerGame("square-test-"))
            {
                g.ToCity("Devil");
                g.Run("gm LevelUp(30)", "wait 30", "click UI Root/MenuMainUI/NewDailyTaskBtn");
                g.WaitFor(() => g.Show().Contains("UI Root/MenuRoutineTasks/ProgressLabel"), "the routine tasks");
                g.Run("click " + TaskTests.RoutineRow(g, "Devil Square") + "/buttons0");
                g.WaitFor(() => g.Show().Contains("MenuDevilSquareEntrance/labels0: 3/3"), "the entrance screen");

                g.Run("click UI Root/MenuDevilSquareEntrance/buttons0");
                g.WaitFor(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 8, "the square's first wave");
                Assert.IsType<GamePolicyDevilSquare>(GameStatePlay.Instance().GamePolicy);
                TowerClimbTests.AttackUntil(g, () => ActorManager.Instance().Monsters.Values.Any(x => x.MonsterCfg.ID == 3), "the Goblin Chief");
                g.Wait(10);
                Assert.Equal(1, ActorManager.Instance().Monsters.Values.Count(x => x.MonsterCfg.ID == 3));
                TowerClimbTests.AttackUntil(g, () => g.Show().Contains("MenuLevelClearing/m_Kills: "), "clearing screen", 600);
                Assert.Contains("MenuLevelClearing/m_Kills: 2\n", g.Show());
                g.Run("click UI Root/MenuLevelClearing/m_GetRewardBtn", "wait 10", "click UI Root/MenuMainBattle/ExitBattleButton");
                g.WaitFor(() => InState(EGameState.City) && PlayerHost.Find("UI Root/MenuLoading") == null, "the city");
                BattleTests.MainScreenReads(g, "EXP ", "1200");
            }
        }
        finally
        {
            DevilSquareHandlers.FightSeconds = 0;
        }
    }
}
