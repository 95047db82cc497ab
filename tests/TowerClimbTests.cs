using System;
using Xunit;
using static CityGame;

public class TowerClimbTests
{
    /// <summary>The routine task row named name (a regex), as the open list shows it.</summary>
    /// <summary>The battle screen's attack button, pressed (while it shows) until done.</summary>
    internal static void AttackUntil(PlayerGame g, Func<bool> done, string what, int presses = 80)
    {
        for (int i = 0; i < presses && !done(); i++)
        {
            if (InState(EGameState.Play) && PlayerHost.Find("UI Root/MenuMainBattle/AttackButton") != null)
                g.Run("click UI Root/MenuMainBattle/AttackButton");
            g.Wait(15);
        }
        Assert.True(done(), "no " + what + "\n" + g.Show());
    }

    // The routine task's tower link opens the tower; its start button climbs floor 1: the
    // floor's level loads under the battle screen, the user beats its two waves with a skill and the
    // attack button, draws the clearing's cards and taps on; back in the city the tower shows floor 1
    // climbed, and its reward button takes the floor's coin once. Its add-energy button is refused
    // while the energy is full.
    [Fact]
    public void TowerFloorClimbedByAttacks()
    {
        using (PlayerGame g = new PlayerGame("towerclimb-test-"))
        {
            g.ToCity("Climber");
            g.Run("gm LevelUp(10)", "wait 30", "click UI Root/MenuMainUI/NewDailyTaskBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuRoutineTasks/ProgressLabel"), "the routine tasks");
            g.Run("click " + TaskTests.RoutineRow(g, "Tower Climb") + "/buttons0");
            g.WaitFor(() => g.Show().Contains("MenuTower/m_PVPChallengeTime: 3"), "the tower");
            Assert.Contains("MenuTower/m_DPLabel: 0", g.Show());
            // The add-energy button asks the server, which refuses: no floor held, the energy is full.
            g.Run("click UI Root/MenuTower/AddEnergyBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuHintBox/m_MSGLabel: The tower energy is already full."), "the energy refusal");

            g.Run("wait 30", "click UI Root/MenuTower/StartTowerBtn");
            g.WaitFor(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 2 && PlayerHost.Find("UI Root/MenuMainBattle/AttackButton") != null, "the floor's first wave");
            Assert.Equal(ELevelType.TowerPVE, GameStatePlay.Instance().GetLevelType());
            g.Run("click UI Root/MenuMainBattle/Skill_1Button");
            AttackUntil(g, () => PlayerHost.Find("UI Root/MenuClearingDraw") != null, "clearing");

            g.Run("wait 150", "click UI Root/MenuClearingDraw/m_drawCards0", "wait 10", "click UI Root/MenuClearingDraw/m_drawCards1", "wait 60", "click UI Root/MenuClearingDraw");
            g.WaitFor(() => InState(EGameState.City) && g.Show().Contains("MenuTower/m_DPLabel: 1"), "the tower with floor 1 climbed");
            Assert.Null(PlayerHost.Find("UI Root/MenuMainBattle"));
            Assert.Contains("MenuTower/m_PVEAward_coin: 100", g.Show());
            Assert.Contains("MenuTower/m_PVERewardLabel: Claim now", g.Show());

            long gold = g.Role("Climber").Gold;
            g.Run("click UI Root/MenuTower/PVERewardBtn");
            g.WaitFor(() => g.Role("Climber").Gold == gold + 100, "the floor's coin");
            Assert.Contains("MenuTower/m_PVERewardLabel: Claimed", g.Show());
            g.Run("click UI Root/MenuTower/PVERewardBtn", "wait 30");
            Assert.Equal(gold + 100, g.Role("Climber").Gold);

            // Floor 2 climbed too: the routine row stops at its goal of one climb.
            g.Run("click UI Root/MenuTower/StartTowerBtn");
            g.WaitFor(() => InState(EGameState.Play) && PlayerHost.Find("UI Root/MenuMainBattle/AttackButton") != null, "floor 2");
            AttackUntil(g, () => PlayerHost.Find("UI Root/MenuClearingDraw") != null, "clearing");
            g.Run("wait 150", "click UI Root/MenuClearingDraw/m_drawCards0", "wait 10", "click UI Root/MenuClearingDraw/m_drawCards1", "wait 60", "click UI Root/MenuClearingDraw");
            g.WaitFor(() => InState(EGameState.City) && g.Show().Contains("MenuTower/m_DPLabel: 2"), "the tower with floor 2 climbed");
            TaskTests.OpenRoutineTasks(g);
            Assert.Contains("/labels0: Tower Climb[00FF00](1/1)[-]", g.Show());
        }
    }
}
