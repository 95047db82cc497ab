using System;
using System.Text.RegularExpressions;
using Xunit;

public class TaskTests
{
    /// <summary>The path of the routine task row named name, as the open screen shows it.</summary>
    internal static string RoutineRow(PlayerGame g, string name)
    {
        Match m = Regex.Match(g.Show(), @"(UI Root/MenuRoutineTasks/m_ItemListGrid/ItemPrefab\(Clone\)(\[\d+\])?)/labels0: " + Regex.Escape(name) + @"\[");
        Assert.True(m.Success, "no routine task row " + name + "\n" + g.Show());
        return m.Groups[1].Value;
    }

    /// <summary>The main screen's routine task button, and the list it opens (unless it is open).</summary>
    internal static void OpenRoutineTasks(PlayerGame g)
    {
        if (!g.Show().Contains("UI Root/MenuRoutineTasks/ProgressLabel"))
            g.Run("click UI Root/MenuMainUI/NewDailyTaskBtn");
        g.WaitFor(() => g.Show().Contains("UI Root/MenuRoutineTasks/ProgressLabel"), "the routine tasks");
    }

    // The main screen shows the daily board's dice and the main task, whose button opens
    // the world map. The routine task button lists the server's progress for the role's level: the
    // done task's claim adds its activeness and its row's gold and experience and takes the row
    // away; a task above the role's level is locked. Each task's link (its "Go") closes the list
    // and opens its mode; the mode's own way back returns to the main screen (or to the list the
    // link came from).
    [Fact]
    public void RoutineTasksClaimAndTheirLinksOpenTheModes()
    {
        using (PlayerGame g = new PlayerGame("task-test-"))
        {
            g.ToCity("Tasker");
            Assert.Contains("m_dailytaskDiceCount: 5/5", g.Show());
            g.Run("click UI Root/MenuMainUI/ActiveMission");
            g.WaitFor(() => g.Show().Contains("screen UI Root/MenuBigWorld"), "the world map");
            g.Run("click UI Root/MenuBigWorld/BackButton");
            g.WaitFor(() => g.Show().Contains("screen UI Root/MenuMainUI"), "the main screen");

            OpenRoutineTasks(g);
            Assert.Contains("ProgressLabel: 0/110", g.Show());
            string abyss = RoutineRow(g, "Abyss Trial");
            Assert.Contains(abyss + "/m_buttonLabel: Opens at level 18", g.Show());
            g.Run("click " + RoutineRow(g, "Goblin Hunt") + "/buttons0");
            g.WaitFor(() => g.Show().Contains("ProgressLabel: 10/110"), "the claimed activeness");
            Assert.DoesNotContain("Goblin Hunt[", g.Show());
            // The locked row's button is off: it takes no tap.
            Assert.StartsWith("disabled object", g.Do("click " + RoutineRow(g, "Abyss Trial") + "/buttons0"));
            g.Run("click UI Root/MenuRoutineTasks/exitRoutineTasksUI");
            // The row pays 100 experience (level 1's whole bar: level 2) and 200 gold.
            BattleTests.MainScreenReads(g, "EXP 0[FFFF00]/400[-]", "1200");
            g.Run("gm LevelUp(30)", "wait 30");

            string[][] links =
            {
                new[] { "Tower Climb", "MenuTower", "BackBtn" },
                new[] { "Abyss Trial", "MenuAbyss", "BackButton" },
                new[] { "World Boss", "MenuWorldBoss", "CloseBtn" },
                new[] { "Team Copy", "MenuTeamMatch", "BackButton" },
                new[] { "Escort", "MenuEscortUI", "m_exitEscortUIbtn" },
                new[] { "Plunder", "MenuEscortUI", "m_exitEscortUIbtn" },
                new[] { "Blood Castle", "MenuBloodCastle", "m_ExitBtn" },
                // No way back from this yet (the arena screen is a stand-in): the GM console's
                // Reset restarts the game, which logs in again. QualifyingTests takes the ranked
                // challenge's link.
                new[] { "Arena Duel", "MenuArenaPVP", null },
            };
            foreach (string[] link in links)
            {
                OpenRoutineTasks(g);
                g.Run("click " + RoutineRow(g, link[0]) + "/buttons0");
                g.WaitFor(() => g.Show().Contains("screen UI Root/" + link[1]) && !g.Show().Contains("screen UI Root/MenuRoutineTasks"), link[0] + "'s mode");
                if (link[2] != null)
                {
                    g.Run("wait 30", "click UI Root/" + link[1] + "/" + link[2]);
                    // Back from a link, the main screen or the list it came from (which reopens by design).
                    g.WaitFor(() => !g.Show().Contains("screen UI Root/" + link[1]) && (g.Show().Contains("screen UI Root/MenuMainUI") || g.Show().Contains("screen UI Root/MenuRoutineTasks")), "the way back from " + link[0]);
                }
                else
                {
                    g.EnterAgain("gm Reset");
                    g.WaitFor(() => CityGame.InState(EGameState.City) && PlayerHost.Find("UI Root/MenuLoading") == null, "the city again");
                    g.Run("wait 30", "gm LevelUp(30)", "wait 30");
                }
            }
        }
    }
}
