using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class TitleTests
{
    // Job 19: a role that has reached level 5 earns the first title; back in the city its box
    // announces it, and the box's button opens the title page with the server's list, where the
    // title can be worn and taken off.
    [Fact]
    public void TitleIsAnnouncedAndWorn()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        // The new role is level 5.
        Action<GameConnection, byte[]> create = server.Game.Handlers[CGCreateRole.wCmd];
        server.Game.Handlers[CGCreateRole.wCmd] = (c, m) =>
        {
            create(c, m);
            lock (c.World.Lock)
            {
                c.Account.Roles[c.Account.Roles.Count - 1].Level = 5;
            }
        };
        try
        {
            Boot(server, "title-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("titl" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Titl" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            // The city's entry asked for the list, and the title came as new: the next return
            // to the city announces it.
            RoleTitleManager.Instance().CheckNotice();
            RoleTitleBoxUI box = ComponentSingleton<RoleTitleBoxUI>.Ins;
            Assert.True(box.IsShow);
            box.gameObject.SendMessage("GotoBtnOnClick");
            Assert.False(box.IsShow);
            RoleTitleUI ui = ComponentSingleton<RoleTitleUI>.Ins;
            Assert.True(ui.IsShow);
            Assert.Equal(E_COMMON_UI.ROLETITLE, CommonUIManager.Instance().CurCommonType);
            RoleTitleAccessor page = ui.GetWinObj().GetComponent<RoleTitleAccessor>();
            RoleTitleItem novice = page.usePage.items[0], hero = page.usePage.items[1];
            FramesUntil(() => novice.titleId == 1 && novice.TagLabel.enabled);
            Assert.Equal(2, hero.titleId);
            Assert.Equal(1f, novice.widget.alpha);
            Assert.False(hero.TagLabel.enabled);
            Assert.Equal(0.85f, hero.widget.alpha);
            Assert.False(novice.SelectSprite.gameObject.activeSelf);

            UICamera.SimulateClick(novice.gameObject);
            RoleTitleSecondView view = page.scdView;
            Assert.Contains("Novice", view.LeftNameLabel.text);
            Assert.True(view.ActiveBtn.isEnabled);
            ui.gameObject.SendMessage("ActiveOnClick");
            FramesUntil(() => MyPlayerInfo.Instance().TitleId == 1);
            Assert.True(novice.SelectSprite.gameObject.activeSelf);
            ui.gameObject.SendMessage("ActiveOnClick");
            FramesUntil(() => MyPlayerInfo.Instance().TitleId == 0);
            Assert.False(novice.SelectSprite.gameObject.activeSelf);
        }
        finally
        {
            server.Stop();
        }
    }
}
