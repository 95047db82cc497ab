using System;
using UnityEngine;
using Xunit;

public class CarnivalTests
{
    // A new role of the Player's login: the main screen's carnival button opens the
    // carnival with the server's day: the role's level goal can be claimed and the level ranking
    // names the role first; claiming grants the reward's 2 healing potions and the goal shows it
    // taken. Its events button opens the opening events with the server's level gift, which is
    // taken the same way and grants the activity row's 5 healing and 5 mana potions.
    [Fact]
    public void CarnivalAndOpeningEventRewardsAreTaken()
    {
        using (PlayerGame game = new PlayerGame("carnival-test-"))
        {
            string name = "Carnival";
            game.ToCity(name);

            game.Run("click UI Root/MenuMainUI/CarnivalBt");
            CarnivalUI ui = ComponentSingleton<CarnivalUI>.Ins;
            CarnivalElement goal = null, first = null;
            game.WaitFor(() =>
            {
                goal = ui.IsShow ? ui.m_accessor.m_myElement : null;
                first = ui.IsShow ? ui.m_accessor.m_taskEx.GetComponentInChildren<CarnivalElement>() : null;
                return goal != null && first != null && goal.labels[2].text == GUIHelper.ParseStringTable(1050320);
            }, "the carnival");
            Assert.True(CarnivalManager.Instance().activeMainUIBtn);
            Assert.True(CarnivalManager.Instance().hasRedPoint(CarnivalSetType.CarnivalSetType_1));
            Assert.Equal(name, first.labels[1].text);
            Assert.Equal("10", first.labels[3].text);

            game.Run("click " + PlayerPath.Of(goal.buttons[0].gameObject));
            game.WaitFor(() => goal.labels[2].text == GUIHelper.ParseStringTable(1050318), "the goal taken");
            game.WaitFor(() => BagManager.Instance().getItemTotalNum(1001) == 2, "the goal's potions");
            Assert.False(CarnivalManager.Instance().hasRedPoint(CarnivalSetType.CarnivalSetType_1));
            game.Run("click " + PlayerPath.Of(ui.GetWinObj()) + "/CloseBtn");
            Assert.False(ui.IsShow);

            game.Run("click UI Root/MenuMainUI/OpenActivityBt");
            OpenActivityUI events = ComponentSingleton<OpenActivityUI>.Ins;
            OpenActivityTaskElement gift = null;
            game.WaitFor(() =>
            {
                gift = events.IsShow ? events.m_accessor.m_S1TableEx.GetComponentInChildren<OpenActivityTaskElement>() : null;
                return gift != null && gift.labels[2].text == GUIHelper.ParseStringTable(1050320);
            }, "the opening events");
            OpenActivityVisitor tag = events.m_accessor.m_LeftBtnWrapAssist.GetComponentInChildren<OpenActivityVisitor>();
            Assert.Equal("Level Gift", tag.labels[0].text);
            Assert.Equal("1", tag.labels[1].text);
            Assert.Equal("Reach level 1", gift.labels[0].text);

            game.Run("click " + PlayerPath.Of(gift.buttons[0].gameObject));
            game.WaitFor(() => gift.sprites[1].enabled, "the gift taken");
            game.WaitFor(() => BagManager.Instance().getItemTotalNum(1001) == 7 && BagManager.Instance().getItemTotalNum(1002) == 5, "the gift's potions");
            Assert.Equal(string.Empty, gift.labels[2].text);
            Assert.Equal(0, OpenActivityManager.Instance().GetRedPointCountByTagID(1));
        }
    }
}
