using System;
using Xunit;

public class DailyMissionTests
{
    // The main screen's daily mission button opens the level rewards of the role's
    // job (ReachLevel_mobile), the day's free action points (WorldPar's four pickups) and the
    // strengthen rewards (ForgingEquipReward_mobile; off without strengthened equipment); a level
    // reward is taken once the role has the level: its gold and items come in, and it can't be
    // taken again; Close goes back to the main screen.
    [Fact]
    public void LevelRewardTakenOnce()
    {
        using (PlayerGame g = new PlayerGame("dailymission-"))
        {
            g.ToCity("Dm" + Guid.NewGuid().ToString("N").Substring(0, 6));
            g.Run("click UI Root/MenuMainUI/DailyMissionBtn", "wait 30");
            string s = g.Show();
            Assert.Contains("UI Root/MenuDailyMission/m_reachLevelGrid/ReachLevel00/labels0: Lv.10\n", s);
            Assert.Contains("UI Root/MenuDailyMission/m_reachLevelGrid/ReachLevel00/labels1: Gold x2000 Healing Potion x5\n", s);
            Assert.Contains("UI Root/MenuDailyMission/m_reachLevelGrid/ReachLevel01/labels0: Lv.20\n", s);
            Assert.StartsWith("disabled object", g.Do("click UI Root/MenuDailyMission/m_reachLevelGrid/ReachLevel00/buttons0"));

            g.Run("click UI Root/MenuDailyMission/ActionPointTab", "wait 5");
            s = g.Show();
            Assert.Contains("UI Root/MenuDailyMission/m_actionPointGrid/ActionPoint00/labels0: Breakfast: 12 action points\n", s);
            Assert.Contains("UI Root/MenuDailyMission/m_actionPointGrid/ActionPoint03/labels0: Supper: 23 action points\n", s);
            g.Run("click UI Root/MenuDailyMission/StrengthTab", "wait 5");
            Assert.Contains("UI Root/MenuDailyMission/m_strengthGrid/Strength00/labels1: Short Sword x1\n", g.Show());
            Assert.StartsWith("disabled object", g.Do("click UI Root/MenuDailyMission/m_strengthGrid/Strength00/buttons0"));

            // 28500 experience: level 10; the reopened screen's level 10 reward can be taken.
            g.Run("gm @makeitem 65530 28500 0");
            g.WaitFor(() => MyPlayerInfo.Instance().Level == 10, "level 10");
            g.Run("click UI Root/MenuDailyMission/Close", "wait 10", "click UI Root/MenuMainUI/DailyMissionBtn", "wait 30");
            g.Run("click UI Root/MenuDailyMission/m_reachLevelGrid/ReachLevel00/buttons0");
            g.WaitFor(() => BagManager.Instance().getItemAllNum(1001) == 5, "the level reward's potions");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuMainUI/m_cionLabel: 3K\n"), "the level reward's gold");
            g.Wait(30);
            Assert.StartsWith("disabled object", g.Do("click UI Root/MenuDailyMission/m_reachLevelGrid/ReachLevel00/buttons0"));
            Assert.StartsWith("disabled object", g.Do("click UI Root/MenuDailyMission/m_reachLevelGrid/ReachLevel01/buttons0"));

            g.Run("click UI Root/MenuDailyMission/Close", "wait 10");
            s = g.Show();
            Assert.DoesNotContain("MenuDailyMission", s);
            Assert.Contains("screen UI Root/MenuMainUI\n", s);
        }
    }
}
