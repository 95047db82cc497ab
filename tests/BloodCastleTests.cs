using System.Text.RegularExpressions;
using System.Threading;
using Xunit;
using static CityGame;

public class BloodCastleTests
{
    // The blood castle: at level 20 the routine task "Blood Castle" links to the castle
    // screen with the server's tries of the day; its solo challenge spends one and, after the
    // count-down, enters the castle's level; the user's attacks beat its goblins and then their
    // chief, and the castle ends cleared: the reward screen shows the score (four kills) and two
    // flips. The two boxes the user flips reveal the chests whose gold the role got; the third then
    // opens too, with the exit button, which leads back to the city's castle screen with a try
    // fewer; its sweep spends one more and lists its rewards, and its exit leads to the main
    // screen, whose experience shows the castle's. The castle has counted its routine row, whose
    // claim brings the activeness to the first box, and the box gives the table's rewards.
    [Fact]
    public void CastleFoughtFromItsRoutineLink()
    {
        using (PlayerGame g = new PlayerGame("castle-test-"))
        {
            g.ToCity("Castler");
            g.Run("gm @makeitem 65530 247000 0", "wait 30");
            TaskTests.OpenRoutineTasks(g);
            g.Run("click " + TaskTests.RoutineRow(g, "Blood Castle") + "/buttons0");
            g.WaitFor(() => g.Show().Contains("MenuBloodCastle/m_CurrentCount: 3"), "the castle screen");

            g.Run("click UI Root/MenuBloodCastle/m_OneChallengeBtn");
            // The entry's count-down runs in real seconds.
            g.WaitFor(() => { Thread.Sleep(10); return InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 3; }, "the castle's goblins", 1500);
            Assert.Equal(ELevelType.BloodCastle, GameStatePlay.Instance().GetLevelType());
            long gold = g.Role("Castler").Gold;
            TowerClimbTests.AttackUntil(g, () => PlayerHost.Find("UI Root/MenuBloodCastleReward") != null, "reward screen", 600);
            // A box clicked while the tallies still count up (no flips yet) stays shut and can be
            // flipped once the flips arrive.
            Assert.DoesNotContain("m_RewardInfo/labels7: Cards left", g.Show());
            g.Run("click UI Root/MenuBloodCastleReward/Itembox2");
            g.WaitFor(() => g.Show().Contains("MenuBloodCastleReward/m_RewardInfo/labels7: Cards left: 2") && g.Show().Contains("m_RewardInfo/labels8: 40"), "the score and flips");

            g.Run("click UI Root/MenuBloodCastleReward/Itembox2", "wait 10", "click UI Root/MenuBloodCastleReward/Itembox0");
            g.WaitFor(() => PlayerHost.Find("UI Root/MenuBloodCastleReward/m_exitCastleLevelBtn") != null, "the exit button");
            string shown = g.Show();
            Assert.Contains("Cards left: 0", shown);
            long won = 0;
            foreach (string box in new[] { "Itembox2", "Itembox0" })
                won += long.Parse(Regex.Match(shown, box + @"/m_itemboxinfoprefab\(Clone\): .* card: gold (\d+)").Groups[1].Value);
            Assert.Matches(@"Itembox1/m_itemboxinfoprefab\(Clone\): .* card: gold \d+, experience \d+, Healing Potion x\d", shown);
            Assert.Equal(gold + won, g.Role("Castler").Gold);

            g.Run("wait 10", "click UI Root/MenuBloodCastleReward/m_exitCastleLevelBtn");
            g.WaitFor(() => InState(EGameState.City) && g.Show().Contains("MenuBloodCastle/m_CurrentCount: 2"), "the castle screen with a try fewer");
            Assert.DoesNotContain("screen UI Root/MenuBloodCastleReward", g.Show());
            // The castle's sweep (a best score now) spends another try.
            g.Run("click UI Root/MenuBloodCastle/m_SweptButton");
            g.WaitFor(() => g.Show().Contains("MenuBloodCastle/m_CurrentCount: 1"), "the sweep's try spent");
            g.WaitFor(() => g.Show().Contains("MenuBloodCastle/raidReward/parent(Clone)/template(Clone)/title: Top rewards"), "the sweep's reward list");
            g.Run("click UI Root/MenuBloodCastle/m_ExitBtn");
            g.WaitFor(() => !g.Show().Contains("screen UI Root/MenuBloodCastle") && g.Show().Contains("screen UI Root/MenuMainUI"), "the main screen");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuMainUI/m_refreshExpCtrl/m_ExpLabel: EXP " + g.Role("Castler").Exp + "[FFFF00]"), "the castle's experience on the main screen");

            // The castle fought counts its routine row; claimed with Goblin Hunt's, the activeness
            // reaches the Bronze box (20), which gives its gold (more by level) and two potions.
            TaskTests.OpenRoutineTasks(g);
            string row = TaskTests.RoutineRow(g, "Blood Castle");
            Assert.Contains(row + "/labels0: Blood Castle[00FF00](1/1)[-]", g.Show());
            g.Run("click " + row + "/buttons0");
            g.WaitFor(() => g.Show().Contains("ProgressLabel: 10/110"), "the castle's activeness");
            g.Run("click " + TaskTests.RoutineRow(g, "Goblin Hunt") + "/buttons0");
            g.WaitFor(() => g.Show().Contains("ProgressLabel: 20/110"), "the Bronze box's activeness");
            gold = g.Role("Castler").Gold;
            int potions = BagManager.Instance().getItemTotalNum(1001);
            g.Run("click UI Root/MenuRoutineTasks/BoxPrefab(Clone)[0]");
            g.WaitFor(() => BagManager.Instance().getItemTotalNum(1001) == potions + 2, "the box's potions");
            int gain = 200 + g.Role("Castler").Level - 1;
            Assert.Equal(gold + gain, g.Role("Castler").Gold);
            g.Run("wait 30");
            Assert.Contains("OpenAwardBoxAnim(Clone)/m_cells1/labels0: " + gain, g.Show());
        }
    }
}
