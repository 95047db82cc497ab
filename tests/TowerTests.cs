using System;
using Xunit;
using static CityGame;

public class TowerTests
{
    // Job 33, the abyss: at level 18 the routine task "Abyss Trial" links to the abyss, which
    // shows the floors the client drew for the day (the server keeps them); its wipe-out button
    // passes the first floor, whose boss icon gives way to the passed flag and whose chest waits.
    [Fact]
    public void AbyssFromItsRoutineLinkWipedOut()
    {
        using (PlayerGame g = new PlayerGame("tower-test-"))
        {
            g.ToCity("Delver");
            g.Run("gm LevelUp(20)", "wait 30", "click UI Root/MenuMainUI/NewDailyTaskBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuRoutineTasks/ProgressLabel"), "the routine tasks");
            g.Run("click " + TaskTests.RoutineRow(g, "Abyss Trial") + "/buttons0");
            g.WaitFor(() => g.Show().Contains("MenuAbyss/m_levelRoot/AbyssLevelElement0/m_lblBossName: Abyss Gate"), "the abyss");
            Assert.Contains("MenuAbyss/m_levelRoot/AbyssLevelElement0/m_lblNum: 1", g.Show());

            AbyssLevelElement first = PlayerHost.Find("UI Root/MenuAbyss/m_levelRoot/AbyssLevelElement0").GetComponent<AbyssLevelElement>();
            Assert.Equal("abyss_boss_icon", first.m_levelIcon.spriteName);
            g.Run("wait 30", "click UI Root/MenuAbyss/WipeOutButton");
            g.WaitFor(() => first.m_levelIcon.spriteName != "abyss_boss_icon", "floor 1 passed");
            Assert.Equal("BAOXIANG2Open", first.m_boxSprite.spriteName);
        }
    }
}
