using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class CarnivalTests
{
    // Job 27: the main screen's carnival button opens the carnival with the server's day: the
    // role's level goal can be claimed and the level ranking names the role first; claiming takes
    // the reward and the goal shows it taken. Its events button opens the opening events with the
    // server's level gift, which is taken the same way.
    [Fact]
    public void CarnivalAndOpeningEventRewardsAreTaken()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "carnival-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("carn" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            string name = "Carn" + Guid.NewGuid().ToString("N").Substring(0, 4);
            GUIGlobalEventHandler.Instance().CreateName(name);
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("CarnivalBtOnClick");
            CarnivalUI ui = ComponentSingleton<CarnivalUI>.Ins;
            CarnivalElement goal = null, first = null;
            FramesUntil(() =>
            {
                goal = ui.IsShow ? ui.m_accessor.m_myElement : null;
                first = ui.IsShow ? ui.m_accessor.m_taskEx.GetComponentInChildren<CarnivalElement>() : null;
                return goal != null && first != null && goal.labels[2].text == GUIHelper.ParseStringTable(1050320);
            });
            Assert.True(CarnivalManager.Instance().activeMainUIBtn);
            Assert.True(CarnivalManager.Instance().hasRedPoint(CarnivalSetType.CarnivalSetType_1));
            Assert.Equal(name, first.labels[1].text);
            Assert.Equal("10", first.labels[3].text);

            UIEventListener.Get(goal.buttons[0].gameObject).onClick(goal.buttons[0].gameObject);
            FramesUntil(() => goal.labels[2].text == GUIHelper.ParseStringTable(1050318));
            Assert.False(CarnivalManager.Instance().hasRedPoint(CarnivalSetType.CarnivalSetType_1));
            ui.gameObject.SendMessage("CloseBtnOnClick");
            Assert.False(ui.IsShow);

            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("OpenActivityBtOnClick");
            OpenActivityUI events = ComponentSingleton<OpenActivityUI>.Ins;
            OpenActivityTaskElement gift = null;
            FramesUntil(() =>
            {
                gift = events.IsShow ? events.m_accessor.m_S1TableEx.GetComponentInChildren<OpenActivityTaskElement>() : null;
                return gift != null && gift.labels[2].text == GUIHelper.ParseStringTable(1050320);
            });
            OpenActivityVisitor tag = events.m_accessor.m_LeftBtnWrapAssist.GetComponentInChildren<OpenActivityVisitor>();
            Assert.Equal("Level Gift", tag.labels[0].text);
            Assert.Equal("1", tag.labels[1].text);
            Assert.Equal("Reach level 1", gift.labels[0].text);

            UIEventListener.Get(gift.buttons[0].gameObject).onClick(gift.buttons[0].gameObject);
            FramesUntil(() => gift.sprites[1].enabled);
            Assert.Equal(string.Empty, gift.labels[2].text);
            Assert.Equal(0, OpenActivityManager.Instance().GetRedPointCountByTagID(1));
        }
        finally
        {
            server.Stop();
        }
    }
}
