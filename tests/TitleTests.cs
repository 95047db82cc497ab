using System;
using UnityEngine;
using Xunit;

public class TitleTests
{
    // A new role reaches level 5 from the experience the GM console makes and earns the
    // first title; back in the city (from level 1101, cleared) its
    // box announces it, and the box's button opens the title page with the server's list, where
    // the title can be worn and taken off by its wear button.
    [Fact]
    public void TitleIsAnnouncedAndWorn()
    {
        using (PlayerGame game = new PlayerGame("title-test-"))
        {
            game.ToCity("Titled");
            game.Run("gm @makeitem 65530 3000 0");
            game.WaitFor(() => MyPlayerInfo.Instance().Level == 5, "level 5");
            RoleGrowthTests.ClearLevel1101(game);
            game.WaitFor(() => ComponentSingleton<RoleTitleBoxUI>.Ins.IsShow, "the city's title box");

            RoleTitleBoxUI box = ComponentSingleton<RoleTitleBoxUI>.Ins;
            Assert.True(box.IsShow);
            game.Run("click " + PlayerPath.Of(box.GetWinObj()) + "/GotoBtn");
            Assert.False(box.IsShow);
            RoleTitleUI ui = ComponentSingleton<RoleTitleUI>.Ins;
            Assert.True(ui.IsShow);
            Assert.Equal(E_COMMON_UI.ROLETITLE, CommonUIManager.Instance().CurCommonType);
            RoleTitleAccessor page = ui.GetWinObj().GetComponent<RoleTitleAccessor>();
            RoleTitleItem novice = page.usePage.items[0], hero = page.usePage.items[1];
            game.WaitFor(() => novice.titleId == 1 && novice.TagLabel.enabled, "the title list");
            Assert.Equal(2, hero.titleId);
            Assert.Equal(1f, novice.widget.alpha);
            Assert.False(hero.TagLabel.enabled);
            Assert.Equal(0.85f, hero.widget.alpha);
            Assert.False(novice.SelectSprite.gameObject.activeSelf);

            game.Run("click " + PlayerPath.Of(novice.gameObject));
            RoleTitleSecondView view = page.scdView;
            Assert.Contains("Novice", view.LeftNameLabel.text);
            Assert.True(view.ActiveBtn.isEnabled);
            string wear = PlayerPath.Of(view.ActiveBtn.gameObject);
            game.Run("click " + wear);
            game.WaitFor(() => MyPlayerInfo.Instance().TitleId == 1, "the title worn");
            Assert.True(novice.SelectSprite.gameObject.activeSelf);
            game.Run("click " + wear);
            game.WaitFor(() => MyPlayerInfo.Instance().TitleId == 0, "the title taken off");
            Assert.False(novice.SelectSprite.gameObject.activeSelf);
        }
    }
}
