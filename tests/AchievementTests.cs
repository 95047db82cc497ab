using System;
using Xunit;

public class AchievementTests
{
    // The main screen's achievement button opens the list from the server's pages, a row
    // a group of the achievement table; a reached one's reward comes into the bag and its row goes
    // on to the next of its group; one not reached takes no tap. Gold and level that reach one
    // bring it into the list and pop it up, its reward button on.
    [Fact]
    public void ListAndReward()
    {
        using (PlayerGame g = new PlayerGame("achievement-"))
        {
            g.ToCity("Ach" + Guid.NewGuid().ToString("N").Substring(0, 6));
            g.Run("click UI Root/MenuMainUI/AchievementBtn", "wait 30");
            string s = g.Show();
            Assert.Contains("UI Root/MenuAchievement/m_grid/Achievement00/labels0: First Steps", s);
            Assert.Contains("UI Root/MenuAchievement/m_grid/Achievement00/labels1: 1/1", s);
            Assert.Contains("UI Root/MenuAchievement/m_grid/Achievement01/labels1: 1000/5000", s);
            Assert.StartsWith("disabled object", g.Do("click UI Root/MenuAchievement/m_grid/Achievement01/buttons0"));

            g.Run("click UI Root/MenuAchievement/m_grid/Achievement00/buttons0", "wait 30");
            s = g.Show();
            Assert.Contains("UI Root/MenuAchievement/m_grid/Achievement00/labels0: Seasoned", s);
            Assert.Contains("UI Root/MenuAchievement/m_grid/Achievement00/labels1: 1/10", s);
            Assert.Contains("UI Root/MenuGetItem/m_element/labels1: x5", s);

            // With the list open, gold and level reach achievements: the server's notices bring each
            // condition's new value into its row and pop each achievement up as it is reached.
            g.Run("gm @makeitem 65535 4000 0");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuACPopup/labels0: Wealthy\n"), "the gold achievement");
            Assert.Contains("UI Root/MenuAchievement/m_grid/Achievement01/labels1: 5000/5000\n", g.Show());
            g.Run("click UI Root/MenuAchievement/m_grid/Achievement01/buttons0");
            g.WaitFor(() => BagManager.Instance().getItemAllNum(1001) == 10, "the gold achievement's reward");

            // 28500 experience: levels 1 to 9 of the experience table.
            g.Run("gm @makeitem 65530 28500 0");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuACPopup/labels0: Seasoned\n"), "the level achievement");
            Assert.Contains("UI Root/MenuAchievement/m_grid/Achievement00/labels1: 10/10\n", g.Show());
            g.Run("click UI Root/MenuAchievement/m_grid/Achievement00/buttons0");
        }
    }
}
