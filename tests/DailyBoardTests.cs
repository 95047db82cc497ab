using System;
using Xunit;

public class DailyBoardTests
{
    // The daily task board. The main screen's daily task button opens the board's screen
    // (its scene is not shipped) with the day's five dice; a roll takes one and the server's die
    // moves the player to a square, whose task the screen then shows; its button goes to the world
    // map to do it, closing the board, and the world map's back button comes back to the board;
    // abandoned (once the player confirms), the task goes from the screen. Past the fifth roll the
    // roll button asks nothing more and tells the player; the count stays 0. A dice item in the
    // bag then adds a die through the board's add button and leaves the bag. The board closes
    // after the mine's full-screen screen too.
    [Fact]
    public void RollAndGoToTask()
    {
        using (PlayerGame g = new PlayerGame("board-"))
        {
            g.ToCity("Board" + Guid.NewGuid().ToString("N").Substring(0, 5));
            // After the mine's full screen the board still closes.
            g.Run("click UI Root/MenuMainUI/ScoopMineBtn", "wait 60", "click UI Root/MenuScoopMine/quitMine", "wait 60", "click UI Root/MenuMainUI/DailyTaskBtn");
            g.WaitFor(() => PlayerHost.Find("UI Root/MenuDailyTasks") != null, "the board");
            g.Run("click UI Root/MenuDailyTasks/CloseBtn", "wait 60");
            Assert.DoesNotContain("screen UI Root/MenuDailyTasks", g.Show());
            g.Run("click UI Root/MenuMainUI/DailyTaskBtn");
            g.WaitFor(() => PlayerHost.Find("UI Root/MenuDailyTasks") != null, "the board");
            Assert.Contains("UI Root/MenuDailyTasks/m_diceCountLabel: 5/5", g.Show());

            g.Run("click UI Root/MenuDailyTasks/m_diceBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuDailyTasks/m_taskLabel: "), "the square's task");
            string s = g.Show();
            Assert.Contains("UI Root/MenuDailyTasks/m_diceCountLabel: 4/5", s);
            Assert.Contains("UI Root/MenuDailyTasks/m_taskLabel: Defeat 5 goblins.", s);

            g.Run("click UI Root/MenuDailyTasks/m_goBtn", "wait 60");
            s = g.Show();
            Assert.DoesNotContain("screen UI Root/MenuDailyTasks", s);
            Assert.Contains("screen UI Root/MenuBigWorld", s);
            g.Run("click UI Root/MenuBigWorld/BackButton");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuDailyTasks/m_taskLabel: Defeat 5 goblins."), "the board again");
            g.Run("click UI Root/MenuDailyTasks/m_abandonBtn", "wait 5", "click UI Root/MenuMSGBox/m_OkBtn");
            g.WaitFor(() => !g.Show().Contains("UI Root/MenuDailyTasks/m_taskLabel: "), "the task abandoned");

            UIButton roll = ComponentSingleton<DailyTasksUI>.Ins.m_accessor.m_diceBtn;
            for (int i = 3; i >= 0; i--)
            {
                g.WaitFor(() => roll.isEnabled, "the roll button");
                g.Run("click UI Root/MenuDailyTasks/m_diceBtn");
                g.WaitFor(() => g.Show().Contains("UI Root/MenuDailyTasks/m_diceCountLabel: " + i + "/5"), "the roll");
            }
            g.WaitFor(() => roll.isEnabled, "the roll button");
            g.Run("click UI Root/MenuDailyTasks/m_diceBtn", "wait 30");
            s = g.Show();
            Assert.Contains("screen UI Root/MenuMSGBox", s);
            Assert.Contains("UI Root/MenuDailyTasks/m_diceCountLabel: 0/5", s);

            g.Run("click UI Root/MenuMSGBox/m_OkBtn", "gm @makeitem 12071 1 0");
            g.WaitFor(() => BagManager.Instance().getItemAllNum(12071u) == 1, "the dice item");
            g.Run("click UI Root/MenuDailyTasks/AddDiceBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuDailyTasks/m_diceCountLabel: 1/5"), "the die added");
            Assert.Equal(0, BagManager.Instance().getItemAllNum(12071u));
        }
    }
}

// The board's "complete at once" (its own game: the roll above gives the task to abandon): the
// square's task completed at once (free for VIP 0, once confirmed) turns its buttons to the gift,
// whose taking turns the gift off.
public class DailyBoardCompleteTests
{
    [Fact]
    public void CompleteAtOnceAndTakeTheGift()
    {
        using (PlayerGame g = new PlayerGame("board-complete-"))
        {
            g.ToCity("Board" + Guid.NewGuid().ToString("N").Substring(0, 5));
            g.Run("click UI Root/MenuMainUI/DailyTaskBtn");
            g.WaitFor(() => PlayerHost.Find("UI Root/MenuDailyTasks") != null, "the board");
            g.Run("click UI Root/MenuDailyTasks/m_diceBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuDailyTasks/m_taskLabel: Defeat 5 goblins."), "the square's task");
            DailyTasksAccessor board = ComponentSingleton<DailyTasksUI>.Ins.m_accessor;
            Assert.False(board.m_giftBtn.isEnabled);

            g.Run("click UI Root/MenuDailyTasks/m_completeBtn", "wait 5", "click UI Root/MenuMSGBox/m_OkBtn");
            g.WaitFor(() => board.m_giftBtn.isEnabled, "the completed task");
            Assert.False(board.m_completeBtn.isEnabled);
            Assert.False(board.m_abandonBtn.isEnabled);
            g.Run("click UI Root/MenuDailyTasks/m_giftBtn");
            g.WaitFor(() => !board.m_giftBtn.isEnabled, "the gift taken");
            // The gift: the fixed award's coin and experience of levels 1-50, in the got-items popup.
            g.WaitFor(() => g.Show().Contains("UI Root/MenuItemPopup/m_grid/Item01/labels0: [00FF00]Experience[-]\n"), "the gift's items");
            Assert.Contains("UI Root/MenuItemPopup/m_grid/Item00/labels1: x1000\n", g.Show());
        }
    }
}
